/*
 * Replays a demo in a loop. The first pass records every navigator's current field, and each later
 * pass puts every navigator back on that field. After a 1.4-second pause, move sends navigators
 * toward the far end of a path, and then the loop pauses again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PassIni : MonoBehaviour
{
    private Dictionary<Navigator_New, Field> startFields;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(moveLoop());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator moveLoop()
    {
        while (true)
        {
            if (startFields == null)
            {
                startFields = new Dictionary<Navigator_New, Field>();
                foreach (Navigator_New n in FindObjectsOfType<Navigator_New>())
                {
                    startFields.Add(n, n.currentField);
                }
            }
            else
            {
                foreach (Navigator_New n in FindObjectsOfType<Navigator_New>())
                {
                    n.setField(startFields[n]);
                }
            }
            yield return new WaitForSeconds(1.4f);

            move();

            yield return new WaitForSeconds(1.4f);
        }
    }

    private void move()
    {
        foreach (Navigator_New n in FindObjectsOfType<Navigator_New>())
        {
            Field current = n.currentField;
            // Navigators on fields with more than two entries in next are left in place. Each
            // moved navigator becomes Data.d.currentlySelected just before its moveInput.
            if (current.next.Count > 2) continue;
            Data.d.currentlySelected = n;

            n.moveInput(findFurthest(n.currentField));
        }
    }

    /// <summary>
    /// Walks from start, stepping each time to the last entry in next that is not already on the
    /// path, and returns the field where no unvisited entry remains. For a chain A-B-C linked both
    /// ways, starting at A returns C.
    /// </summary>
    public Field findFurthest(Field start)
    {
        List<Field> path = new List<Field>();
        Field current = start;
        do
        {
            Field last = current;
            path.Add(current);
            foreach (Field n in current.next)
            {
                if (!path.Contains(n))
                {
                    current = n;
                }
            }
            if (last == current) return current;
        }
        while (true);
    }
}
