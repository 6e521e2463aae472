using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the board. Directions run 1..6 with d and d + 3 opposite; offsets are indexed by
/// mod(2 - d, 6) and given as Vector2(b, a) like getPosi.
/// </summary>
public class Field : ConvertPosition
{
    private static Vector2[] offsets = new Vector2[] {
        new Vector2(-1, 1), new Vector2(0, 1), new Vector2(1, 0),
        new Vector2(1, -1), new Vector2(0, -1), new Vector2(-1, 0) };

    public List<Field> next = new List<Field>();
    public List<Navigator_New> navigatorsNew = new List<Navigator_New>();
    public float heigth;
    public bool canStay = true;
    public List<Field> exitIfCantStay = new List<Field>();
    public bool canChangeDirection = true;
    public bool stopInMovementtt;
    public bool issssActive;
    public ModulePlaceholder modulePlaceholder;

    /// <summary>
    /// The newest field on the cell, so a module placed over a cell stands for it; null where there
    /// is none.
    /// </summary>
    public static Field getField(Vector2 posi)
    {
        Field found = null;
        foreach (Field f in FindObjectsOfType<Field>())
        {
            if (f.getPosi() == posi) found = f;
        }
        return found;
    }

    public static Vector2 getOffset(int i)
    {
        return offsets[i];
    }

    /// <summary>
    /// The direction 1..6 whose step points most nearly from one field to the other.
    /// </summary>
    public static int getDirec_new(Field from, Field to)
    {
        Vector2 diff = to.getPosi() - from.getPosi();
        Vector3 target = converGridToWorld(diff.y, diff.x);
        int best = 1;
        float bestDot = float.MinValue;
        for (int d = 1; d <= 6; d++)
        {
            Vector2 o = getOffset((int)Util.mod(2 - d, 6));
            Vector3 step = converGridToWorld(o.y, o.x);
            float dot = (step.x * target.x + step.y * target.y) / Mathf.Sqrt(step.x * step.x + step.y * step.y);
            if (dot > bestDot)
            {
                bestDot = dot;
                best = d;
            }
        }
        return best;
    }

    public override void lateStart()
    {
        base.lateStart();
        modulePlaceholder = GetComponentInParent<ModulePlaceholder>();
    }

    public void setNeighbours()
    {
        next = new List<Field>();
        for (int i = 0; i < offsets.Length; i++)
        {
            Field f = getField(getPosi() + getOffset(i));
            if (f != null && f != this) next.Add(f);
        }
    }

    public string getModuleName()
    {
        if (modulePlaceholder == null) return string.Empty;
        return modulePlaceholder.name;
    }

    /// <summary>
    /// True when nav stands on a field of the same Crossable as this field.
    /// </summary>
    public bool crossableCurrentyCrossed(Navigator_New nav)
    {
        Crossable c = GetComponentInParent<Crossable>();
        return c != null && nav.currentField != null && c.getFields().Contains(nav.currentField);
    }

    public void OnMouseDown()
    {
        Navigator_New n = Data.d.currentlySelected;
        if (n != null && n.navigationEnabled())
        {
            n.moveInput(this);
        }
    }
}
