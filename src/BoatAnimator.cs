/*
 * Plays opening and closing animations on a boat that has separate left and right Animators, and
 * keeps an open flag for each side so that asking for the current state plays nothing. openBug is
 * a coroutine. It first updates the stored flag, then plays the "opening" or "closing" clip for
 * direc and the side, waits for the clip length, and then switches to the matching idle clip. With
 * skipAnim it skips the transition and goes straight to idle.
 */
using UnityEngine;
using System.Collections;

public class BoatAnimator : MonoBehaviour
{
    public int direc;
    public Animator leftAnimator;
    public Animator rightAnimator;
    public Coroutine leftCoroutine;
    public Coroutine rightCoroutine;

    /// <summary>
    /// Both sides start open, so the first call with opened true finds nothing to do.
    /// </summary>
    private bool leftOpened = true;
    private bool rightOpened = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator openBug(bool isLeftSide, bool opened, bool skipAnim)
    {
        bool nothingToDo = false;

        //check if anything has to be done
        if (isLeftSide)
        {
            if (opened == leftOpened)
            {
                nothingToDo = true;
            }
            else
            {
                leftOpened = opened;
            }
        }
        else
        {
            if (opened == rightOpened)
            {
                nothingToDo = true;
            }
            else
            {
                rightOpened = opened;
            }
        }

        Animator anim = leftAnimator;
        string side = "L";
        if (!isLeftSide)
        {
            side = "R";
            anim = rightAnimator;
        }
        if (!nothingToDo && !skipAnim)
        {
            string fromTo = "opening";
            if (!opened) fromTo = "closing";
            // For example, direc 2 closing on the right side builds "Boat 2 closing R".
            string actionAnimName = "Boat " + direc + " " + fromTo + " " + side;
            anim.Play(actionAnimName, 0, 0f);
            float waitTime = 0.5f;
            if (!opened) waitTime = 0.583f;
            yield return new WaitForSeconds(waitTime);
        }


        // With skipAnim the idle clip plays even when the state did not change, which makes the
        // visuals match the stored flag.
        if (!nothingToDo || skipAnim)
        {
            string opend = "open";
            if (!opened) opend = "closed";
            string idleAnimName = "Boat " + direc + " idle " + opend + " " + side;
            anim.Play(idleAnimName, 0, 0f);
        }
        yield return new WaitForSeconds(0f);
    }
}
