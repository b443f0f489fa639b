/*
 * Paints one horizontal strip of a particle, either as a solid block in its class colour or cell
 * by cell from a list of per-pixel colours, depending on ShowMode. DParticle calls OnPaint and
 * Clone for each of its strips. Clone copies the colour list, so a copy can be recoloured without
 * affecting the original.
 */
using System.Collections.Generic;
using System.Drawing;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 颗粒的一条水平线段
    /// </summary>
    public class DSegment
    {
        private RectangleF m_rect = new RectangleF();
        private Color m_color = new Color();
        private List<Color> m_list_colors = new List<Color>();
        private float m_penwidthandheight = 1;
        private PointF m_draggingpoint = new PointF();
        /// <summary>
        /// The default "绘点" selects the per-pixel drawing.
        /// </summary>
        private string m_showmode = "绘点";

        public RectangleF Rect { get => m_rect;
            set { m_rect = value; }
        }
        /// <summary>
        /// 颗粒分类的颜色
        /// </summary>
        public Color Color { get => m_color;
            set { m_color = value; }
        }
        /// <summary>
        /// 每个像素的BSE灰度
        /// </summary>
        public List<Color> List_Colors { get => m_list_colors;
            set { m_list_colors = value; }
        }
        /// <summary>
        /// 一个像素的显示尺寸,随缩放变化
        /// </summary>
        public float PenWidthAndHeight { get => m_penwidthandheight;
            set { m_penwidthandheight = value; }
        }
        public PointF DraggingPoint { get => m_draggingpoint;
            set { m_draggingpoint = value; }
        }
        /// <summary>
        /// "绘点":按BSE灰度逐点绘制;"绘线":按分类颜色绘制整条线
        /// </summary>
        public string ShowMode { get => m_showmode;
            set { m_showmode = value; }
        }

        public void OnPaint(Graphics g)
        {
            // Any ShowMode other than exactly "绘线" falls through to the per-pixel branch.
            if (m_showmode == "绘线")
            {
                using (SolidBrush brush = new SolidBrush(m_color))
                    g.FillRectangle(brush, m_rect);
                return;
            }
            // The number of cells comes from List_Colors, not from Rect.Width, so an empty list
            // draws nothing. Example: X=10, PenWidthAndHeight=2 and three colours give cells at x
            // 10, 12 and 14, each 2 wide and Rect.Height tall.
            for (int i = 0; i < m_list_colors.Count; i++)
            {
                using (SolidBrush brush = new SolidBrush(m_list_colors[i]))
                    g.FillRectangle(brush, m_rect.X + i * m_penwidthandheight, m_rect.Y, m_penwidthandheight, m_rect.Height);
            }
        }

        public DSegment Clone()
        {
            DSegment ds = (DSegment)MemberwiseClone();
            // A new list is made so the copy's colours can change independently; Color is a
            // struct, so the entries themselves are copied by value.
            ds.m_list_colors = new List<Color>(m_list_colors);
            return ds;
        }
    }
}
