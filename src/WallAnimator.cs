/*
 * Animates a wall made of two sprite layers, each with its own Animator. setup caches the colour
 * and direction index from the Bridge, puts the bottom layer at local z backOffset and the top
 * layer at frontOffset, and hides doubleLayer; it must run before any play call. playBlock plays
 * the top and bottom block clips and marks the wall stopped in movement for animWaitTime. It then
 * returns both layers to idle.
 */
using UnityEngine;
using System.Collections;

public class WallAnimator : MonoBehaviour
{
    public static float backOffset = 50f;
    /// <summary>
    /// Never assigned here, so it keeps its default of 0 and the top layer sits at the wall's own
    /// z.
    /// </summary>
    public static float frontOffset;

    private Bridge wall;
    private string color;
    private int direc;
    public SpriteRenderer doubleLayer;
    public SpriteRenderer botLayer;
    public SpriteRenderer topLayer;
    private bool idle;

    public WallAnimator setup(Bridge wall)
    {
        this.wall = wall;
        this.color = wall.getColor();
        this.direc = wall.direcIndex;
        botLayer.transform.localPosition = new Vector3(0, 0, backOffset);
        topLayer.transform.localPosition = new Vector3(0, 0, frontOffset);
        doubleLayer.enabled = false;
        return this;
    }

    public void playIdle()
    {
        string colorUpper = Util.UppercaseFirst(color);
        // Colour "blue" with direc 2 gives "Blue Wall Idle T2" and "Blue Wall Idle B2".
        string animTop = colorUpper + " Wall Idle T" + direc;
        string animBot = colorUpper + " Wall Idle B" + direc;
        topLayer.GetComponent<Animator>().Play(animTop, 0, 0f);
        botLayer.GetComponent<Animator>().Play(animBot, 0, 0f);
    }

    public void playBlock()
    {
        StartCoroutine(playBlock_());
    }

    public IEnumerator playBlock_()
    {
        PlaySound.playSound(PlaySound.SoundName.wall);
        string colorUpper = Util.UppercaseFirst(color);
        // Block names have no spaces, for example "BlueWallBlock_2_T".
        string animTop = colorUpper + "WallBlock_" + direc + "_T";
        string animBot = colorUpper + "WallBlock_" + direc + "_B";
        print(animTop);
        print(animBot);
        topLayer.GetComponent<Animator>().Play(animTop, 0, 0f);
        botLayer.GetComponent<Animator>().Play(animBot, 0, 0f);
        yield return new WaitForSeconds(0.01f);
        wall.stopInMovement(true);
        yield return new WaitForSeconds(wall.animWaitTime);
        wall.stopInMovement(false);
        playIdle();
    }
}
