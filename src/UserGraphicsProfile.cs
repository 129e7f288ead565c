/*
 * Plain data holders describing a graphics adapter and its display modes. Every string field
 * starts with fixed default text, and the mode list starts empty.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    public class UserGraphicsProfile
    {
        public string Description = "<Description>";
        public string DeviceName  = "<Device Name>";
        public string DeviceID    = "<Device ID>";
        public string isWideScreen = "<isWideScreen>";
        public string MonitorHandle = "<MonitorHandle>";
        public string Revision = "<Revision>";
        public string SubSystemId = "<SubSystemId>";
        public string VendorId = "<VendorId>";
        public List<UserDisplayModes> List_UserDisplayModes = new List<UserDisplayModes>();
    }
    public class UserDisplayModes
    {
        public int Width = 640;
        public int Height = 480;
        /// <summary>
        /// 1.3 approximates the ratio of the default 640 by 480 mode, which is 1.333.
        /// </summary>
        public float AspectRatio = 1.3f;
        public SurfaceFormat Format = SurfaceFormat.Color;
    }
}
