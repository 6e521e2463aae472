using UnityEngine;

/// <summary>
/// Counts the boat sounds played and shows the count in its TextMesh.
/// </summary>
public class SoundDisplay : MonoBehaviour
{
    public int played;

    public void animPlayed()
    {
        played++;
        GetComponent<TextMesh>().text = played.ToString();
    }
}
