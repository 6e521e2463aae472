/*
 * Tweens one value on one target and then removes itself. Each ini overload stores its target,
 * sets fadeType for that kind of target and starts fade_, returning the Coroutine so callers can
 * yield on it. fade_ stops other adapters of the same kind on this GameObject, then moves from the
 * value given by getValue to the goal through setValue. Both helpers use the first non-null target
 * field in a fixed order, so one adapter serves one target.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class spriteRenderAdapter : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	public Image image;
	public BlurOptimized blur;
	public RectTransform targetTransform;
	public Vector3	startPosi;
	public Vector3	endPosi;
	public AudioSource audioSource;
    public Text uiText;

    public TextMeshController textmeshController;

	/// <summary>
	/// -1 until an ini overload runs; then 0 through 6 in the order of the overloads below.
	/// </summary>
	private int fadeType=-1;

	public Coroutine ini(Image i, float to, float time){
		fadeType = 0;

		image = i;
		return StartCoroutine (fade_ (to, time));
	}
	
	public Coroutine ini(SpriteRenderer i, float to, float time){
		fadeType = 1;

		spriteRenderer = i;
		return StartCoroutine (fade_ (to, time));
	}
	
	public Coroutine ini(BlurOptimized i, float to, float time){
		fadeType = 2;
		blur = i;
		return StartCoroutine (fade_ (to, time));
	}
	
	/// <summary>
	/// The value tweened is progress from 0 to 1 between the current anchoredPosition and to, so
	/// the goal passed to fade_ is 1.
	/// </summary>
	public Coroutine ini(RectTransform i, Vector3 to, float time){
		fadeType = 3;
		targetTransform = i;
		startPosi = targetTransform.anchoredPosition;
		endPosi = to;
		return StartCoroutine(fade_ (1, time));
	}

	public Coroutine ini(AudioSource i, float to, float time){
		fadeType = 4; 
		audioSource = i;
		return StartCoroutine (fade_ (to, time));
	}

    public Coroutine ini(TextMeshController i, float to, float time)
    {
        fadeType = 5;
        textmeshController = i;
        return StartCoroutine(fade_(to, time));
    }

    public Coroutine ini(Text i, float to, float time)
    {
        fadeType = 6;
        uiText = i;
        return StartCoroutine(fade_(to, time));
    }

    /// <summary>
    /// The target keeps whatever value it had when stopped.
    /// </summary>
    public void StopFade()
    {
        StopAllCoroutines();
        Destroy(this);
    }


	public IEnumerator fade_(float to, float time){
		// Runs inside ini, before the first yield, so an older tween of the same kind stops before
		// the new one sets a value; two different targets of one kind on the same GameObject also
		// cancel each other.
		foreach(spriteRenderAdapter adap in gameObject.GetComponents<spriteRenderAdapter>()){
			if(adap.fadeType==fadeType && adap != this){
				adap.StopFade();
			}
		}


		float t=0;
	    float from_ = getValue();
		// t grows by 0.02 per step rather than by real time, and t/time goes through
		// Util.linearToSin before the lerp; a time of zero or less skips the loop.
		while (t < time) {
			setValue(Mathf.Lerp(from_, to, Util.linearToSin(t/time)));
			yield return new WaitForSeconds(0.02f);
			t+=0.02f;
		}
		// Sets the exact goal, since the last step in the loop stops short of it.
		setValue(to);
		
		// Only this component is removed; the GameObject stays.
		Destroy (this);
	}

	/// <summary>
	/// Colour targets change only alpha and keep red, green and blue; for RectTransform targets
	/// Vector3.Lerp clamps the value to 0..1.
	/// </summary>
	public void setValue(float i){
		if(image != null){
			Color color = image.color;
			color.a= i;
			image.color = color;
		}else if(spriteRenderer != null){
			Color color = spriteRenderer.color;
			color.a= i;
			spriteRenderer.color = color;
		}else if(blur != null){
			blur.fade =i;
		}else if(targetTransform != null){
			targetTransform.anchoredPosition = Vector3.Lerp(startPosi, endPosi, i);
		}else if(audioSource != null){
			audioSource.volume = i;
        }else if(textmeshController != null)
        {
            textmeshController.setAlpha(i);
        }
        else if (uiText != null)
        {
            Color color = uiText.color;
            color.a = i;
            uiText.color = color;
        }
	}

	/// <summary>
	/// Reads the same target that setValue writes; at a RectTransform tween's start the position
	/// equals startPosi, so progress is 0.
	/// </summary>
	public float getValue(){
		if(image != null){
			return image.color.a;
		}else if(spriteRenderer != null){
			return spriteRenderer.color.a;
		}else if(blur != null){
			return blur.fade;
		}else if(targetTransform != null){
			// Gives progress from the current position; a tween whose start is its end counts as
			// just begun.
			return startPosi == endPosi ? 0 : 1-Vector3.Distance(targetTransform.anchoredPosition, endPosi)/Vector3.Distance(startPosi, endPosi);
		}else if(audioSource != null){
			return audioSource.volume;
        }
        else if (textmeshController != null)
        {
            return textmeshController.getAlpha();
        }
        else if (uiText != null)
        {
            return uiText.color.a;
        }

        // With no target set, -1 is returned.
        print("no valueGetter!");
        return -1;
	}


}
