/*
 * Reads the primary monitor's bounds, working area and DPI, and expresses DPI as a scale against
 * the 96 DPI baseline. Each DPI read creates and disposes a desktop Graphics object, so no value
 * is cached.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 主显示器的尺寸和缩放比例
    /// </summary>
    public static class MyPrimaryScreen
    {
        /// <summary>
        /// 主显示器的尺寸
        /// </summary>
        public static Size DESKTOP
        {
            get { return Screen.PrimaryScreen.Bounds.Size; }
        }
        public static Rectangle WorkingArea
        {
            get { return Screen.PrimaryScreen.WorkingArea; }
        }
        public static float DpiX
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
                {
                    return g.DpiX;
                }
            }
        }
        public static float DpiY
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
                {
                    return g.DpiY;
                }
            }
        }
        public static float ScaleX
        {
            // At 144 DPI ScaleX is 1.5, and at 96 DPI it is 1.
            get { return DpiX / 96f; }
        }
        public static float ScaleY
        {
            get { return DpiY / 96f; }
        }
    }
}
