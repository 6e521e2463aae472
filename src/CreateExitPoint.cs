using UnityEngine;

public class CreateExitPoint : MonoBehaviour
{
    public Field cantStayField;
    public Field f;

    public void lateStart() {
        ConvertPosition cp = gameObject.GetComponent<ConvertPosition>();
        f = Field.getField(cp.getPosi());

        // Throws if cantStayField is unassigned; f may still be null here.
        cantStayField.exitIfCantStay.Add(f);

        if (f != null) {
            foreach (var neb in f.next) {
                if (neb.canStay) {
                    f.exitIfCantStay.Add(neb);
                }
            }
        }
    }
}
