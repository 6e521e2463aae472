using UnityEngine;

/// <summary>
/// Sprites hidden while a title card is up and shown once it is continued.
/// </summary>
public class ShowAfterTitleCard : MonoBehaviour
{
    public void setVisible(bool visible)
    {
        foreach (SpriteRenderer s in GetComponentsInChildren<SpriteRenderer>())
        {
            Color c = s.color;
            c.a = visible ? 1f : 0f;
            s.color = c;
        }
    }
}
