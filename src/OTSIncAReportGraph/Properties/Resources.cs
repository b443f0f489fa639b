/*
 * Each icon property returns a new blank 24×24 bitmap on every read, so each caller gets a
 * separate object.
 */
using System.Drawing;

namespace OTSIncAReportGraph.Properties
{
    /// <summary>
    /// 菜单图标(空白占位图)
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap 选择颗粒 { get { return new Bitmap(24, 24); } }
        internal static Bitmap 删除颗粒 { get { return new Bitmap(24, 24); } }
        internal static Bitmap 移动SEM到当前位置 { get { return new Bitmap(24, 24); } }
    }
}
