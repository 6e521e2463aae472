/*
 * Defines the base hooks that field-based objects override. These are lateStart setup, field enter
 * and exit callbacks returning a bool (the boat and bridge return true to block), and mouse
 * callbacks. Every default does nothing and returns false.
 */
using UnityEngine;

public class Interactive : MonoBehaviour, RightClickable
{
    public virtual void lateStart()
    {

    }
    public virtual bool interact(Character c, Field f)
    {
        return false;
    }

    public virtual bool fieldEnter_Start(Character c, Field f)
    {
        return false;
    }
    public virtual bool fieldEnter_End(Character c, Field f)
    {
        return false;
    }

    public virtual bool fieldExit_Start(Character c, Field f)
    {
        return false;
    }
    public virtual bool fieldExit_End(Character c, Field f)
    {
        return false;
    }

    public virtual void OnMouseDown()
    {
    }

    public virtual void OnMouseOver()
    {
    }
    public virtual void OnMouseExit()
    {
    }

    public virtual void OnRightMouseDown()
    {

    }
}
