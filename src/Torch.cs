/*
 * Acts as a level exit built on Button: each torch activates while a character stands on it, and
 * entering the last inactive one starts the level-end sequence. That sequence closes the menu or
 * fades the UI buttons, clears the selection and puts every navigator into the fly state. It then
 * runs flyAnimation and waitAndEnd side by side, ending with TitleCard.endLevel or loading the
 * next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Torch : Button
{
    public int direc = -1;


    public float bonusWaitFly;

    public Field myField;


    public void setupVisual()
    {
        Animator animator = this.GetComponent<Animator>();
        this.myField = Field.getField(this.GetComponent<ConvertPosition>().getPosi());
        if (this.myField == null)
        {
            print("no field found");
            animator.enabled = false;
            return;
        }
        // The facing comes from the first next field; for example, a direction of 2 plays
        // "exit_idle_2".
        Field next = this.myField.next[0];
        this.direc = Field.getDirec_new(this.myField, next);

        string anim = "exit_idle_" + this.direc;
        animator.Play(anim);

        this.myField.GetComponent<SpriteRenderer>().enabled = false;
        this.GetComponent<ConvertPosition>().offset.z = 0f;
        // The offset is zeroed before ConvertPosition.lateStart reruns, so the new position uses
        // it; the field found afterwards gets height 0.
        this.GetComponent<ConvertPosition>().lateStart();
        this.GetComponent<ConvertPosition>().findField().heigth = 0f;
        this.GetComponent<PolygonCollider2D>().enabled = false;
    }

    public override void updateVisual(bool filled_)
    {
        StartCoroutine(playChange(filled_, 0f));
    }

    public bool endSequence;

    public static bool isInEndSequence()
    {
        foreach(Torch t in FindObjectsOfType<Torch>())
        {
            if (t.endSequence) return true;
        }
        return false;
    }


    public override bool fieldEnter_Start(Character c, Field f)
    {
        bool res = base.fieldEnter_Start(c, f);
        bool allfilled = true;
        foreach (Torch d in FindObjectsOfType<Torch>())
        {
            // Only other torches are checked, because the one being entered is the one now
            // filling.
            if (d != this && !d.filled) allfilled = false;
        }
        if (allfilled)
        {
            this.endSequence = true;
            if (FindObjectOfType<MainMenu>())
            {
                FindObjectOfType<MainMenu>().forceCloseAfterStart = true;
                FindObjectOfType<MainMenu>().close(false, true, false);
            }
            else
            {
                foreach (UI_Button butt in FindObjectsOfType<UI_Button>())
                {
                    butt.ready = false;

                    Util.fade_(butt.GetComponent<UnityEngine.UI.Image>(), 0f, 0.4f);
                }
            }
            Navigator_New n = Data.d.currentlySelected;
            Data.d.currentlySelected = null;
            // A previously selected character other than the one entering plays its select
            // animation as it is deselected.
            if (n != null && c.GetComponent<Navigator_New>() != n)
            {
                n.GetComponent<CharacterAnimator>().playSelect();
            }

            print("end");

            foreach (Navigator_New n_ in FindObjectsOfType<Navigator_New>())
            {
                n_.inputBuffer = null;
                n_.states.Add(Navigator_New.State.fly);
            }
        }
        if (!allfilled) return res;

        StartCoroutine(flyAnimation());
        StartCoroutine(waitAndEnd());
            



        return res;
    }

    int playChangeIndex = 0;

    public IEnumerator playChange(bool newState, float waitT)
    {
        if (newState)
        {
            PlaySound.playSound(PlaySound.SoundName.exit_enter);

        }
        else
        {
            PlaySound.playSound(PlaySound.SoundName.exit_leave);

        }
        yield return new WaitForSeconds(waitT);
        // The counter lets only the latest change settle into idle after 0.42 seconds. Example for
        // direc 1: turning off plays "exit_activate_1 0" then "exit_idle_1"; turning on ends in
        // "exit_idle_1_activated".
        this.playChangeIndex++;
        int myIndex = this.playChangeIndex;
        string activateAnim = "exit_activate_" + this.direc;
        if (!newState) activateAnim += " 0";
        this.GetComponent<Animator>().Play(activateAnim);
        yield return new WaitForSeconds(0.42f);
        if (this.playChangeIndex == myIndex)
        {
            string idleAnim = "exit_idle_" + this.direc;
            if (newState) idleAnim += "_activated";
            this.GetComponent<Animator>().Play(idleAnim);
        }


    }

    public IEnumerator waitAndEnd()
    {
        if(AchievementUnlocker.a)
        {
            AchievementUnlocker.a.levelEnd();
        }
        // 3.3 seconds after the last torch activates, the title card ends the level. Without a
        // title card, a further 3 seconds pass and a SceneLoader must exist to load the next
        // scene.
        yield return new WaitForSeconds(3.3f);
        TitleCard t = FindObjectOfType<TitleCard>();
        if (t)
        {
            t.endLevel();
        }
        else
        {
            yield return new WaitForSeconds(3f);
            FindObjectOfType<SceneLoader>().loadNext();
        }
    }
    /// <summary>
    /// Timing: characters start flying 1.4 seconds in and the loop sound starts 0.917 seconds
    /// later. Every non-background AudioSource then fades to silence over 2.4 seconds (tmax times
    /// 0.8).
    /// </summary>
    public IEnumerator flyAnimation()
    {
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(1f);
        
        foreach (CharacterAnimator c in FindObjectsOfType<CharacterAnimator>())
        {
            c.playFly();
        }
        

        float tmax = 3f;

        PlaySound.playSound(PlaySound.SoundName.start_fly);


        yield return new WaitForSeconds(0.917f);

        PlaySound.playSound(PlaySound.SoundName.fly_loop);

        foreach(AudioSource a in FindObjectsOfType<AudioSource>())
        {
            if (a.GetComponent<BackgroundSound>()) continue;
            Util.fade_(a, 0f, tmax * 0.8f);
        }
        yield return new WaitForSeconds(tmax);
        
        print("load next level");

    }
}
