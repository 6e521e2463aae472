/*
 * Drives remote bridges from a button: whenever the filled state changes, it animates the button
 * and tells its one or two bridges whether every RemoteButton sharing its index is now filled.
 * Buttons with the same index therefore act as one group that must all be occupied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RemoteButton : Button
{
    public RemoteBridge remoteBridge;

    public RemoteBridge remoteBridge2;

    public override void updateVisual(bool filled)
    {
        StartCoroutine(this.playBridgeAnim(filled));
        StartCoroutine(this.playButtoneAnim(filled));


    }

    public IEnumerator playBridgeAnim(bool activate)
    {
        List<RemoteBridge> bridges = new List<RemoteBridge>();
        bridges.Add(this.remoteBridge);
        if(this.remoteBridge2 != null)
        bridges.Add(this.remoteBridge2);

        // The value is computed once and sent to every bridge, so both bridges always switch
        // together.
        bool allFilled_ = this.allfilled();
        foreach(RemoteBridge rem in bridges)
            StartCoroutine(rem.playActivate(allFilled_));

        yield return new WaitForSeconds(0f);

    }


    public IEnumerator playButtoneAnim(bool activate)
    {
        string stringAdd = string.Empty;
        // Example: an emptied button plays "RemoteButton activate 0", then after 0.583 seconds
        // "RemoteButton idle inactive".
        if (!this.filled) stringAdd = " 0";

        if(this.filled)
        {
            
            if (Util.getRandom(0, 2) == 0)
            {
                 PlaySound.playSound(PlaySound.SoundName.remote_button_enter_1);
            }
            else
            {
                PlaySound.playSound(PlaySound.SoundName.remote_button_enter_2);
            }
        }
        else
        {
            if (Util.getRandom(0, 2) == 0)
            {
                PlaySound.playSound(PlaySound.SoundName.remote_button_leave_1);

            }
            else
            {
                PlaySound.playSound(PlaySound.SoundName.remote_button_leave_2);

            }
        }
        this.GetComponent<Animator>().Play("RemoteButton activate" + stringAdd);

        yield return new WaitForSeconds(0.583f);

        this.playIdle(this.filled);
    }

    public void playIdle(bool filled)
    {
        string active = "RemoteButton idle active";
        if (!filled) active = "RemoteButton idle inactive";

        this.GetComponent<Animator>().Play(active);

    }

    public bool allfilled()
    {
        bool res = true;
        foreach(RemoteButton r in FindObjectsOfType<RemoteButton>())
        {
            // Any empty button in the same group, including this one, makes the result false;
            // buttons with other indexes are ignored.
            if (!r.filled && r.index == this.index) res = false;
        }
        print(res);
        return res;
    }
}
