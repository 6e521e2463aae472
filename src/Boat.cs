/*
 * Models a boat that ferries characters between two end fields, with currentField recording which
 * one it is docked at. Each character entering a boat field goes through fieldEnter_Start. That
 * call either blocks the character with a reject animation and sound, or starts a crossing
 * coroutine that flips currentField after a short delay. Animation goes through
 * BoatAnimator.openBug, which is always called as a pair, once with true and once with false as
 * its first argument. goToIdle restores that pair after every crossing or block.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boat : Interactive, Crossable
{
    public BoatAnimator boatAnimator;

    public bool isWall;

    public Field startField;
    public Field secondField;
    /// <summary>
    /// The side the boat is docked at; only entries through this field may cross, and each
    /// completed crossing toggles it between startField and secondField.
    /// </summary>
    public Field currentField;

    public bool invert; 

    public override void lateStart()
    {
        base.lateStart();
        currentField = startField;
        if(invert) currentField = secondField;
        foreach (Field f in this.gameObject.GetComponentsInChildren<Field>())
        {
            f.canChangeDirection = false;
        }
        boatAnimator = this.GetComponent<BoatAnimator>();
        // The two calls get opposite open flags derived from invert, matching the pair that
        // goToIdle sets for the same docked side.
        this.StartCoroutine(boatAnimator.openBug(true, !invert, true));
        this.StartCoroutine(boatAnimator.openBug(false, invert, true));
    }

    public override bool fieldEnter_Start(Character c, Field f)
    {
        print(f.gameObject.name);
        // A two-component colour, such as purple (red plus blue), is rejected on either side,
        // before any other check runs.
        bool wrongColor = c.colorLevel() == 2;
        bool wrongSide = f != this.currentField;
        if(wrongColor)
        {
            StartCoroutine(boatBlock_Transition(c,wrongSide,wrongColor));
            return true;
        }
        // A navigator already standing on one of this boat's fields passes without being blocked
        // and without starting another crossing.
        if (this.getFields().Contains(c.GetComponent<Navigator_New>().currentField)) return false;
        if (wrongSide)
        {
            StartCoroutine(boatBlock_Transition(c, wrongSide, wrongColor));
            return true;
        }
        StartCoroutine(this.boatCross_Transition(c));
        return false;
    }
   
    public IEnumerator boatCross_Transition(Character c)
    {


        if (Util.getRandom(0,2) == 0)
        {
            PlaySound.playSound(PlaySound.SoundName.boat_cross_1);

        }
        else
        {
            PlaySound.playSound(PlaySound.SoundName.boat_cross_1);

        }
        if (FindObjectOfType<SoundDisplay>())
        {
            FindObjectOfType<SoundDisplay>().animPlayed();
        }
        StartCoroutine(boatAnimator.openBug(true, true, false));
        StartCoroutine(boatAnimator.openBug(false, true, false));
        yield return new WaitForSeconds(0.6f);
        if (this.currentField == this.startField)
        {
            this.currentField = secondField;
        }
        else this.currentField = startField;
        this.goToIdle();
    }

    public void goToIdle()
    {
        
        bool start = (this.currentField != this.secondField);
        StartCoroutine(boatAnimator.openBug(true, start, false));
        StartCoroutine(boatAnimator.openBug(false, !start, false));
    }

    public IEnumerator boatBlock_Transition(Character c, bool wrongSide, bool wrongColor)
    {
        if (FindObjectOfType<SoundDisplay>())
        {
            FindObjectOfType<SoundDisplay>().animPlayed();
        }
        c.gameObject.GetComponentInChildren<CharacterAnimator>().playReject();

        if(wrongSide && wrongColor)
        {
            PlaySound.playSound(PlaySound.SoundName.boat_block_colAndSide);

        }else if(wrongSide)
        {
            PlaySound.playSound(PlaySound.SoundName.boat_block_side);

        }else
        {
            PlaySound.playSound(PlaySound.SoundName.boat_block_col);

        }
        StartCoroutine(boatAnimator.openBug(true,false, false));
        StartCoroutine(boatAnimator.openBug(false,false, false));
        yield return new WaitForSeconds(0.8f);
        this.goToIdle();
        

    }

    public List<Field> getFields()
    {
        return new List<Field>(this.gameObject.GetComponentsInChildren<Field>());
    }
}
