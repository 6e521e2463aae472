/*
 * Contract for objects that expose a list of Field instances.
 */
using System.Collections.Generic;
using UnityEngine;

public interface Crossable
{
    List<Field> getFields();
}
