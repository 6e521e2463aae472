using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Selection and walking of one character. A destination in inputBuffer is reached one field at a
/// time along the shortest path; states lists what the character is busy with, and it takes no
/// step while any is set.
/// </summary>
public class Navigator_New : MonoBehaviour
{
    public enum State { move, select_InProgress, rejectAnimation, combineInProgress, splitInProgress, fly }

    private static int indexCount;

    public int direction = 1;
    public Field currentField;
    public Field targetField;
    public Field inputBuffer;
    public List<State> states = new List<State>();
    public int index;
    public bool adjustZ_afterStep = true;
    private bool walking;

    public void lateStart(bool playIdle)
    {
        index = indexCount++;
        currentField = GetComponent<ConvertPosition>().findField();
        currentField.navigatorsNew.Add(this);
        if (playIdle) GetComponent<CharacterAnimator>().playIdle();
    }

    /// <summary>
    /// Only one character is selected: the one selected before goes back to sleep.
    /// </summary>
    public void select(bool doMotionAnimation)
    {
        Navigator_New before = Data.d.currentlySelected;
        if (before != null && before != this) before.unSelect(doMotionAnimation);
        Data.d.currentlySelected = this;
        showSelection(doMotionAnimation, PlaySound.SoundName.select_one);
        if (AchievementUnlocker.a)
        {
            AchievementUnlocker.a.charSelect();
        }
    }

    public void unSelect(bool doMotionAnimation)
    {
        if (isSelected()) Data.d.currentlySelected = null;
        showSelection(doMotionAnimation, PlaySound.SoundName.select_deselect);
    }

    /// <summary>
    /// A busy character keeps its running clip.
    /// </summary>
    private void showSelection(bool doMotionAnimation, PlaySound.SoundName sound)
    {
        if (!isAvailable()) return;
        CharacterAnimator animator = GetComponent<CharacterAnimator>();
        if (!doMotionAnimation)
        {
            animator.playIdle();
            return;
        }
        PlaySound.playSound(sound);
        animator.playSelect();
    }

    public bool isSelected()
    {
        return Data.d != null && Data.d.currentlySelected == this;
    }

    /// <summary>
    /// Overtaken select clips add their state too, so every one is cleared.
    /// </summary>
    public void selectEnd(bool targetActive)
    {
        states.RemoveAll(s => s == State.select_InProgress);
        if (isAvailable()) GetComponent<CharacterAnimator>().playIdle();
    }

    public void moveInput(Field destination)
    {
        inputBuffer = destination;
    }

    public bool isAvailable()
    {
        return states.Count == 0;
    }

    /// <summary>
    /// False until a title card enables navigation, and once the end sequence has begun.
    /// </summary>
    public bool navigationEnabled()
    {
        TitleCard card = FindObjectOfType<TitleCard>();
        if (card != null && !card.enableNavigation) return false;
        return !states.Contains(State.fly);
    }

    public void OnMouseDown()
    {
        if (!navigationEnabled()) return;
        if (isSelected()) unSelect(true);
        else select(true);
    }

    void Update()
    {
        if (!isAvailable()) return;
        Field step = null;
        if (inputBuffer != null && inputBuffer != currentField)
        {
            PathData path = findPath(currentField, inputBuffer);
            if (path != null) step = path.fieldByIndex(1);
        }
        if (step == null)
        {
            inputBuffer = null;
            if (walking) GetComponent<CharacterAnimator>().playIdle();
            walking = false;
            return;
        }
        walkTo(step);
    }

    /// <summary>
    /// Breadth-first over Field.next; fields with stopInMovementtt set are not walkable. Null when
    /// the destination can't be reached.
    /// </summary>
    public static PathData findPath(Field from, Field to)
    {
        Dictionary<Field, Field> cameFrom = new Dictionary<Field, Field>();
        List<PathNode> open = new List<PathNode> { new PathNode(from, 0) };
        cameFrom[from] = null;
        while (open.Count > 0)
        {
            PathNode node = open[0];
            open.RemoveAt(0);
            if (node.f == to)
            {
                List<Field> fields = new List<Field>();
                for (Field f = to; f != null; f = cameFrom[f]) fields.Insert(0, f);
                return new PathData(fields, node.cost);
            }
            foreach (Field n in node.f.next)
            {
                if (n.stopInMovementtt || cameFrom.ContainsKey(n)) continue;
                cameFrom[n] = node.f;
                open.Add(new PathNode(n, node.cost + 1));
            }
        }
        return null;
    }

