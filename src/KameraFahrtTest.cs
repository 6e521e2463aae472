using UnityEngine;

/// <summary>
/// Camera ride: each click of ContinueButton2 starts the next camera path.
/// </summary>
public class KameraFahrtTest : MonoBehaviour
{
    public bool buttonClicked;
    public int index;

    public void lateStart()
    {
        buttonClicked = false;
        index = 0;
    }

    /// <summary>
    /// Runs before each frame is drawn; the raised flag is cleared, so one click starts one path.
    /// </summary>
    public void preRenderMove()
    {
        if (!buttonClicked) return;
        buttonClicked = false;
        CameraPath.trigger(index);
        index++;
    }
}
