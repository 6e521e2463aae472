/*
 * Adds character behaviour on top of Colorable: toggling visibility, deciding whether two
 * characters may merge, and handling right-click commands that combine or split through
 * Navigator_New. It also swaps animator controllers to match the current colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character : Colorable
{
    public void setVisible(bool visible)
    {
        foreach(Animator r in this.GetComponentsInChildren<Animator>())
        {
            r.GetComponent<SpriteRenderer>().enabled = visible;
        }
    }

    public override int colorTexIndex()
    {
        return 1;
    }

    public bool canMerge(Character c)
    {
        // Merging needs two non-white characters with no shared component and a sum short of
        // black. Only two single primaries qualify, for example red with blue, which gives purple.
        if (c.getColor().Equals("white") || this.getColor().Equals("white")) return false;

        foreach (string s in Colorable.containedColors(this.getColor()))

        {
            List<string> containing_c = Colorable.containedColors(c.getColor());
            if (containing_c.Contains(s))
            {
                return false;
            }
        }

        if (Colorable.addedColors(this.getColor(), c.getColor()) == "black") return false;
        return true;
    }

    public override void OnRightMouseDown()
    {
        Navigator_New myNav = this.GetComponent<Navigator_New>();
        // A right-click on another, unmixed character asks the selected navigator to combine with
        // it; otherwise a mixed character is split when enableDev is set.
        if (Data.d.currentlySelected != null && myNav != Data.d.currentlySelected && 
            this.colorLevel() != 2 && Data.d.enableCons)
        {
            Data.d.currentlySelected.combineCommand(this);
            return;
        }
        if (Data.d.enableDev && this.colorLevel() == 2)
        {
            this.GetComponent<Navigator_New>().splitCommand();
            return;
        }
    }

    private void trySplit()
    {

    }

    public override void updateRenderer()
    {
        base.updateRenderer();
        foreach(Animator p in this.gameObject.GetComponentsInChildren<Animator>())
        {
            p.transform.localPosition = Vector3.zero;
            // Controllers are indexed by colour table position, so characterControllers must hold
            // an entry at every colour index in use.
            p.runtimeAnimatorController = Data.d.characterControllers[getColorIndex()];
        }
        CharacterAnimator r = this.GetComponentInChildren<CharacterAnimator>();
        if (r)
        {
            r.setup();
        }
    }

}
