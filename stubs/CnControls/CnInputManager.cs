// Stand-in for CN Controls, a third-party touch-joystick asset: the on-screen sticks feed the same axes as
// the keyboard here, so an axis is read from Input.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
    }
}
