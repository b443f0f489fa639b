/*
 * Draws a scale bar: a horizontal line Value pixels long with an upward tick at each end, and the
 * ShowString caption at the top. Each property setter invalidates the control, so any change
 * repaints it. SetValue also resizes the control to leave a 10-pixel margin on both sides of the
 * bar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OTSIncAReportGraph.Controls
{
    /// <summary>
    /// 标尺:Value个像素长的比例尺,标注ShowString
    /// </summary>
    public class Control_Ruler : UserControl
    {
        private int m_rulerwidth = 100;
        private string m_showstring = "";
        private double m_value = 0;

        public int RulerWidth { get => m_rulerwidth;
            set { m_rulerwidth = value; Invalidate(); }
        }
        public string ShowString { get => m_showstring;
            set { m_showstring = value; Invalidate(); }
        }
        public double Value { get => m_value;
            set { m_value = value; Invalidate(); }
        }

        public Control_Ruler()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
        /// <summary>
        /// 设置标尺的像素长度
        /// </summary>
        public void SetValue(double in_value)
        {
            Value = in_value;
            // The extra 20 pixels match the bar starting at x=10 in OnPaint. Example: 150 gives
            // width 170 and a bar from 10 to 160. The cast drops any fraction.
            Width = (int)in_value + 20;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float left = 10;
            float right = left + (float)m_value;
            // The bar lies 10 pixels above the bottom edge and the ticks rise 6 pixels from it,
            // while the caption starts at y=2; a very short control therefore overlaps them.
            float y = Height - 10;
            using (Pen pen = new Pen(Color.Black, 2))
            {
                g.DrawLine(pen, left, y, right, y);
                g.DrawLine(pen, left, y - 6, left, y);
                g.DrawLine(pen, right, y - 6, right, y);
            }
            g.DrawString(m_showstring, Font, Brushes.Black, left, 2);
        }
    }
}
