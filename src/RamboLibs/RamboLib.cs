/*
 * Small helpers for direction and input. FacingDirection turns a Direction into a horizontal or
 * vertical sign, and turns two signs back into a Direction value. RamboInput reduces
 * CnInputManager axes to -1, 0 or 1 through a dead zone.
 */
using UnityEngine;
using CnControls;

namespace RamboLibs {
    public class FacingDirection : MonoBehaviour {

        public static int ToHorizontal(RamboLibs.Direction dir)
        {
            // Only LEFT gives -1; every other direction, including UP and DOWN, counts as 1.
            int hDir = 1;
            switch (dir)
            {
                case RamboLibs.Direction.LEFT:
                    hDir = -1;
                    break;
                case RamboLibs.Direction.RIGHT:
                    hDir = 1;
                    break;
                default:
                    break;
            }

            return hDir;
        }

        public static int ToVertical(RamboLibs.Direction dir)
        {
            // Only DOWN gives -1; every other direction counts as 1.
            int vDir = 1;
            switch (dir)
            {
                case RamboLibs.Direction.UP:
                    vDir = 1;
                    break;
                case RamboLibs.Direction.DOWN:
                    vDir = -1;
                    break;
                default:
                    break;
            }

            return vDir;
        }
    
        public static int ToAngle(int hDir, int vDir)
        {
            RamboLibs.Direction dir = RamboLibs.Direction.RIGHT;

            if (hDir < 0) dir = RamboLibs.Direction.LEFT;

            // Vertical wins over horizontal: hDir -1 with vDir 1 gives UP, and hDir -1 with vDir 0
            // gives LEFT.
            if (vDir > 0) dir = RamboLibs.Direction.UP;
            if (vDir < 0) dir = RamboLibs.Direction.DOWN;

            return (int)dir;
        }
    }

    public class RamboInput
    {
        public static int Axis(float rawAxis)
        {
            // Dead zone: 0.2 gives 0, 0.6 gives 1, and -0.3 gives -1.
            if (Mathf.Abs(rawAxis) < 0.25f)
            {
                return 0;
            }
            else if (rawAxis > 0)
            {
                return 1;
            }
            else return -1;
        }

        public static int Horizontal
        {
            get
            {
                return (Axis(CnInputManager.GetAxis("Horizontal")));
            }
        }

        public static int Vertical
        {
            get
            {
                return (Axis(CnInputManager.GetAxis("Vertical")));
            }
        }
    }

}
