/*
 * Plays a character's animations (idle, select, walk, reject, merge, split, fly). Each clip name
 * is built from the character's colour and the navigator's direction and passed to
 * SynchAnimation.playAnim_Synched. Several routines add an entry to navigator.states, and hover
 * only refreshes the idle clip while that list is empty. Position offsets from separate effects
 * are stored under keys and summed by getMultiOffset, so height, push and module corrections add
 * up instead of overwriting each other. Merge and split queue create and delete requests on
 * SynchAnimation's lists, and setup must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterAnimator : MonoBehaviour
{
    private Character character;
    private SpriteRenderer spriteRenderer;
    private ConvertPosition convertPosition;
    public Animator animator;
    public Navigator_New navigator;
    /// <summary>
    /// Read by playIdle to choose between the plain idle clip and the hover idle clip.
    /// </summary>
    public bool hovered;
    /// <summary>
    /// Each waitAndSelectEnd run increments this, and only the latest run may call selectEnd.
    /// </summary>
    private int selectAnimIndex;

    /// <summary>
    /// The push offset reached by the last fieldPushTransition; the next push lerps from this
    /// value.
    /// </summary>
    public Vector3 currentPushOffset = Vector3.zero;

    /// <summary>
    /// Offsets keyed by effect name ("moduleOffsetCorretion", "heigthTransition",
    /// "pushTransition"); each key keeps only its latest value.
    /// </summary>
    private Dictionary<string, Vector3> multiPosiDic = new Dictionary<string, Vector3>();


    public void OnMouseOver()
    {
        // Hover can only turn on while navigation is enabled, but leaving the object always clears
        // it.
        bool navigate = navigator.navigationEnabled();
        if (!navigate) return;
        OnHover(true);
    }
    public void OnMouseExit()
    {
        OnHover(false);
    }

    public void OnHover(bool hoverNew)
    {
        // Repeated calls with the same value are ignored, so OnMouseOver firing every frame does
        // not restart the idle clip.
        if (hoverNew == hovered) return;

        hovered = hoverNew;

        // The idle clip is refreshed only when no action state is pending. Passing false lets the
        // clip continue from its current point instead of restarting.
        if(navigator.states.Count == 0) playIdle(false);
    }

    public void setup()
    {
        convertPosition = GetComponent<ConvertPosition>();
        character = GetComponent<Character>();
        animator = GetComponentInChildren<Animator>();
        navigator = GetComponent<Navigator_New>();
    }

    public void playIdle()
    {
        playIdle(true);
    }

    public void playIdle(bool restart)
    {
        // Clears any module correction left over from a step.
        setPosiKey("moduleOffsetCorretion", Vector3.zero);
        bool selected = navigator.isSelected();
        string animName = character.getColor() + "_idle" + navigator.direction;
        bool doublecolor = character.colorLevel() == 2;
        // A selected single-colour character ignores hover and uses "_A". Not hovered and not
        // selected gives "<colour>_idle<dir>_A_S". Hovered, selected and double-colour gives
        // "_hover_awake".
        if (hovered == false || (selected && !doublecolor))
        {
            animName += "_A";
            if (!selected) animName += "_S";
        }
        else
        {
            animName += "_hover";
            if (!selected) animName += "_sleep";
            else animName += "_awake";
        }       

        float animationBeginning = 0f;
        // Starting at the current normalizedTime keeps the idle cycle in phase when only the hover
        // variant changes.
        if(!restart) animationBeginning = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;

        SynchAnimation.playAnim_Synched(animator, animName, 1f,  navigator.direction, navigator.currentField, animationBeginning);
    }

    public void  playSelectAnim(float startT, bool active)
    {
        PlaySound.playStep(false, navigator.currentField, true);
        string color = character.getColor();
        string colorUpper = Util.UppercaseFirst(color);
        string end = string.Empty;
        if (!active) end = " 0";
        // For colour "blue", direction 3 and inactive, this builds "Blue Wake-Blue Wake
        // 3-blue-wake-3-000 0"; only the inactive case appends " 0".
        string currentAnim = colorUpper + " Wake-" + colorUpper + " Wake " + navigator.direction + "-" + color + "-wake-" + navigator.direction + "-000" + end;

        SynchAnimation.playAnim_Synched(animator, currentAnim, 1f, navigator.direction, navigator.currentField, startT);
        // Once a state is in the list, hover no longer refreshes the idle clip.
        navigator.states.Add(Navigator_New.State.select_InProgress);
    }

    /// <summary>
    /// Starts the select clip 0.25 seconds in, schedules selectEnd after 0.25 seconds and returns
    /// that delay. activeNow is read before anything plays, so selectEnd receives the selection
    /// state from the start of the select.
    /// </summary>
    public float playSelect()
    {
        float t = 0.25f;
        bool activeNow = navigator.isSelected();
        playSelectAnim(t, activeNow);
        StartCoroutine(waitAndSelectEnd(t,activeNow));
        return t;
    }


    public IEnumerator waitAndSelectEnd(float t, bool targetActive) {


        float t_count = 0f;
        selectAnimIndex++;
        int index = selectAnimIndex;

        // Buffered input cuts the wait short, but only for waits longer than 0.1 seconds;
        // playSelect passes 0.25, so buffered input ends the wait at the next tick.
        while (t_count < t)
        {
            t_count += Time.deltaTime;
            yield return new WaitForSeconds(0.02f);
            //if cancelled
            if (t > 0.1f && navigator.inputBuffer != null) break;           
        }

        // If a newer select has started, selectAnimIndex has moved on, and this older run does not
        // end the selection.
        if(selectAnimIndex == index) navigator.selectEnd(targetActive);       
    }

    public float playMove(bool skipBeginning, bool adjustZ)
    {
        Vector3 transOffset = Vector3.zero;
        // If the target field has a module placeholder and the character sits at a larger z, the
        // character is shifted 2 units past it. For example, placeholder z 10 and current z 15
        // give an offset z of -7, which lands the character at 8.
        if (navigator.targetField && navigator.targetField.modulePlaceholder)
        {
            float modulePlaceholderZ = navigator.targetField.modulePlaceholder.transform.position.z;
            float currentZ = animator.transform.position.z + GetComponent<ConvertPosition>().offset.z;
            if (currentZ > modulePlaceholderZ)
            {
                transOffset = new Vector3(0, 0, modulePlaceholderZ - currentZ - 2);
            }
        } 
        setPosiKey("moduleOffsetCorretion", transOffset);

        float animationLength = 0.3f;
        float animSkipTime = 0f;

        // Skipping 0.12 seconds shortens the step from 0.3 to 0.18 seconds.
        if (skipBeginning) animSkipTime = 0.12f;
        animationLength -= animSkipTime;

        string color = character.getColor();
        string colorUpper = Util.UppercaseFirst(color);

        // rightFoot is shared with reject, so steps and rejects alternate feet together.
        rightFoot = !rightFoot;

        string foot = "L";
        if (rightFoot) foot = "R";
        PlaySound.playStep(!rightFoot, navigator.targetField);
        string currentAnim = colorUpper + " Walk-" + colorUpper + " Walk " + navigator.direction + "-" + color + "-walk-" + navigator.direction + "-" + foot + "-000";

        SynchAnimation.playAnim_Synched(animator, currentAnim, 1f, navigator.direction, navigator.currentField, animSkipTime, adjustZ);

        // With a length of 0.3 the transition is 0.06, so both transitions wait 0.06 seconds and
        // then lerp over (0.3 - 0.06) * 0.5 = 0.12 seconds.
        float transitionTime = animationLength* 0.2f;
        StartCoroutine(heigthTransition((animationLength-transitionTime)*0.5f ,transitionTime));
        StartCoroutine(fieldPushTransition((animationLength - transitionTime) * 0.5f, transitionTime));
        return animationLength;
    }

    private bool rightFoot;

    public void playReject()
    {
        StartCoroutine(playReject_coroutine());
    }

    IEnumerator playReject_coroutine()
    {
        // rejectEnd is called after a fixed 0.8 seconds, while the clip itself plays at speed 1.2.
        navigator.states.Add(Navigator_New.State.rejectAnimation);
        string color = character.getColor();
        string colorUpper = Util.UppercaseFirst(color);

        rightFoot = !rightFoot;

        string foot = "L";
        if (rightFoot) foot = "R";

        string name = colorUpper + " Rejected-" + colorUpper + " Rejected " + navigator.direction + "-" + color + "-rejected-" + navigator.direction + "-" + foot + "-00";
        SynchAnimation.playAnim_Synched(animator, name, 1.2f, navigator.direction, navigator.currentField, 0f);
        
        float charAnimDuration = 0.8f;
        yield return new WaitForSeconds(charAnimDuration);

        navigator.rejectEnd();
    }

    public bool adjustZ_afterStep;
    /// <summary>
    /// Indexed by direction mod 6. When the step is pushed, it sets navigator.adjustZ_afterStep;
    /// otherwise that flag stays true.
    /// </summary>
    private static bool[] adjustZ_info = new bool[] { true, false, false, true, false, false };
    public IEnumerator fieldPushTransition(float tMax, float delay)
    {
        string positionKey = "pushTransition";
        Navigator_New blocker = null;

        // The blocker is the last navigator on the target field whose states list is empty.
        foreach (Navigator_New n in navigator.targetField.navigatorsNew)
        {
            if (n == this || n.states.Count > 0) continue;
            blocker = n;          
        }
        navigator.adjustZ_afterStep = true;
        Vector3 targetOffset = Vector3.zero;
        int direc = (int)Util.mod(navigator.direction, 6);
        bool currentPushed = blocker != null;
        if (currentPushed)
        {
            // When blocked, the target is the world offset for direction (2 - direction) mod 6,
            // flattened to z 0 and scaled by -0.25.
            var offs_a_b = Field.getOffset((int)Util.mod(2 - navigator.direction, 6));
            Vector3 offs_world_swap = ConvertPosition.converGridToWorld(offs_a_b.y, offs_a_b.x);
            offs_world_swap.z = 0f;
            targetOffset = offs_world_swap * -0.25f;
            navigator.adjustZ_afterStep = adjustZ_info[direc];
        }

        yield return new WaitForSeconds(delay);
        Vector3 posi = Vector3.zero;

        float t = 0;
        while (t < tMax)
        {
            t += Time.deltaTime;
            posi = Vector3.Lerp(currentPushOffset, targetOffset, t / tMax);
            setPosiKey(positionKey, posi);
            yield return new WaitForSeconds(0.01f);
        }
        if (posi.x + posi.y == 0)
        {
            setPosiKey(positionKey, Vector3.zero);
        }
        lastPushed = currentPushed;
        // Stored so the next step's push starts from where this one ended.
        currentPushOffset = targetOffset;
    }

    private bool lastPushed;

    public IEnumerator heigthTransition(float tMax,float delay)
    {
        string positionKey = "heigthTransition";
        yield return new WaitForSeconds(delay);
        // Heights are read after the delay, when the lerp begins. Vector3.Lerp clamps t / tMax, so
        // the last tick lands exactly on the target height.
        float from_h = navigator.currentField.heigth;
        float to_h = navigator.targetField.heigth;

        Vector3 from_v = new Vector3(0, from_h,0);
        Vector3 to_v = new Vector3(0, to_h, 0);


        float t = 0;
        while (t < tMax) {
            t += Time.deltaTime;
            Vector3 posi = Vector3.Lerp(from_v, to_v, t / tMax);
            setPosiKey(positionKey, posi);
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void setPosiKey(string key,Vector3 posi)
    {
        if (multiPosiDic.ContainsKey(key)) multiPosiDic[key] = posi;
        else multiPosiDic.Add(key, posi);
    }

    /// <summary>
    /// Example: a height offset of (0,3,0) plus a push of (1,-2,0) gives (1,1,0).
    /// </summary>
    public Vector3 getMultiOffset()
    {
        Vector3 target = Vector3.zero;
        foreach(string s in multiPosiDic.Keys)
        {
            target += multiPosiDic[s];
        }
        return target;
    }

    public void playCombine(Character target)
    {
        StartCoroutine(mergeAnimation_car(GetComponent<Character>(), target));
    }
    /// <summary>
    /// Both characters are marked combineInProgress and the sleeping one is queued for deletion
    /// right away. The merge clip plays on this animator; after 1 second a character of the added
    /// colour is queued at the sleeper's old position, and the jumper is queued for deletion.
    /// </summary>
    public IEnumerator mergeAnimation_car(Character char_jump, Character char_sleep)
    {
        Navigator_New nav_jump = char_jump.GetComponent<Navigator_New>();
        Navigator_New nav_sleep = char_sleep.GetComponent<Navigator_New>();
        nav_jump.states.Add(Navigator_New.State.combineInProgress);
        nav_sleep.states.Add(Navigator_New.State.combineInProgress);
        string color1 = char_jump.getColor();
        string colorUpper1 = Util.UppercaseFirst(color1);
        string color2 = char_sleep.getColor();
        string colorUpper2 = Util.UppercaseFirst(color2);
        string animName = colorUpper1 + " Merge-" + colorUpper1 + " Merge " + nav_jump.direction + "-" + color1 + nav_jump.direction + "-" + color2 + nav_sleep.direction + "-merge-00";


        SynchAnimation.deleteChars.Add(new charDeleteObject(char_sleep.gameObject));
        SynchAnimation.playAnim_Synched(animator, animName, 1f, nav_sleep.direction, nav_jump.currentField, 0f);

        PlaySound.playSound(PlaySound.SoundName.combine);
        Field oldField = nav_sleep.currentField;
        Vector3 newPosi = char_sleep.transform.position;
        string newColor = Colorable.addedColors(char_jump.getColor(), char_sleep.getColor());
        float t_dur = 1f;
        float t_1 = 0.6f;
        //wait for animation almost done
        yield return new WaitForSeconds(t_1);
        PlaySound.playStep(false, oldField);
        yield return new WaitForSeconds(t_dur-t_1);
        // Reverses a direction within 1 to 6: 4 becomes 1, 2 becomes 5 and 3 becomes 6.
        int direc1_inverted = nav_jump.direction + 3;
        if (direc1_inverted > 6) direc1_inverted -= 6;
        // The jumper's inputBuffer is passed on, so buffered input carries over to the merged
        // character.
        charCreateObject c = new charCreateObject(newColor, direc1_inverted, true, newPosi, nav_jump.inputBuffer);
        SynchAnimation.createChars.Add(c);
        //delete character
        SynchAnimation.deleteChars.Add(new charDeleteObject(char_jump.gameObject));
    }


    public void playSplit(Field split_targetField)
    {
        StartCoroutine(splitAnim_car(split_targetField));
    }
    public IEnumerator splitAnim_car(Field split_targetField)
    {
        float skipTime = 0f;
        // An unselected character skips the first 0.45 seconds, which cuts the total wait from 1
        // to 0.55 seconds.
        if (!navigator.isSelected())
        {
            skipTime = 0.45f;
        }
        navigator.states.Add(Navigator_New.State.splitInProgress);
        // direc is the direction from the current field to the split target; direc_invert and
        // direc1_inverted hold the same reversed value.
        int direc = Field.getDirec_new(navigator.currentField, split_targetField);
        int direc_invert = direc + 3;
        if (direc_invert > 6) direc_invert -= 6;
        // Reads the first two contained colours. colors[0] goes to the target field, and colors[1]
        // stays on the current field.
        List<string> colors = Colorable.containedColors(character.getColor());
        string color1 = colors[0];
        string color2 = colors[1];
        string colorUpper1 = Util.UppercaseFirst(color1);
        string colorUpper2 = Util.UppercaseFirst(color2);
        int direc1_inverted = direc + 3;
        if (direc1_inverted > 6) direc1_inverted -= 6;
        string animName = colorUpper1 + " Merge-" + colorUpper1 + " Merge " + direc1_inverted + "-" + color1 + direc1_inverted + "-" + color2 + direc + "-merge-00";

        SynchAnimation.playAnim_Synched(animator, animName, 1f, navigator.direction, split_targetField, skipTime);

        PlaySound.playSound(PlaySound.SoundName.devide);

        float t_dur = 1f-skipTime;
        float t_1 = 0.6f;
        yield return new WaitForSeconds(t_1);
        PlaySound.playStep(false, split_targetField);
        yield return new WaitForSeconds(t_dur - t_1);



        SynchAnimation.createChars.Add(new charCreateObject(color2, direc, false, navigator.currentField.transform.position, null));
        // Only the character on the target field gets the true flag and inherits the input buffer.
        SynchAnimation.createChars.Add(new charCreateObject(color1, direc_invert, true, split_targetField.transform.position, navigator.inputBuffer));

        //delete character
        SynchAnimation.deleteChars.Add(new charDeleteObject(character.gameObject));
    }

    public void playFly()
    {
        StartCoroutine(playFly_coroutine());
    }

    /// <summary>
    /// Plays the start-fly clip, waits 0.92 seconds, then loops with no exit. Each tick rises along
    /// (80*rnd_3, 200)*1.4 scaled by the accumulated t and sways sideways by a sine of amplitude
    /// rnd_x. fadeIn grows by five times deltaTime per tick up to 1 and scales only the sway.
    /// </summary>
    public IEnumerator playFly_coroutine()
    {

        string colorU = Util.UppercaseFirst(character.getColor());
        string name = colorU + " startFly " + navigator.direction;
        SynchAnimation.playAnim_Synched(animator, name, 1f, navigator.direction, navigator.currentField, 0f);
        float animTime = 0.92f;
        yield return new WaitForSeconds(animTime);

        name = colorU + " flying";
        SynchAnimation.playAnim_Synched(animator, name, 1f, navigator.direction, navigator.currentField, 0f);

        float t = 0f;
        Vector3 start = this.transform.position;

        //randomized movement
        float rnd_x = Util.getRandom(20, 40);
        if (Util.getRandom(0, 100) > 50) rnd_x *= -1;
        float rnd_2 = Util.getRandom(40, 100) *0.01f;
        float rnd_3 = Util.getRandom(75, 100) * 0.015f;
        float fadeIn = 0f;

        while (true)
        {
            fadeIn += Time.deltaTime * 5;
            if (fadeIn > 1) fadeIn = 1;
            this.transform.position = start 
                + t * new Vector3(80*rnd_3, 200, 0)*1.4f 
                + Mathf.Sin(t * 5*rnd_2) * new Vector3(rnd_x, 0, 0) * fadeIn;
            yield return new WaitForSeconds(0.05f);
            t += Time.deltaTime;
        }
    }
}
