/*
 * Contract for components reacting to a right mouse button press.
 */
using UnityEngine;

public interface RightClickable 
{
    void OnRightMouseDown();
}
