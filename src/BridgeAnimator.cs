/*
 * Drives a bridge's Animator. setup caches the bridge's colour, direction index and child
 * Animator, and it must run before playIdle or playBlock. playBlock starts the block clip at
 * bridge.skipTime and marks the bridge as stopped in movement for animWaitTime. It also schedules
 * the bridge's idleAnimation after the rest of the clip.
 */
using UnityEngine;
using System.Collections;

public class BridgeAnimator : MonoBehaviour
{
    private Bridge bridge;
    private string color;
    private int direc;
    private Animator animator;

    public BridgeAnimator setup(Bridge bridge)
    {
        this.bridge = bridge;
        this.color = bridge.getColor();
        this.direc = bridge.direcIndex;
        this.animator = bridge.GetComponentInChildren<Animator>();
        return this;
    }

    public void playIdle()
    {
        string anim = color + "_idle_" + direc;
        animator.Play(anim, 0, 0f);
    }

    public void playBlock()
    {
        // Block clip names use direc + 1, while idle names use direc as it is.
        animator.Play((color + " bridge block " + (direc + 1)), 0, bridge.skipTime);
        PlaySound.playSound(PlaySound.SoundName.bridge_block);
        StartCoroutine(stopInMove(bridge.animWaitTime));
        bridge.Invoke("idleAnimation", bridge.animWaitTime - bridge.skipTime);
    }

    public IEnumerator stopInMove(float t)
    {
        bridge.stopInMovement(true);
        yield return new WaitForSeconds(t);
        bridge.stopInMovement(false);
    }
}
