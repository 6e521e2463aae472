/*
 * Moves this object to camPoint's position over duration seconds. The move starts when Space is
 * pressed or when trigger is called with a matching index. After waiting start_t, it starts every
 * path in startNext, so moves can chain. With rememberStart the first start position is stored and
 * restored on each run, so the move replays from the same place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraPath : MonoBehaviour
{
    public float duration = 11f;
    public Transform camPoint;
    public List<CameraPath> startNext;
    public float start_t;
    public int index;
    public bool rememberStart;
    private Vector3 startPosi = Vector3.zero;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            goToNext();
        }
    }
    public void goToNext()
    {
        StartCoroutine(LerpToPosition(duration, camPoint.position));
    }

    public static void trigger(int index)
    {
        print(index + "a");
        foreach (CameraPath c in FindObjectsOfType<CameraPath>())
        {
            print(index + c.name);
            // Every CameraPath in the scene with this index starts its move, so several objects
            // can share an index.
            if (c.index == index) c.goToNext();
        }
    }

    IEnumerator LerpToPosition(float lerpSpeed, Vector3 newPosition)
    {
        
        if(rememberStart && startPosi == Vector3.zero)
        {
            startPosi = transform.position;
        }
        if(rememberStart) transform.position = startPosi;

        yield return new WaitForSeconds(start_t);
        foreach(CameraPath p in startNext)
        {
            p.goToNext();
        }

        float t = 0f;
        Vector3 startingPos = transform.position;
        while (t < 1f)
        {
            // t advances by deltaTime * timeScale / lerpSpeed, so with lerpSpeed 11 and timeScale
            // 1 the move takes about 11 seconds. Vector3.Lerp clamps t, so an overshoot on the
            // last frame still lands exactly on newPosition.
            t += Time.deltaTime * (Time.timeScale / lerpSpeed);
            transform.position = Vector3.Lerp(startingPos, newPosition, t);
            yield return 0;
        }
    }
}
