// Stands in for the CnControls and Standard Assets cross-platform input managers: both hand the
// axis on to Input.GetAxis, which the host sets with Engine.SetAxis.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}
