/*
 * Shows a bridge that a group of remote buttons switches on and off. playActivate plays the
 * activate or deactivate animation, sets the active and stop flags on its fields, and plays a
 * sound. Two seconds later it settles into the matching idle animation. Start shows the bridge
 * inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RemoteBridge : MonoBehaviour, Crossable
{
    public int direc = 0;
    public Field[] fields;

    IEnumerator coroutine;
    public bool currentlyActive;
    private int sessionID;




    // Start is called before the first frame update
    public void Start()
    {
        this.playIdle(false);

    }

    public IEnumerator playActivate(bool allFilled)
    {
        // A call that repeats the current state does nothing.
        if (allFilled != this.currentlyActive)
        {
            // Each real change bumps sessionID so only the latest change reaches playIdle. The
            // coroutine is started by the button, so StopAllCoroutines here does not cancel an
            // older run.
            this.sessionID++;
            int myID = this.sessionID;

            this.currentlyActive = allFilled;
            this.StopAllCoroutines();
            Animator anim = this.GetComponentInChildren<Animator>();
            string stringAdd = string.Empty;
            if (!allFilled) stringAdd = " 0";
            // Example: direc 0 while deactivating plays "RemoteBridge activate 1 0".
            string animName = "RemoteBridge activate " + (direc + 1) + stringAdd;
            anim.Play(animName);
            foreach (Field f in this.fields)
            {

                f.issssActive = allFilled;
                f.stopInMovementtt = !allFilled;

            }
            if(allFilled)
            {
                PlaySound.playSound(PlaySound.SoundName.remote_connect);


            }else
            PlaySound.playSound(PlaySound.SoundName.remote_disconnect);


            yield return new WaitForSeconds(2f);
            if(myID == this.sessionID)
                this.playIdle(allFilled);
        }
        yield return new WaitForSeconds(0f);
    }

    public void playIdle(bool filled)
    {
        this.StopAllCoroutines();
        Animator anim = this.GetComponentInChildren<Animator>();
        string active = "RemoteBridge idle active "+(direc+1);
        if (!filled) active = "RemoteBridge idle inactive " + (direc + 1);

        anim.Play(active);

    }

    public static void setSpriteEnabled(SpriteRenderer s, bool isEnabled)
    {
    }

    public List<Field> getFields()
    {
        return new List<Field>(this.gameObject.GetComponentsInChildren<Field>());
    }
      

}
