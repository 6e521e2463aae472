/*
 * Moves a cloud to the right each time OnPreRender runs, at its own random speed times
 * MasterCloud.globalSpeed, and destroys it once x passes 2000.
 */
using UnityEngine;

public class CloudAnimator : MonoBehaviour {

    public float speed;
    
    public void Start()
    {
        speed = Util.getRandom(5, 100) * 0.5f;
    }
    public void OnPreRender()
    {
        transform.position += new Vector3(1f, 0, 0)*Time.deltaTime * speed * MasterCloud.globalSpeed;
        if (transform.position.x > 2000f) Destroy(gameObject);
    }
}
