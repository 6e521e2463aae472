/*
 * Start button. Hovering speeds its Animator up and plays a sound. A click fades out all UI
 * Images, speeds the button's Animator up, optionally fades blackSprite in, and then asks
 * SceneLoader to load. Once clicked is set, hover and clicks have no effect.
 */
using UnityEngine;
using System.Collections;

public class StartGameButton : MonoBehaviour
{
    public SpriteRenderer blackSprite;
    public bool clicked = false;
    /// <summary>
    /// 0 also clears TitleCard.visitedLevels, and negative values, including the default -5, call
    /// loadNext with no index.
    /// </summary>
    public int loadedLevel = -5;


    public void OnMouseEnter()
    {
        if (!clicked)
        {
            GetComponent<Animator>().speed = 2;
            PlaySound.playSound(PlaySound.SoundName.ui_continue_hover);
        }
    }
    public void OnMouseExit()
    {
        if (!clicked)
        {
            GetComponent<Animator>().speed = 1;
        }
    }

    void OnMouseDown()
    {
        if (!clicked)
        {
            PlaySound.playSound(PlaySound.SoundName.ui_continue_click);
            // StartCoroutine runs trigger up to its first yield at once, so clicked is already
            // true before another click can arrive.
            StartCoroutine(trigger());
        }
    }


    public IEnumerator trigger()
    {

        foreach (UnityEngine.UI.Image i in FindObjectsOfType<UnityEngine.UI.Image>())
        {
            Util.fade_(i, 0, 0.1f);
        }

        clicked = true;
        GetComponent<Animator>().speed = 5;

        if (loadedLevel == 0)
        {
            TitleCard.visitedLevels.Clear();
        }

        if (blackSprite != null)
        {
            Vector3 v = transform.position;
            // Places the button 10 units past the black sprite in z. Loading waits for the fade
            // plus 0.3 seconds.
            v.z = blackSprite.transform.position.z + 10;
            transform.position = v;
            float fadeTime = 0.4f;
            Util.fade_(blackSprite, 1, fadeTime);
            yield return new WaitForSeconds(fadeTime + 0.3f);
        }

        if (loadedLevel >= 0)
        {
            FindObjectOfType<SceneLoader>().loadNext(loadedLevel);
        }
        else
        {
            FindObjectOfType<SceneLoader>().loadNext();
        }

        yield return new WaitForSeconds(0.1f);
    }
}
