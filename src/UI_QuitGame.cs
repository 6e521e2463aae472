/*
 * Quits the application when this UI action is triggered.
 */
using UnityEngine;

public class UI_QuitGame : MonoBehaviour, UI_Action
{
    public void trigger()
    {
        Application.Quit();
    }
}
