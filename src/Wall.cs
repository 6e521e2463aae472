/*
 * A Bridge variant whose allergy depends on isWall.
 */
using UnityEngine;

[SelectionBase]
public class Wall : Bridge {

    public override bool allergicTo(Character c) {
        if (c == null) {
            print("?");
            return true;
        }
        bool staticAllergicToThisColor = false;
        // With the flag false, this returns the negation of isWall.
        return !staticAllergicToThisColor ^ isWall;
    }
}
