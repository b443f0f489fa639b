/*
 * Plots up to two X-ray spectra as polylines over the control's width: the search spectrum in blue
 * and the analysis spectrum in red, each switched by its Show flag. A caption of GoodName and
 * STDName sits above them. SetXRayShowLineValue and every property setter invalidate the control,
 * so the next paint uses the new values.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OTSIncAReportGraph.Controls
{
    /// <summary>
    /// X-ray谱图表:搜索谱和分析谱(每通道计数),颗粒名称和标准库名称
    /// </summary>
    public class Control_XRayTable : UserControl
    {
        private string m_goodname = "";
        private string m_stdname = "";
        private bool m_showanalysisxray = true;
        private bool m_showsearchxray = true;
        private uint[] m_searchxray = new uint[0];
        private uint[] m_analysisxray = new uint[0];

        public string GoodName { get => m_goodname;
            set { m_goodname = value; Invalidate(); }
        }
        public string STDName { get => m_stdname;
            set { m_stdname = value; Invalidate(); }
        }
        public bool ShowAnalysisXray { get => m_showanalysisxray;
            set { m_showanalysisxray = value; Invalidate(); }
        }
        public bool ShowSearchXray { get => m_showsearchxray;
            set { m_showsearchxray = value; Invalidate(); }
        }

        public Control_XRayTable()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
        /// <summary>
        /// 设置要显示的搜索谱和分析谱
        /// </summary>
        public void SetXRayShowLineValue(uint[] in_searchxray, uint[] in_analysisxray)
        {
            // The arrays are kept by reference, so later changes made by the caller to them appear
            // on the next repaint.
            m_searchxray = in_searchxray;
            m_analysisxray = in_analysisxray;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (m_showsearchxray)
                DrawXray(g, m_searchxray, Color.Blue);
            if (m_showanalysisxray)
                DrawXray(g, m_analysisxray, Color.Red);
            // The caption at y=5 sits inside the 25-pixel band kept clear above the curves.
            g.DrawString(m_goodname + "  " + m_stdname, Font, Brushes.Black, 5, 5);
        }
        private void DrawXray(Graphics g, uint[] in_xray, Color in_color)
        {
            // Null or single-channel data is skipped: DrawLines needs at least two points, and the
            // x step below divides by Length-1.
            if (in_xray == null || in_xray.Length < 2)
                return;
            // Each curve is scaled to its own maximum, so the heights of the blue and red curves
            // cannot be compared in absolute counts.
            uint max = in_xray.Max();
            float top = 25;
            float height = Height - top - 5;
            PointF[] points = new PointF[in_xray.Length];
            for (int i = 0; i < in_xray.Length; i++)
            {
                // An all-zero spectrum draws a flat line at the bottom. Example: Height 130 gives
                // a plot area from y=25 to y=125; a count of 50 with a maximum of 200 gives h=25,
                // so the point is at y=100.
                float h = max == 0 ? 0 : in_xray[i] * height / max;
                // The first channel lands at x=0 and the last at Width; e.g. 5 channels across
                // Width 200 are 50 pixels apart.
                points[i] = new PointF(i * (float)Width / (in_xray.Length - 1), top + height - h);
            }
            using (Pen pen = new Pen(in_color))
                g.DrawLines(pen, points);
        }
    }
}
