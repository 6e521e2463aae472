/*
 * Destroys its own GameObject once more than five seconds have passed.
 */
using UnityEngine;

public class LifeTime : MonoBehaviour
{
	float t;
	float tMax = 5;

	void Update()
	{

		t+=Time.deltaTime;
		if (t > tMax) {
			print ("Destroy : " + gameObject.name);
			Destroy (gameObject);
		}
	}
}
