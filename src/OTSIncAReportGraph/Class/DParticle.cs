/*
 * Models one drawable particle as a list of horizontal DSegment strips, together with its bounding
 * rectangle and a small square used in its place when zoomed out. The calculation methods derive
 * geometry from the strips: the bounding box, a closed outline path, the centred small square and
 * the summed strip widths. The class never assigns Rect or SmallRect from the strips by itself.
 * Results of GetRectFromDSegment and GetSmallRectangleFromRect only take effect once stored
 * through the setters, and the small square is taken from whatever Rect holds at that moment.
 * OnPaint picks, by Operator and Zoom_DisPlay, between drawing nothing, only the small square, or
 * every strip plus selection and hover frames.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 一个绘制的颗粒,由多条DSegment组成
    /// </summary>
    public class DParticle : BaseObject
    {
        #region 字段
        private string m_id;
        private int m_clrtagid;
        private int m_clrfieldid;
        private int m_stdtypeid;
        private Color m_color = new Color();
        private string m_particlefl = "";
        /// <summary>
        /// OnPaint skips a particle whose value is "不显示" or "删除" and adds a red frame for "选择"; any
        /// other string, this default included, is drawn normally.
        /// </summary>
        private string m_operator = "显示";
        private string m_operator_showxray = "";
        private bool m_ismousemove = false;
        /// <summary>
        /// True by default, so a new particle draws its full strips until this is cleared.
        /// </summary>
        private bool m_zoom_display = true;
        private float m_zoom_displaymultiplier = 1;
        private float m_fsize = 0;
        private List<DSegment> m_dsegments = new List<DSegment>();
        private RectangleF m_rect = new RectangleF();
        private RectangleF m_smallrect = new RectangleF();
        /// <summary>
        /// 缩小显示时代替颗粒的小方块边长
        /// </summary>
        private const float m_smallrect_size = 4;
        #endregion

        #region 属性
        public string ID { get => m_id; }
        public int CLRTagID { get => m_clrtagid;
            set { m_clrtagid = value; }
        }
        public int CLRFieldID { get => m_clrfieldid;
            set { m_clrfieldid = value; }
        }
        public int STDTypeID { get => m_stdtypeid;
            set { m_stdtypeid = value; }
        }
        public Color Color { get => m_color;
            set { m_color = value; }
        }
        /// <summary>
        /// 颗粒所属分类(查询表格的列名)
        /// </summary>
        public string ParticleFL { get => m_particlefl;
            set { m_particlefl = value; }
        }
        /// <summary>
        /// "显示","不显示","选择","删除"
        /// </summary>
        public string Operator { get => m_operator;
            set { m_operator = value; }
        }
        public string Operator_ShowXRay { get => m_operator_showxray;
            set { m_operator_showxray = value; }
        }
        public bool IsMouseMove { get => m_ismousemove;
            set { m_ismousemove = value; }
        }
        /// <summary>
        /// 当前缩放下是否完整显示,否则只显示SmallRect
        /// </summary>
        public bool Zoom_DisPlay { get => m_zoom_display;
            set { m_zoom_display = value; }
        }
        public float Zoom_DisPlayMultiplier { get => m_zoom_displaymultiplier;
            set { m_zoom_displaymultiplier = value; }
        }
        public float FSize { get => m_fsize;
            set { m_fsize = value; }
        }
        public List<DSegment> DSegments { get => m_dsegments;
            set { m_dsegments = value; }
        }
        public RectangleF Rect { get => m_rect;
            set { m_rect = value; }
        }
        public RectangleF SmallRect { get => m_smallrect;
            set { m_smallrect = value; }
        }
        #endregion

        public DParticle()
        {
            // Each instance gets a fresh GUID string; ID has no setter, so only this constructor
            // (or Clone, which copies it) sets it.
            m_id = Guid.NewGuid().ToString();
        }

        #region 计算
        /// <summary>
        /// 所有线段的外接矩形
        /// </summary>
        public RectangleF GetRectFromDSegment()
        {
            // An empty list returns an empty rectangle at the origin; without this check Min and
            // Max would throw on an empty sequence.
            if (m_dsegments.Count == 0)
                return new RectangleF();
            // Example: strips (x10,y5,w4,h1) and (x8,y6,w7,h1) give left 8, top 5, right 15,
            // bottom 7, so the result is RectangleF(8,5,7,2).
            float left = m_dsegments.Min(s => s.Rect.Left);
            float top = m_dsegments.Min(s => s.Rect.Top);
            float right = m_dsegments.Max(s => s.Rect.Right);
            float bottom = m_dsegments.Max(s => s.Rect.Bottom);
            return RectangleF.FromLTRB(left, top, right, bottom);
        }
        /// <summary>
        /// 颗粒的封闭轮廓:自上而下各行的左端,再自下而上各行的右端;没有线段时为Rect的四角
        /// </summary>
        public GraphicsPath GetRegionFromDSegments()
        {
            List<PointF> list_point = new List<PointF>();
            List<PointF> list_rightpoint = new List<PointF>();
            // Strips with the same Rect.Y form one row, and rows are taken top to bottom. Only
            // each row's outermost left and right ends are used, so gaps inside a row are bridged.
            // Left points are appended going down, while right points are inserted at the front,
            // so they come out going up. Example: row y5 spans 10..14 (bottom 6) and row y6 spans
            // 8..15 (bottom 7). The polygon is then
            // (10,5),(10,6),(8,6),(8,7),(15,7),(15,6),(14,6),(14,5).
            foreach (IGrouping<float, DSegment> row in m_dsegments.GroupBy(s => s.Rect.Y).OrderBy(r => r.Key))
            {
                float left = row.Min(s => s.Rect.Left);
                float right = row.Max(s => s.Rect.Right);
                float bottom = row.Max(s => s.Rect.Bottom);
                list_point.Add(new PointF(left, row.Key));
                list_point.Add(new PointF(left, bottom));
                // Inserting the top point first and the bottom point second at index 0 puts the
                // bottom point ahead of the top one, matching the upward order of the right side.
                list_rightpoint.Insert(0, new PointF(right, row.Key));
                list_rightpoint.Insert(0, new PointF(right, bottom));
            }
            list_point.AddRange(list_rightpoint);
            // With no strips, the path falls back to the four corners of Rect, so AddPolygon
            // always gets points.
            if (list_point.Count == 0)
            {
                list_point.Add(new PointF(m_rect.Left, m_rect.Top));
                list_point.Add(new PointF(m_rect.Right, m_rect.Top));
                list_point.Add(new PointF(m_rect.Right, m_rect.Bottom));
                list_point.Add(new PointF(m_rect.Left, m_rect.Bottom));
            }
            GraphicsPath gpath = new GraphicsPath();
            gpath.AddPolygon(list_point.ToArray());
            return gpath;
        }
        /// <summary>
        /// 以Rect中心为中心的小方块
        /// </summary>
        public RectangleF GetSmallRectangleFromRect()
        {
            // Centres a fixed 4-unit square on Rect whatever its size; e.g. Rect (8,5,7,2) has
            // centre (11.5,6), giving the square (9.5,4,4,4).
            return new RectangleF(m_rect.X + m_rect.Width / 2 - m_smallrect_size / 2, m_rect.Y + m_rect.Height / 2 - m_smallrect_size / 2, m_smallrect_size, m_smallrect_size);
        }
        /// <summary>
        /// 所有线段宽度之和(颗粒的面积)
        /// </summary>
        public float GetSizeFormSegmentsAllWidth()
        {
            // Only widths are added, not heights, so this equals an area only when every strip is
            // one unit high; an empty list gives 0.
            return m_dsegments.Sum(s => s.Rect.Width);
        }
        #endregion

        public object Clone()
        {
            // MemberwiseClone copies the ID too, so the copy shares the original's ID. The strips
            // are cloned one by one, so recolouring the copy's strips leaves the original
            // untouched.
            DParticle dp = (DParticle)MemberwiseClone();
            dp.m_dsegments = m_dsegments.Select(s => s.Clone()).ToList();
            // GraphicsPath is a reference type, so it is cloned to give the copy its own path
            // object.
            dp.GPath = (GraphicsPath)GPath.Clone();
            return dp;
        }

        public override void OnPaint(PaintEventArgs e)
        {
            // Hidden and deleted particles return before anything is drawn, the hover frame
            // included.
            if (m_operator == "不显示" || m_operator == "删除")
                return;
            Graphics g = e.Graphics;
            // When zoomed out, only the small square is filled in the particle colour, and neither
            // the selection nor the hover frame is drawn.
            if (!m_zoom_display)
            {
                using (SolidBrush brush = new SolidBrush(m_color))
                    g.FillRectangle(brush, m_smallrect);
                return;
            }
            // Each strip paints in its own ShowMode and colours; the particle's own Color is used
            // only for the small square.
            foreach (DSegment ds in m_dsegments)
            {
                ds.OnPaint(g);
            }
            // The frames are drawn after the strips so they sit on top: the red selection frame 2
            // units outside Rect with a 2-wide pen, the hover frame 1 unit outside it.
            if (m_operator == "选择")
            {
                using (Pen pen = new Pen(Color.Red, 2))
                    g.DrawRectangle(pen, m_rect.X - 2, m_rect.Y - 2, m_rect.Width + 4, m_rect.Height + 4);
            }
            if (m_ismousemove)
            {
                g.DrawRectangle(Pens.DodgerBlue, m_rect.X - 1, m_rect.Y - 1, m_rect.Width + 2, m_rect.Height + 2);
            }
        }
    }
}
