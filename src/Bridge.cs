/*
 * Implements a coloured crossing that admits or rejects characters by colour, in one of two modes
 * chosen by isWall. A bridge needs the character to carry all of its colour components, while a
 * wall blocks any shared component. lateStart picks the matching animator. fieldEnter_Start asks
 * allergicTo, then either plays reject feedback or finishes the move of a navigator that is
 * already crossing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bridge : Colorable, Crossable
{
    public bool isWall;
    public List<Field> myFields = new List<Field>();

    public float animWaitTime = 1.2f;

    public override void lateStart()
    {
        base.lateStart();
        if (!isWall)
        {
            // Bridges create their BridgeAnimator at runtime, so bridgeAnimator stays null in wall
            // mode and is only touched behind !isWall checks.
            this.bridgeAnimator = this.gameObject.AddComponent<BridgeAnimator>().setup(this);
            this.bridgeAnimator.playIdle();
        }else
        {
            this.wallAnimator.setup(this);
            this.wallAnimator.playIdle();
        }
        foreach(Field f in this.getFields())
        {
            if (!this.isWall)
                f.heigth = 20f;
        }
        
    }
    public int direcIndex = 0;
    private BridgeAnimator bridgeAnimator;
    public WallAnimator wallAnimator;
    public float skipTime;

    public override bool fieldEnter_Start(Character c, Field f)
    {
        bool blocking = this.allergicTo(c);
        if (blocking)
        {
            // Even when the navigator is already mid-crossing and its move is ended normally, the
            // method still returns true for blocking.
            if (f.crossableCurrentyCrossed(c.GetComponent<Navigator_New>()))
            {
                // walk normally
                print("crossable currently crossed");
                c.GetComponent<Navigator_New>().regularMoveEnd();
            }
            else
            {
                if(AchievementUnlocker.a)
                {
                    AchievementUnlocker.a.reject(this);
                }
                c.GetComponent<CharacterAnimator>().playReject();
                this.blockAnimation();
            }
        }
        return blocking;
    }

    public void stopInMovement(bool blocking)
    {
        foreach(Field f in this.gameObject.GetComponentsInChildren<Field>())
        {
            f.stopInMovementtt = blocking;
        }
    }


    public virtual bool allergicTo(Character c)
    {
        if (c == null)
        {
            print("?");
            return true;
        }
        // Bridge rule: a purple character passes a red bridge, a red character is blocked by a
        // purple bridge, and a white bridge blocks nobody because it has no components.
        if (!this.isWall)
        {
            bool contains = Colorable.containsColor(c.getColor(), this.getColor());

            return !contains;
        }

        // Wall rule: a character is blocked when it shares any component, so an orange wall blocks
        // red and yellow characters but lets blue ones through.
        bool contain_others = false;
        foreach(string s in Colorable.containedColors(this.getColor()))
        {
            List<string> containing_c = Colorable.containedColors(c.getColor());
            if(containing_c.Contains(s))
            {
                contain_others = true;
            }
        }

        return contain_others;


    }


    public void blockAnimation()
    {
        if(!isWall)
        bridgeAnimator.playBlock();
        else
        {
            wallAnimator.playBlock();
        }
    }
    public void idleAnimation()
    {
        if(!isWall)
            bridgeAnimator.playIdle();
        else
        {
            wallAnimator.playIdle();
        }
    }

    public List<Field> getFields()
    {
        return new List<Field>(this.gameObject.GetComponentsInChildren<Field>());
    }
}
