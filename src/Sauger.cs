/*
 * A sucker that swaps a character's color. At startup it attaches a trigger component to the field
 * under its setup marker and hides the marker. When a white or same-colored character finishes
 * entering, saugen plays a suck or spray animation and queues the character for deletion. After
 * 1.5 seconds it queues a replacement at the same spot: white becomes the sucker's color, and any
 * other color becomes white. The inAnimation flag rejects further entries until the sequence ends.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
 [SelectionBase]
public class Sauger : Colorable {

    public ConvertPosition setupTrigger;
    public Field triggerField;
    bool inAnimation;
    public int direction = 5;
    public bool oldSucker = true;

    /// <summary>
    /// The marker's lateStart runs before getPosi is read, so the trigger field is looked up from
    /// its set-up position.
    /// </summary>
    public void lateStart() {
        base.lateStart();
        playIdle();
        setupTrigger.lateStart();
        triggerField = Field.getField(setupTrigger.getPosi());
        TriggerInteractive trig = triggerField.gameObject.AddComponent<TriggerInteractive>();
        trig.triggered = this;
        setupTrigger.GetComponent<SpriteRenderer>().enabled = false;

    }
    
    public override bool fieldEnter_End(Character c, Field f) {
        if (inAnimation) {
            return false;
        }
        // Accepts white characters or ones matching this sucker's color; others get false and pass
        // unchanged.
        if (c.getColor() != "white" && !this.getColor().Equals(c.getColor())) {
            return false;
        }
        StartCoroutine(saugen(c));
        return true;
    }
    public IEnumerator saugen(Character c1) {
        Animator animator = GetComponentInChildren<Animator>();
        inAnimation = true;
        String c_col = c1.getColor();
        int c_direc = c1.GetComponent<Navigator_New>().direction;
        // Prefers the field the character is heading to, falling back to its current one, so the
        // replacement appears there.
        Field f  = c1.GetComponent<Navigator_New>().targetField;
        if (f == null) {
            f = c1.GetComponent<Navigator_New>().currentField;
        }
        Vector3 c_posi = f.transform.position;
        // The character's buffered destination is passed on, so the new character can continue
        // that move.
        Field destinationBuffer = c1.GetComponent<Navigator_New>()  .inputBuffer;
        string addToAnimName = String.Empty;
        if (c1.getColor() == "white") {
            PlaySound.playSound(PlaySound.SoundName.spray);
            addToAnimName = "_R";
        }
        else {
            PlaySound.playSound(PlaySound.SoundName.suck);
        }
        SynchAnimation.deleteChars.Add(new charDeleteObject(c1.gameObject));
        //OldSauger
        String cColor_Letter = Util.UppercaseFirst(getColor());

        if (oldSucker) {
            foreach (Animator a in GetComponentsInChildren<Animator>()) {
                a.SetBool("Saugen", true);
            }
        }

        //Neuer Sauger
        else {
            // E.g. color blue, direction 5, character direction 3, white character gives "Blue
            // Sucker 5_3_R".
            String animName = cColor_Letter + " Sucker " + direction + "_" + c_direc + addToAnimName;
            print(animName);
            SynchAnimation.playAnim_Synched(animator, animName, 1f, direction, null, 0);
        }
        // Color swap: white input yields the sucker's color, colored input yields white.
        String col = "white"; 
        if (c_col == "white") {
            col = getColor();
        }
        yield return new WaitForSeconds(1.5f);

        SynchAnimation.createChars.Add(new charCreateObject(col, c_direc, true, c_posi,destinationBuffer));

        //Old Sauger
        if (oldSucker) {
            foreach (Animator a in GetComponentsInChildren<Animator>()) {
                a.SetBool("Saugen", false);
            }
        }
        else {
            playIdle();
        }
        yield return new WaitForSeconds(0.1f);
        // Cleared only after the extra 0.1 second wait.
        inAnimation = false;
    }

    public void playIdle() {
        String cColor_Letter = Util.UppercaseFirst(getColor());
        String animName = cColor_Letter + " Sucker " + direction + "_idle" ;
        Animator animator = GetComponentInChildren<Animator>();
        SynchAnimation.playAnim_Synched(animator, animName, 1f, direction, null, 0f);
    }

    public override void OnMouseDown() {
        Navigator_New n = Data.d.currentlySelected;
        if (n) {
            // Triggers directly if the selected navigator already stands on the setup field and is
            // available, otherwise routes it to the trigger field.
            if (n.currentField == setupTrigger.findField() && n.isAvailable())
                fieldEnter_End(n.GetComponent<Character>(), n.currentField);
            else {
                n.moveInput(triggerField);
            }
        }
    }
}
