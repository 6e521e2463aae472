/*
 * Encodes colours as three bits, red 1, blue 2 and yellow 4, so each name in colorTypes sits at
 * the index equal to the sum of its primaries, from white 0 to black 7. Objects store their colour
 * as a list of primaries. containedColors splits a name into primaries, and combinedColors sums
 * them back into a name. lateStart reads the starting colour, after which add, subtract and set
 * calls rewrite the list and refresh the renderer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Colorable : Interactive
{
    public Renderer colorSetter;

    public GameObject visualParent;
    public static string[] colorTypes = new string[] { "white", "red", "blue", "purple", "yellow", "orange", "green", "black" };

    public string initialColor;
    public List<string> colors = new List<string>();

    public int colorLevel()
    {
        // Counts primaries: white gives 0, red 1, purple 2 and black 3.
        return containedColors(this.getColor()).Count();
    }
    public int getColorIndex()
    {
        for (int i = 0; i < Colorable.colorTypes.Length; i++)
        {
            if (this.getColor().Equals(Colorable.colorTypes[i]))
                return i;
        }
        return -1;
    }

    public virtual int colorTexIndex()
    {
        return 0;
    }

    public string getColor()
    {
        return Colorable.combinedColors(colors);
    }
    public void setColor(string col)
    {
        this.colors = Colorable.containedColors(col);

        this.updateRenderer();
    }

    

    public System.Collections.ArrayList renderers = new System.Collections.ArrayList();

    public static string oppositeColor(string col1)
    {
        // Removing col1's primaries from black gives its complement, for example red becomes
        // green.
        return Colorable.subColors("black", col1);
    }

    public static string addedColors(string col1, string col2)
    {
        List<string> cols = new List<string>();
        foreach (string s in Colorable.containedColors(col1))
        {
            cols.Add(s);
        }
        foreach (string s in Colorable.containedColors(col2))
        {
            cols.Add(s);
        }
        // Distinct keeps each primary once so the index sum stays inside the table: red plus
        // purple gives red, red, blue, reduced to red and blue, which sums to 3, purple.
        cols = cols.Distinct().ToList();
        return Colorable.combinedColors(cols);
    }

    public static string subColors(string col1, string col2)
    {
        List<string> cols = new List<string>();
        foreach (string s in Colorable.containedColors(col1))
        {
            cols.Add(s);
        }
        foreach (string s in Colorable.containedColors(col2))
        {
            // List.Remove drops one occurrence and ignores a missing primary, so subtracting blue
            // from red leaves red.
            cols.Remove(s);
        }
        cols = cols.Distinct().ToList();
        return Colorable.combinedColors(cols);
    }

    

    public void addColor(string col)
    {
        foreach (string s in Colorable.containedColors(col))
        {
            this.colors.Add(s);
        }
        this.colors = this.colors.Distinct().ToList();
        this.updateRenderer();
    }

    public void subColor(string col)
    {
        foreach (string s in Colorable.containedColors(col))
        {
            this.colors.Remove(s);
        }
        this.colors = this.colors.Distinct().ToList();

        this.updateRenderer();
    }



    public virtual void updateRenderer()
    {

    }

    public static int indexOfColor(string col)
    {
        for (int i = 0; i < Colorable.colorTypes.Length; i++)
        {
            if (Colorable.colorTypes[i].Equals(col))
            {
                return i;
            }
        }
        return -1;
    }
    public static string combinedColors(List<string> cols)
    {
        int result = 0;
        foreach (string s in cols)
        {
            result += Colorable.indexOfColor(s);
        }
        return Colorable.colorTypes[result];
    }
    public static List<string> containedColors(string col)
    {
        List<string> res = new List<string>();
        if (Colorable.indexOfColor(col) % 2 == 1) res.Add(Colorable.colorTypes[1]);//RED
        if ((Colorable.indexOfColor(col) / 2) % 2 == 1) res.Add(Colorable.colorTypes[2]);//BLUE
        if ((Colorable.indexOfColor(col) / 4) >= 1) res.Add(Colorable.colorTypes[4]);//YELLOW

        return res;
    }

    public override void lateStart()
    {
        base.lateStart();
        if (this.initialColor != string.Empty)
        {
            this.colors = Colorable.containedColors(this.initialColor);
        }else
        this.colors = Colorable.containedColors(Colorable.colorFromMaterial(this.colorSetter.sharedMaterial));
        // colorSetter's object is destroyed here, so its material can only be read during this
        // first call.
        GameObject.DestroyImmediate(this.colorSetter.gameObject);

        this.updateRenderer();
    }
    public static string colorFromMaterial(Material m)
    {
        // The first table name found inside the material name wins, and red is the fallback.
        for (int i = 0; i < Colorable.colorTypes.Length; i++)
        {
            if (m.name.Contains(Colorable.colorTypes[i]))
            {
                return Colorable.colorTypes[i];
            }
        }
        return Colorable.colorTypes[1];
    }


    public static bool containsColor(string color, string check)
    {
        // True when color holds every primary of check, so a white check always passes.
        foreach (string s in Colorable.containedColors(check))
        {
            if (!Colorable.containedColors(color).Contains(s)) return false;
        }
        return true;
    }

    public static bool containsSubColor(string color, string check)
    {
        // True when the two colours share at least one primary; a white check never matches.
        foreach (string s in Colorable.containedColors(check))
        {
            if (Colorable.containedColors(color).Contains(s)) return true;
        }
        return false;
    }
}
