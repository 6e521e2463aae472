/*
 * Runs the intro. The galnonix and jumpsuit sprites and the black cover fade, then the title,
 * start button and main menu fade in, and the start button's collider is enabled only at the end.
 * Skipping with any key works only after Steam stats show the intro was seen before, or after the
 * stats request fails. A skip stops the sequence and fades every element to its final value. Both
 * paths end by moving every SpriteRenderer's object to layer 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LogoShow : MonoBehaviour, StatRequester
{


    public SpriteRenderer black;
    public SpriteRenderer galnonix;
    public SpriteRenderer jumpsuit;
    public SpriteRenderer title;
    public SpriteRenderer startButton;
    public UnityStandardAssets.ImageEffects.BlurOptimized blur;
    public Image mainMenu;

    /// <summary>
    /// Stays false until a stats callback arrives, so key presses before then are ignored.
    /// </summary>
    public bool canSkip;
    public bool finished;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(go());

        SteamStatsAndAchievements.requestStats(this);
    }

    public void Update()
    {
        if (canSkip && !finished && Input.anyKeyDown)
        {
            print("a");
            // Stopping go() means SetIntroSeen is not called on the skip path.
            StopAllCoroutines();
            float t = 0.3f;
            Util.fade_(galnonix, 0, t);
            Util.fade_(jumpsuit, 0, t);
            Util.fade_(black, 0, t);
            Util.fade_(title, 1, t);
            Util.fade_(startButton, 1, t);
            startButton.GetComponent<BoxCollider2D>().enabled = true;
            Util.fade_(mainMenu, 1, 1);
            blur.enabled = false;

            foreach (SpriteRenderer s in FindObjectsOfType<SpriteRenderer>())
            {
                s.gameObject.layer = 0;
            }
            finished = true;
        }
    }

    public IEnumerator go()
    {
        startButton.GetComponent<BoxCollider2D>().enabled = false;
        black.color = Color.white;

        Util.fade_(galnonix,1,1);
        yield return new WaitForSeconds(0.5f);

        Util.fade_(black, 0,6);
        yield return new WaitForSeconds(3.5f);
        Util.fade_(blur, 1, 4);
        Util.fade_(jumpsuit, 1, 1);
        yield return new WaitForSeconds(5f);
        Util.fade_(galnonix, 0, 1);
        Util.fade_(jumpsuit, 0, 1);
        yield return new WaitForSeconds(2f);
        Util.fade_(title, 1, 1);
        yield return new WaitForSeconds(1f);
        // finished is set before the last fades, so from here a key press no longer skips.
        finished = true;
        Util.fade_(startButton, 1, 1);
        Util.fade_(mainMenu, 1, 1);
        yield return new WaitForSeconds(1f);
        startButton.GetComponent<BoxCollider2D>().enabled = true;

        // Recorded only when the whole sequence plays through.
        SteamStatsAndAchievements.SetIntroSeen();


        Debug.Log("changing layers!!");
        foreach (SpriteRenderer s in FindObjectsOfType<SpriteRenderer>())
        {
            s.gameObject.layer = 0;
        }
    }

    public void receiveSteamStats(SteamStatsAndAchievements stats)
    {
        this.canSkip = stats.GetIntroSeen() > 0;
    }

    public void requestFailed()
    {
        this.canSkip = true; 
    }
}
