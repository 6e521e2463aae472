/*
 * Spawns copies of defaultCloud at this object's position in an endless loop. Between spawns it
 * waits a random interval divided by globalSpeed, and it gives each copy a random scale and
 * vertical offset. The static globalSpeed also scales every cloud's movement.
 */
using UnityEngine;
using System.Collections;

public class MasterCloud : MonoBehaviour
{

    public CloudAnimator defaultCloud;
    public static float globalSpeed = 5f;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(cloudGen());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator cloudGen()
    {
        while (true)
        {
            // With globalSpeed 5 and a draw of 50, the wait is 50 * 0.1 / 5 = 1 second.
            yield return new WaitForSeconds(Util.getRandom(50, 100)*0.1f/globalSpeed);
            CloudAnimator cloud = Instantiate(defaultCloud, transform.position, transform.rotation);
            cloud.transform.localScale *=  Util.getRandom(70, 120) * 0.01f;
            cloud.transform.position += new Vector3(0,Util.getRandom(700, -700),0);
        }
    }
}
