/*
 * Registers the field under this object as an exit. lateStart adds that field to cantStayField's
 * exitIfCantStay list and adds the field's canStay neighbours to its own list. If no field is
 * found, nothing changes.
 */
using UnityEngine;

public class CreateExitPoint : MonoBehaviour
{
    public Field cantStayField;
    public Field f;

    public void lateStart() {
        ConvertPosition cp = gameObject.GetComponent<ConvertPosition>();
        f = Field.getField(cp.getPosi());

        if (f != null) {
            // Throws if cantStayField is unassigned.
            cantStayField.exitIfCantStay.Add(f);
            foreach (var neb in f.next) {
                if (neb.canStay) {
                    f.exitIfCantStay.Add(neb);
                }
            }
        }
    }
}
