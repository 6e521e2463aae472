using UnityEngine;

/// <summary>
/// Places an object on the hex grid. A cell (a, b) lies at a·def_A + b·def_B; rows further up lie
/// further back in z.
/// </summary>
public class ConvertPosition : MonoBehaviour
{
    public static Vector2 def_A = new Vector2(112f, 14f);
    public static Vector2 def_B = new Vector2(32f, 54f);

    public int A_;
    public int B_;
    public Vector3 offset;

    public static Vector3 converGridToWorld(float a, float b)
    {
        Vector2 w = def_A * a + def_B * b;
        return new Vector3(w.x, w.y, w.y);
    }

    /// <summary>
    /// Inverse of converGridToWorld on x and y, unrounded.
    /// </summary>
    public static Vector2 get_A_B(Vector3 world)
    {
        float det = def_A.x * def_B.y - def_B.x * def_A.y;
        float a = (world.x * def_B.y - def_B.x * world.y) / det;
        float b = (def_A.x * world.y - world.x * def_A.y) / det;
        return new Vector2(a, b);
    }

    /// <summary>
    /// Takes the nearest cell of the current position and snaps onto it.
    /// </summary>
    public virtual void lateStart()
    {
        bool retina = Data.d != null && Data.d.isRetinaMode();
        Vector2 ab = get_A_B((transform.position - offset) * (retina ? 0.5f : 1f));
        A_ = Mathf.RoundToInt(ab.x);
        B_ = Mathf.RoundToInt(ab.y);
        alignPosition(retina);
    }

    /// <summary>
    /// Retina mode doubles the grid, as the camera shows twice the height there.
    /// </summary>
    public void alignPosition(bool retina)
    {
        Vector3 p = converGridToWorld(A_, B_);
        if (retina)
        {
            p = new Vector3(p.x * 2, p.y * 2, p.z);
        }
        transform.position = p + offset;
    }

    /// <summary>
    /// The cell as Vector2(b, a): its axes are swapped against converGridToWorld.
    /// </summary>
    public Vector2 getPosi()
    {
        return new Vector2(B_, A_);
    }

    public Field findField()
    {
        return Field.getField(getPosi());
    }
}
