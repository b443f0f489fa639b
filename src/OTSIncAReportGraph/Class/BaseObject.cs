/*
 * Base state shared by drawable graph objects: a drag flag with a drag point, a selection flag and
 * the outline path. OnPaint does nothing, so a derived class must override it to draw anything.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 可绘制、可拖拽的图形对象基类
    /// </summary>
    public class BaseObject
    {
        private bool m_isdragging = false;
        private PointF m_draggingpoint = new PointF();
        private bool m_isselect = false;
        /// <summary>
        /// GPath starts as an empty path rather than null, so it can be read before any shape is
        /// assigned.
        /// </summary>
        private GraphicsPath m_gpath = new GraphicsPath();

        public bool IsDragging { get => m_isdragging;
            set { m_isdragging = value; }
        }
        public PointF DraggingPoint { get => m_draggingpoint;
            set { m_draggingpoint = value; }
        }
        public bool IsSelect { get => m_isselect;
            set { m_isselect = value; }
        }
        public GraphicsPath GPath { get => m_gpath;
            set { m_gpath = value; }
        }

        public virtual void OnPaint(PaintEventArgs e)
        {
        }
    }
}
