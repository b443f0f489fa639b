/*
 * Test data types: mypixel is a run of length pixels starting at (x, y) in one colour. myfeature
 * groups such runs with a type, a show flag and a bounding rectangle, keeping the caller's list
 * rather than copying it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 测试数据:一段像素
    /// </summary>
    public class mypixel
    {
        public int x;
        public int y;
        public int length;
        public Color color;

        public mypixel(int in_x, int in_y, int in_length, Color in_color)
        {
            x = in_x;
            y = in_y;
            length = in_length;
            color = in_color;
        }
    }

    /// <summary>
    /// 测试数据:一个颗粒
    /// </summary>
    public class myfeature
    {
        public int type;
        public bool show;
        public Rectangle rect;
        public List<mypixel> pixels;

        public myfeature(int in_type, bool in_show, Rectangle in_rect, List<mypixel> in_pixels)
        {
            type = in_type;
            show = in_show;
            rect = in_rect;
            pixels = in_pixels;
        }
    }
}
