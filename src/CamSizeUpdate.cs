/*
 * Sizes the attached orthographic camera from the screen height, in the editor and in play. The
 * size is set again only when that height changes. The height is doubled when retina is forced.
 */
using UnityEngine;

[ExecuteInEditMode]

public class CamSizeUpdate : MonoBehaviour {
    /// <summary>
    /// Starts at -1 so the first Update always differs from the screen height and sets the size.
    /// </summary>
    private float h = -1;

	// Use this for initialization
	void Start ()
    {
	
	}
	public void Update ()  {
        float currHeight = Screen.height;
        Data d = FindObjectOfType<Data>();
        if (d) {
            if (Application.isPlaying && d.forceRetina) {
                currHeight *= 2;
            }

            if (Application.isPlaying && d.isRetinaMode()) {
                Camera c = gameObject.GetComponent<Camera>();
                c.farClipPlane = 2000;
                c.transform.position = new Vector3(0, 0, -1000); //to be certain that the outer frame is not clipped off
            }
          }


        if (h != currHeight) {
            h = currHeight;
            setScale(1);
        }
    }

    public void setScale(float multi) {
        // Half the pixel height becomes the orthographic size, so a 1080-pixel screen gives 540,
        // or 1080 when forced retina doubles it to 2160.
        float orthoSize = h / 2 / 1;
        Camera mainCam = gameObject.GetComponent<Camera>();
        mainCam.orthographicSize = orthoSize*multi;
    }
}
