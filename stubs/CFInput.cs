// Stand-in for the touch-input library's CFInput (not the library itself): passes to the engine's Input.
using UnityEngine;

public static class CFInput
{
    public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
    public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
}