    /// <summary>
    /// An Interactive of the entered field that returns true blocks the step, drops the destination
    /// and plays the reject itself; a bridge being crossed completes the step through regularMoveEnd.
    /// </summary>
    private void walkTo(Field step)
    {
        Character c = GetComponent<Character>();
        targetField = step;
        if (currentField.canChangeDirection) direction = Field.getDirec_new(currentField, step);
        Interactive enter = step.GetComponentInParent<Interactive>();
        if (enter != null && enter.fieldEnter_Start(c, step))
        {
            if (targetField != null)
            {
                targetField = null;
                inputBuffer = null;
                walking = false;
            }
            return;
        }
        Interactive exit = currentField.GetComponentInParent<Interactive>();
        if (exit != null) exit.fieldExit_Start(c, currentField);
        states.Add(State.move);
        float t = GetComponent<CharacterAnimator>().playMove(walking, adjustZ_afterStep);
        walking = true;
        StartCoroutine(waitMoveEnd(t));
    }

    private IEnumerator waitMoveEnd(float t)
    {
        yield return new WaitForSeconds(t);
        regularMoveEnd();
    }

    /// <summary>
    /// Completes the step to targetField. A field the character can't stay on is left again for the
    /// first of its exitIfCantStay fields.
    /// </summary>
    public void regularMoveEnd()
    {
        states.Remove(State.move);
        if (targetField == null) return;
        Character c = GetComponent<Character>();
        Field old = currentField;
        old.navigatorsNew.Remove(this);
        currentField = targetField;
        targetField = null;
        currentField.navigatorsNew.Add(this);
        Interactive exit = old.GetComponentInParent<Interactive>();
        if (exit != null) exit.fieldExit_End(c, old);
        Interactive enter = currentField.GetComponentInParent<Interactive>();
        if (enter != null) enter.fieldEnter_End(c, currentField);
        if (AchievementUnlocker.a)
        {
            AchievementUnlocker.a.charMove();
        }
        if (!currentField.canStay && currentField.exitIfCantStay.Count > 0 && (inputBuffer == null || inputBuffer == currentField))
        {
            inputBuffer = currentField.exitIfCantStay[0];
        }
    }

    public void rejectEnd()
    {
        states.Remove(State.rejectAnimation);
        if (isAvailable()) GetComponent<CharacterAnimator>().playIdle();
    }

    /// <summary>
    /// The target must stand on a neighbouring field and the pair must be able to merge.
    /// </summary>
    public void combineCommand(Character target)
    {
        Navigator_New other = target.GetComponent<Navigator_New>();
        if (!isAvailable() || !other.isAvailable()) return;
        if (!currentField.next.Contains(other.currentField) || !GetComponent<Character>().canMerge(target)) return;
        direction = Field.getDirec_new(currentField, other.currentField);
        Interactive exit = currentField.GetComponentInParent<Interactive>();
        if (exit != null) exit.fieldExit_Start(GetComponent<Character>(), currentField);
        GetComponent<CharacterAnimator>().playCombine(target);
    }

    /// <summary>
    /// A two-colour character splits onto the first free walkable neighbour that no Interactive
    /// handles; with none nothing happens.
    /// </summary>
    public void splitCommand()
    {
        if (!isAvailable() || GetComponent<Character>().colorLevel() != 2) return;
        foreach (Field f in currentField.next)
        {
            if (!f.stopInMovementtt && f.navigatorsNew.Count == 0 && f.GetComponentInParent<Interactive>() == null)
            {
                GetComponent<CharacterAnimator>().playSplit(f);
                return;
            }
        }
    }

    /// <summary>
    /// Puts the character on a field at once.
    /// </summary>
    public void setField(Field f)
    {
        currentField.navigatorsNew.Remove(this);
        currentField = f;
        targetField = null;
        inputBuffer = null;
        f.navigatorsNew.Add(this);
        ConvertPosition cp = GetComponent<ConvertPosition>();
        cp.A_ = f.A_;
        cp.B_ = f.B_;
        cp.alignPosition(Data.d.isRetinaMode());
    }

    /// <summary>
    /// SynchAnimation calls this before the engine does, so it is safe to run twice.
    /// </summary>
    public void OnDestroy()
    {
        if (currentField != null) currentField.navigatorsNew.Remove(this);
        if (Data.d != null && Data.d.currentlySelected == this) Data.d.currentlySelected = null;
    }
}
