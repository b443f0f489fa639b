/*
 * One labelled cell of the sort chart and the particles shown in it. Both public layout methods
 * run the same row-wrapping pass. GetSortGridHeight only measures how tall the cell must be for
 * its current width, while SortDParticle also moves each particle into place, so measuring first
 * lets RectF's height be set before placing. Clone copies the particle list deeply.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 排序图的一个分类方格:标签和其中按顺序排列的颗粒
    /// </summary>
    public class SortParticleDistribution
    {
        private RectangleF m_rectf = new RectangleF();
        private string m_showstr = "";
        private float m_size_min = 0;
        private float m_size_max = 0;
        private List<DParticle> m_list_dparticle = new List<DParticle>();
        /// <summary>
        /// 颗粒之间和颗粒与边框之间的间距
        /// </summary>
        private const float m_margin = 10;
        /// <summary>
        /// 标签所占的高度
        /// </summary>
        private const float m_labelheight = 20;

        public RectangleF RectF { get => m_rectf;
            set { m_rectf = value; }
        }
        public string ShowStr { get => m_showstr;
            set { m_showstr = value; }
        }
        public float Size_Min { get => m_size_min;
            set { m_size_min = value; }
        }
        public float Size_Max { get => m_size_max;
            set { m_size_max = value; }
        }
        public List<DParticle> List_DParticle { get => m_list_dparticle;
            set { m_list_dparticle = value; }
        }

        /// <summary>
        /// 按RectF的宽度排列颗粒所需的方格高度
        /// </summary>
        public float GetSortGridHeight()
        {
            // Measures at zoom 1 without moving anything, so margins of 10 and a label height of
            // 20 are assumed.
            return LayOutDParticle(1, false);
        }
        /// <summary>
        /// 按列表顺序从左到右、逐行把颗粒排列在标签下方
        /// </summary>
        public void SortDParticle(float in_f_zoom)
        {
            LayOutDParticle(in_f_zoom, true);
        }
        /// <summary>
        /// 排列颗粒,返回所需高度;in_b_move为true时把颗粒移到排列的位置
        /// </summary>
        private float LayOutDParticle(float in_f_zoom, bool in_b_move)
        {
            // Only margins and label height scale with zoom; particle sizes come unchanged from
            // their segments.
            float margin = m_margin * in_f_zoom;
            float x = m_rectf.X + margin;
            float y = m_rectf.Y + (m_labelheight + m_margin) * in_f_zoom;
            float row_height = 0;
            foreach (DParticle dp in m_list_dparticle)
            {
                RectangleF rect = dp.GetRectFromDSegment();
                // A particle wraps only when it is not first in its row and it plus a trailing
                // margin would pass the right edge, so a particle wider than the cell still gets a
                // row of its own. Example: width 100, zoom 1, three 30-wide particles go to x 10
                // and 50, and the third would reach 130, so it moves to the next row.
                if (x > m_rectf.X + margin && x + rect.Width + margin > m_rectf.Right)
                {
                    x = m_rectf.X + margin;
                    y += row_height + margin;
                    row_height = 0;
                }
                if (in_b_move)
                {
                    foreach (DSegment ds in dp.DSegments)
                    {
                        // Each segment shifts by the offset from the particle's bounding-box
                        // corner to (x, y), which keeps the particle's shape.
                        ds.Rect = new RectangleF(ds.Rect.X + x - rect.X, ds.Rect.Y + y - rect.Y, ds.Rect.Width, ds.Rect.Height);
                    }
                    // Rect, outline path and small rectangle are rebuilt from the moved segments
                    // so they match the new position.
                    dp.Rect = dp.GetRectFromDSegment();
                    dp.GPath = dp.GetRegionFromDSegments();
                    dp.SmallRect = dp.GetSmallRectangleFromRect();
                }
                x += rect.Width + margin;
                row_height = System.Math.Max(row_height, rect.Height);
            }
            // The height counts the last row plus one bottom margin; continuing the example with
            // heights 20, 10 and 15 gives 60 + 15 + 10 = 85, and an empty list gives 40.
            return y + row_height + margin - m_rectf.Y;
        }

        public object Clone()
        {
            // MemberwiseClone copies the rectangle, label and size range; only the list is
            // replaced, so the copy does not share particles with the original.
            SortParticleDistribution spd = (SortParticleDistribution)MemberwiseClone();
            spd.m_list_dparticle = m_list_dparticle.Select(dp => (DParticle)dp.Clone()).ToList();
            return spd;
        }
    }
}
