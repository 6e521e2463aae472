/*
 * Tracks whether any character stands on a button's field, keeping filled true while at least one
 * navigator remains. It calls the overridable updateVisual only when that state changes. The entry
 * and exit hooks never block movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button : Interactive
{

    public UnityEngine.SpriteRenderer animated;
    public int index;
    public bool filled;

    public void lateStart()
    {
        // If no field sits at the converted position, no TriggerInteractive is added.
        Field f = Field.getField(this.GetComponent<ConvertPosition>().getPosi());
        if(f == null)
        {
            print("no field found");
            return;
        }
        TriggerInteractive t = f.gameObject.AddComponent<TriggerInteractive>();
        t.triggered = this;

        
    }

    public virtual void updateVisual(bool filled)
    {
    }

    public override bool fieldEnter_Start(Character c, Field f)
    {
        this.StartCoroutine(this.waitAndEnter(c, f));
        

        return false;
    }

    public IEnumerator waitAndEnter(Character c, Field f)
    {
        
        // filled is set before the yield while updateVisual runs after it, so subclasses that read
        // other buttons' filled flags see updates made in the meantime.
        bool new_filled = true;
        bool changed = new_filled != this.filled;
        this.filled = new_filled;
        yield return new WaitForSeconds(0f);
        if (changed)
        {
            this.updateVisual(new_filled);
        }
    }

    public override bool fieldExit_Start(Character c, Field f)
    {
        this.StartCoroutine(this.waitAndLeave(c, f));

       

        return false;
    }

    public IEnumerator waitAndLeave(Character c, Field f)
    {
        bool new_filled = false;
        // Example: with two characters on the button and one leaving, another navigator remains,
        // so filled stays true and no visual change runs.
        foreach (Navigator_New n in f.navigatorsNew)
        {
            if (c.GetComponent<Navigator_New>() != n)
            {
                new_filled = true;
            }
        }

        bool changed = new_filled != this.filled;
        this.filled = new_filled;
        yield return new WaitForSeconds(0f);
        if (changed)
        {
            this.updateVisual(new_filled);
        }
    }
}
