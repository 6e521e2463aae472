/*
 * Restarts the current level, through the title card when one exists and otherwise by reloading
 * the scene.
 */
using UnityEngine;

public class UI_Restart : MonoBehaviour, UI_Action
{
    public void trigger()
    {
        TitleCard c = FindObjectOfType<TitleCard>();
        if (c)
        {
            c.loadLevel(Util.loadedLevel());
        }
        else
        {
            Data.restartScene();
        }
    }
}
