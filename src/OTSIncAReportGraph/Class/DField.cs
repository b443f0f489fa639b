/*
 * Plain data holder for one field: its id as a string, the rectangle where it is shown on screen
 * and its rectangle in OTS coordinates, both starting empty.
 */
using System.Drawing;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 视域:屏幕显示位置和OTS坐标
    /// </summary>
    public class DField
    {
        private string m_fieldid = "";
        private RectangleF m_show_rect = new RectangleF();
        private RectangleF m_ots_rect = new RectangleF();

        public string FieldID { get => m_fieldid;
            set { m_fieldid = value; }
        }
        public RectangleF Show_Rect { get => m_show_rect;
            set { m_show_rect = value; }
        }
        public RectangleF OTS_RECT { get => m_ots_rect;
            set { m_ots_rect = value; }
        }
    }
}
