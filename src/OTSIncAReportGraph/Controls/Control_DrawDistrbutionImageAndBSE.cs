/*
 * Draws a particle distribution image (a background rectangle plus DParticle shapes built from
 * DSegment rectangles) and lets the user zoom with the wheel, pan by dragging, select particles
 * with a rubber band or a context menu, delete particles with undo and redo, see an X-ray table on
 * hover and send the SEM to a position. The Load handler passes the control itself to
 * OTSIncAReportFun, calls GetDistrbutionImageAndBSE_Total, and then copies the particle list,
 * background rectangle and field rectangles into the m_old_* snapshots. Zoom scales the current
 * segment rectangles by fractions of those snapshots, and pan shifts them directly. After either
 * change each particle's Rect, GPath and SmallRect are rebuilt, and the mouse hit tests use GPath.
 * Selection changes go to the host through SendEventClass.SendCall with "选择颗粒", and SEM moves run
 * on a worker thread.
 */
using OTSIncAReportGraph.Class;
using OTSIncAReportGraph.OTSIncAReportGraphFuncation;
using OTSIncAReportMailInterface;
using OTSINTERFACE;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace OTSIncAReportGraph.Controls
{
    public class Control_DrawDistrbutionImageAndBSE : UserControl
    {
        /// <summary>
        /// Channel for messages to the host. Load and SelectParticleListSendToReportFrame call it
        /// directly, while the mouse handlers check it for null first. The parameterless
        /// constructor leaves it null.
        /// </summary>
        SendEventClass m_sec;
        /// <summary>
        /// Log name that every constructor passes to InitLog.
        /// </summary>
        const string m_csFileName = "OTSReportAppLog";
        /// <summary>
        /// Worker thread that runs Thread_GO to move the SEM. A Thread object can be started only
        /// once, so the move menu handler creates a new one after this one has stopped.
        /// </summary>
        Thread m_mythread;
        /// <summary>
        /// Progress window that the Load handler shows and then closes around the data load.
        /// </summary>
        public Frm_UserProgress m_frm_userprogress;
        private Control_XRayTable control_XRayTable1;
        /// <summary>
        /// The menu items are read and written by index elsewhere: 0 is the ID item, 1 select, 2
        /// delete, 3 另存选择颗粒 and 4 move SEM. The order in AddRange in InitializeComponent must stay
        /// the same or OnMouseUp and the click handlers act on the wrong items.
        /// </summary>
        private ContextMenuStrip CMenuStrip;
        private ToolStripMenuItem ToolStripMenuItem_id;
        private ToolStripMenuItem ToolStripMenuItem_selected;
        private ToolStripMenuItem ToolStripMenuItem_delete;
        private ToolStripMenuItem 另存选择颗粒ToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItem_movesempoint;
        private Control_Ruler control_Ruler1;
        #region 公共变量           
        /// <summary>
        /// Field list. Load copies each Show_Rect into m_old_list_dfield, and GetOTSPointByFieldID
        /// searches it by FieldID.
        /// </summary>
        public List<DField> m_list_dfield = null;                                    //场列表               
        /// <summary>
        /// Snapshot of the field rectangles taken once at load.
        /// </summary>
        public List<DField> m_old_list_dfield = null;
        /// <summary>
        /// Working particle list. Every code path casts each element to DParticle, so it must hold
        /// only DParticle objects.
        /// </summary>
        public List<BaseObject> m_list_baseobject = null;                            //分割后的多边形列表
        /// <summary>
        /// Snapshot of the particles at load. ImageZoomByIncrement pairs element i and segment j of
        /// this list with element i and segment j of m_list_baseobject, so both lists must keep the
        /// same order and segment counts.
        /// </summary>
        public List<BaseObject> m_old_list_baseobject = null;
        /// <summary>
        /// Undo and redo history of deletions. An entry's ID equals its index because the delete
        /// handler sets ID to Count before adding it.
        /// </summary>
        public List<HistoryApolygon> m_list_historyapolygon = null;
        /// <summary>
        /// Screen rectangle of the whole image. Zoom changes its size and origin, and panning and
        /// MoveImageToPoint move its origin.
        /// </summary>
        public RectangleF m_backrectf = new RectangleF();                             //整体图像的宽高        
        /// <summary>
        /// Size and position of the image at load. Each zoom increment is a fraction of this size,
        /// so each wheel notch adds the same number of pixels whatever the current zoom is.
        /// </summary>
        public RectangleF m_old_backrectf = new RectangleF();
        public RectangleF m_OneField_Screen_BackRectf = new RectangleF();            //单个场的屏幕显示像素
        public RectangleF m_OneField_OTS_Rectf = new RectangleF();                   //单个场的OTS视域大小
        /// <summary>
        /// Physical extent of the whole image. OnMouseMove adds its X and flips Y against Y +
        /// Height when it converts the pointer to physical coordinates.
        /// </summary>
        public RectangleF m_back_wl_rectf = new RectangleF();                        //整体图像的物理像素宽高
        bool m_is_showgrid = false;                                                  //是否绘制棋盘网格
        /// <summary>
        /// Index of the last history entry applied. UnDo reverts that entry and moves down to as
        /// low as -1, and ReDo applies the next entry and moves up.
        /// </summary>
        int m_operator_currentid = 0;                                                //当前操作的步数为
        /// <summary>
        /// Grid cell count across. OnPaint draws one line fewer than this number between the border
        /// lines, and none when it is 1 or less.
        /// </summary>
        public double m_i_grid_showlinesnumber_width = 0;                                    //绘制棋盘表格的宽
        public double m_i_grid_showlinesnumber_height = 0;                                   //绘制棋盘表格的高

        /// <summary>
        /// Rectangle and ellipse selection modes are exclusive. MultiSelect_Rectangle,
        /// MultiSelect_Ellipse and MultiSelect_Ban switch between them, and a mode stays active
        /// across clicks until it is changed.
        /// </summary>
        bool m_is_multiselect_rectangle = false;                                      //是否矩形多选
        bool m_is_multiselect_ellipse = false;                                       //是否椭圆多选
        /// <summary>
        /// True only between a left mouse down in a selection mode and the next left mouse up.
        /// While it is set, mouse moves resize the rubber band and do not hover, drag or pan.
        /// </summary>
        bool m_is_multiselect_onpaint = false;                                       //是否已经进入过多选状态了
        RectangleF m_multiselect_rect = new RectangleF();                            //多选时的矩形范围
        /// <summary>
        /// Anchor point of the rubber band, taken at mouse down.
        /// </summary>
        PointF m_beforemultiselect_point = new PointF();




        //是否拖拽标志
        bool m_isDrag = false;
        //最近一次鼠标拖拽位置
        PointF m_beforedrag_pointf = new PointF();
        GraphicsPath m_selectmulti_gpath = new GraphicsPath();
        /// <summary>
        /// Fraction of the original size added or removed per wheel notch (0.05 is 5%).
        /// </summary>
        float m_f_zoom_increment = 0.05f;                                              //缩放时的增量系数
        /// <summary>
        /// Pending zoom increment. A non-zero value tells OnPaint to rebuild every particle's Rect,
        /// GPath and SmallRect, and OnPaint then resets it to 0.
        /// </summary>
        float m_f_widthandheight_js = 0f;                                             //缩放的增加值
        /// <summary>
        /// Current zoom factor. OnMouseWheel rounds it to two decimals and keeps it between the min
        /// and max below, and it divides the pointer offset when the physical position is computed.
        /// </summary>
        float m_f_zoom_record = 1.00f;                                                 //记录实际的缩放倍速
        float m_f_zoom_max = 4.00f;                                                    //最大缩放倍速
        float m_f_zoom_min = 0.05f;                                                    //最小缩放倍速
        /// <summary>
        /// Ruler length value. ImageZoomByIncrement adds the rounded product of m_f_old_ruler_size
        /// and the increment, so a ±0.05 step changes it by 5.
        /// </summary>
        public float m_f_ruler_size = 100;                                             //尺子标尺尺寸 宽请设置为 m_f_ruler_size/10 m_f_ruler_size
        float m_f_old_ruler_size = 100;                                               //源尺寸
        //控制底部时时显示鼠标颜色和SEM坐标的相关变量
        public float m_f_onepixel_size = 4.50f;                                                //OTS1个像素对应的实际长度    
        /// <summary>
        /// Status text parts that OnMouseMove and the right click in OnMouseUp build and that
        /// GetMouseLowerRightCornerText hands out.
        /// </summary>
        string m_str_mouseshow_left = "";                                                      //根据1个OTS像素对应的长度
        string m_str_mouseshow_right = "";
        /// <summary>
        /// Background fill colour, which ShowMode switches between White and Gainsboro.
        /// </summary>
        Color m_backrangecolor = Color.White;

        OTSINTERFACE.COTSReportProjFileMgrClr m_COTSReportProjFileMgrClr = null;
        #endregion

        #region 后加功能进行封装的操作
        public NSLogFunExport.CFunExportClass m_LogFunExport = null;
        OTSIncAReportGraphFuncation.OTSIncAReportFun m_OTSIncAReportFun = null;
        System.Drawing.Point m_mouse_now_point = new Point();
        /// <summary>
        /// SEM target point. Mouse moves set it from the pointer, a right click on a particle sets
        /// it from that particle's field origin, and the move menu passes it to Thread_GO.
        /// </summary>
        System.Drawing.Point m_sem_mouse_now_point = new Point();
        /// <summary>
        /// Particle whose X-ray data ShowXRay shown last. HideXRay hides the table only when the
        /// particle being left has the same ID.
        /// </summary>
        DParticle m_move_dparticle = null;
        #endregion

        private string m_showsourcename = "";
        public string ShowSourceName
        {
            set
            {
                m_showsourcename = value;
            }
            get
            {
                return m_showsourcename;
            }
        }
        private int m_datasourceid = 0;
        public int DataSourceID
        {
            get
            {
                return m_datasourceid;
            }
            set
            {
                m_datasourceid = value;
            }
        }
        public RectangleF BackRectF
        {
            get
            {
                return m_backrectf;
            }
            set
            {
                m_backrectf = value;
            }
        }
        /// <summary>
        /// True while Thread_GO is moving the SEM. A right click enables the move menu item only
        /// when it is false.
        /// </summary>
        bool m_mythread_state = false;
        public int test_hide_particle_tagid = 1000;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Every constructor creates the lists, the progress window and the unstarted worker thread
        /// before InitializeComponent. This constructor also leaves m_sec and the project manager
        /// null, and the Load handler uses both.
        /// </summary>
        public Control_DrawDistrbutionImageAndBSE()
        {
            m_list_dfield = new List<DField>();
            m_old_list_dfield = new List<DField>();
            m_list_baseobject = new List<BaseObject>();
            m_old_list_baseobject = new List<BaseObject>();
            m_list_historyapolygon = new List<HistoryApolygon>();
            m_frm_userprogress = new OTSIncAReportMailInterface.Frm_UserProgress();

            m_mythread_state = false;
            // The thread is only created here. ToolStripMenuItem_movesempoint_Click starts it with
            // the SEM point.
            m_mythread = new Thread(Thread_GO);

            m_LogFunExport = new NSLogFunExport.CFunExportClass();
            m_LogFunExport.InitLog(m_csFileName);
            InitializeComponent();
        }
        /// <summary>
        /// Same setup as the parameterless constructor, and it also stores the event channel. The
        /// project manager that Load passes to OTSIncAReportFun stays null.
        /// </summary>
        public Control_DrawDistrbutionImageAndBSE(SendEventClass in_sec)
        {
            m_list_dfield = new List<DField>();
            m_old_list_dfield = new List<DField>();
            m_list_baseobject = new List<BaseObject>();
            m_old_list_baseobject = new List<BaseObject>();
            m_list_historyapolygon = new List<HistoryApolygon>();
            m_frm_userprogress = new OTSIncAReportMailInterface.Frm_UserProgress();

            m_mythread_state = false;
            m_mythread = new Thread(Thread_GO);

            m_LogFunExport = new NSLogFunExport.CFunExportClass();
            m_LogFunExport.InitLog(m_csFileName);
            m_sec = in_sec;
            InitializeComponent();
        }
        /// <summary>
        /// Full setup. Stores both the event channel and the project manager that Load hands to
        /// OTSIncAReportFun.
        /// </summary>
        public Control_DrawDistrbutionImageAndBSE(OTSIncAReportMailInterface.SendEventClass in_sec, OTSINTERFACE.COTSReportProjFileMgrClr in_Cotsreportprojfilemgrclr)
        {
            m_list_dfield = new List<DField>();
            m_old_list_dfield = new List<DField>();
            m_list_baseobject = new List<BaseObject>();
            m_old_list_baseobject = new List<BaseObject>();
            m_list_historyapolygon = new List<HistoryApolygon>();
            m_frm_userprogress = new OTSIncAReportMailInterface.Frm_UserProgress();

            m_mythread_state = false;
            m_mythread = new Thread(Thread_GO);

            m_LogFunExport = new NSLogFunExport.CFunExportClass();
            m_LogFunExport.InitLog(m_csFileName);
            m_sec = in_sec;
            m_COTSReportProjFileMgrClr = in_Cotsreportprojfilemgrclr;
            InitializeComponent();
        }
        /// <summary>
        /// Loads all image data, enables double buffering, places the ruler, and then snapshots
        /// particles, background and fields. The snapshots must be taken after
        /// GetDistrbutionImageAndBSE_Total, because zooming scales by them.
        /// </summary>
        private void Control_DrawDistrbutionImageAndBSE_Load(object sender, EventArgs e)
        { 
            m_sec.SendCall("设置鼠标样式", "", "WaitCursor");
            #region 启动进度条窗体
            // Places the progress window relative to the parent of the parent form. Both
            // ParentForm levels must exist or this line throws.
            Form tempparent = this.ParentForm.ParentForm;
            // The progress window takes 90% of the desktop width divided by ScaleX, for example
            // 1920 / 1.0 * 0.9 = 1728 pixels.
            m_frm_userprogress.Width = (int)(OTSIncAReportGraph.Class.MyPrimaryScreen.DESKTOP.Width / MyPrimaryScreen.ScaleX * 0.9);
            // Offset 80 pixels right of the grandparent form and half the scaled desktop height
            // below its top.
            m_frm_userprogress.Location = new Point(tempparent.Location.X+80, tempparent.Location.Y + (int)(OTSIncAReportGraph.Class.MyPrimaryScreen.DESKTOP.Height / MyPrimaryScreen.ScaleX)/2);
            m_frm_userprogress.Show();
            m_frm_userprogress.SetProgressValueAndText(0, "开始加载分布图信息");

            #endregion
            //开始运行OTS逻辑处理事务,获取分布图背景图和bse图
            m_OTSIncAReportFun = new OTSIncAReportFun(this, m_COTSReportProjFileMgrClr);
            // Creates the data helper with this control as its target. SetCGridDataClr, mouse
            // moves, X-ray display and the SEM thread all use it, so they depend on Load having
            // run.
            m_OTSIncAReportFun.GetDistrbutionImageAndBSE_Total();

            SetDoubleBufferByIsDraw();

            // Ruler scale interval. With the default 4.5 per pixel it is 100 / 4.5 ≈ 22.22.
            double line_interval = 100.00f / m_f_onepixel_size;                         //比较适合显示的刻度间隔
            if (line_interval == 0)
            {
                control_Ruler1.Visible = false;
            }
            else
            {
                // Puts the ruler 10 pixels from the left and 300 pixels above the bottom of the
                // working area.
                control_Ruler1.Location = new Point(10, MyPrimaryScreen.WorkingArea.Height - 300);
                control_Ruler1.Visible = true;
                control_Ruler1.SetValue(line_interval);
            }
           

            // Stores a clone of each particle in the same order as the working list, which the
            // index pairing in ImageZoomByIncrement relies on.
            foreach (DParticle apolygon in m_list_baseobject)
            {
                DParticle new_dp = apolygon.Clone() as DParticle;
                m_old_list_baseobject.Add(new_dp);
            }
            // RectangleF is a struct, so this keeps an independent copy of the load-time
            // background size.
            m_old_backrectf = m_backrectf;
            // Only Show_Rect is copied into the field snapshot.
            for (int i = 0; i < m_list_dfield.Count; i++)
            {
                DField new_dp = new DField();
                new_dp.Show_Rect = m_list_dfield[i].Show_Rect;
                m_old_list_dfield.Add(new_dp);
            }
            // The X-ray table stays hidden until the pointer hovers over a particle.
            control_XRayTable1.Visible = false;
            m_sec.SendCall("设置鼠标样式", "", "Default");
            m_frm_userprogress.SetProgressValueAndText(100, "已完成加载");
            m_frm_userprogress.Close();
        }
        /// <summary>
        /// Passes the grid data to the helper and redraws from it. Call this only after Load,
        /// because the helper is created there.
        /// </summary>
        public void SetCGridDataClr(List<CGridDataClr> in_list_CGridDataClr)
        {
            m_OTSIncAReportFun.SetCGridDataClr(in_list_CGridDataClr);
            m_OTSIncAReportFun.GetDrawDistrbutionImageAndBSE_ByQuery(in_list_CGridDataClr);
        
        }
        /// <summary>
        /// 开启使用双缓存来进行绘画
        /// </summary>
        public void SetDoubleBufferByIsDraw()
        {
            // Called from Load once the data is ready. These styles make OnPaint draw the whole
            // control into one buffer, so the background fill, particles and rubber band do not
            // flicker.
            SetStyle(ControlStyles.UserPaint, true);                                       // 控件本身实现绘制,不使用windows的消息机制绘制   
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);                            // 禁止擦除背景.   
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);                           // 双缓冲                
            SetStyle(ControlStyles.UserMouse, true);            //有关鼠标的事务由控件自己实现
        }
        /// <summary>
        /// 控件调用内部重绘函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //绘制背景区颜色
            SolidBrush backsolidBrush = new SolidBrush(m_backrangecolor);
            // Fills only the image rectangle, so the area around a zoomed-out or panned image
            // keeps the control's normal background.
            e.Graphics.FillRectangle(backsolidBrush, m_backrectf);
            backsolidBrush.Dispose();
            /*每次刷新一遍区域画图
             */
            if (m_f_widthandheight_js != 0)
            {
                foreach (BaseObject baseobject in m_list_baseobject)
                {
                    DParticle a_particle = (DParticle)baseobject;
                    a_particle.Rect = a_particle.GetRectFromDSegment();
                    a_particle.GPath = a_particle.GetRegionFromDSegments();
                    a_particle.SmallRect = a_particle.GetSmallRectangleFromRect();
                    

                }

                m_f_widthandheight_js = 0;
            }
            // Every particle whose Operator is not "删除" paints itself, and that includes particles
            // marked "不显示".
            foreach (BaseObject baseobject in m_list_baseobject)
            {
                DParticle a_particle = (DParticle)baseobject;
                if (a_particle.Operator != "删除") baseobject.OnPaint(e);
            }
            // The rubber band is drawn only during a selection drag and only when it has positive
            // width and height. It is a blue outline with a sky-blue fill at alpha 50.
            if (m_is_multiselect_onpaint)
            {
                //绘制多选矩形
                if (m_is_multiselect_rectangle)
                {
                    if (m_multiselect_rect.Width > 0 && m_multiselect_rect.Height > 0)
                    {
                        Graphics g = e.Graphics;
                        g.DrawRectangle(Pens.Blue, m_multiselect_rect.X, m_multiselect_rect.Y, m_multiselect_rect.Width, m_multiselect_rect.Height);
                        SolidBrush solidBrush = new SolidBrush(Color.FromArgb(50, Color.SkyBlue));
                        g.FillRectangle(solidBrush, m_multiselect_rect.X, m_multiselect_rect.Y, m_multiselect_rect.Width, m_multiselect_rect.Height);
                        solidBrush.Dispose();
                    }
                }
                if (m_is_multiselect_ellipse)
                {
                    if (m_multiselect_rect.Width > 0 && m_multiselect_rect.Height > 0)
                    {
                        Graphics g = e.Graphics;
                        g.DrawEllipse(Pens.Blue, m_multiselect_rect.X, m_multiselect_rect.Y, m_multiselect_rect.Width, m_multiselect_rect.Height);
                        SolidBrush solidBrush = new SolidBrush(Color.FromArgb(50, Color.SkyBlue));
                        g.FillEllipse(solidBrush, m_multiselect_rect.X, m_multiselect_rect.Y, m_multiselect_rect.Width, m_multiselect_rect.Height);
                        solidBrush.Dispose();
                    }
                }

            }
            if (m_is_showgrid)
            {               
                // Rounds the image rectangle to whole pixels before drawing the border and the
                // grid lines.
                RectangleF temp_m_backrectf = Rectangle.Round(m_backrectf);
                ControlPaint.DrawBorder(e.Graphics, Rectangle.Ceiling(temp_m_backrectf), Color.BurlyWood, 1, ButtonBorderStyle.Solid,
                    Color.BurlyWood, 1, ButtonBorderStyle.Solid,
                    Color.BurlyWood, 1, ButtonBorderStyle.Solid,
                    Color.BurlyWood, 1, ButtonBorderStyle.Solid);

                // Draws count−1 horizontal lines. For example, height 400 and count 4 give lines
                // at Y+100, Y+200 and Y+300. Convert.ToInt64 rounds to the nearest whole number,
                // and exact halves go to the even neighbour.
                for (int j = 1; j < m_i_grid_showlinesnumber_height; j++)
                {
                    double gridlines_heightinterval = temp_m_backrectf.Height / m_i_grid_showlinesnumber_height;//水平线纵向间隔
                    e.Graphics.DrawLine(Pens.BurlyWood, temp_m_backrectf.X,
                    Convert.ToInt64(temp_m_backrectf.Y + gridlines_heightinterval * j),//取它的整数部分
                    temp_m_backrectf.X + temp_m_backrectf.Width, Convert.ToInt64(temp_m_backrectf.Y + gridlines_heightinterval * j));//取它的整数部分
                }
                // Vertical lines follow the same spacing rule across the width.
                for (int k = 1; k < m_i_grid_showlinesnumber_width; k++)
                {
                    double gridlines_widthinterval = temp_m_backrectf.Width / m_i_grid_showlinesnumber_width;//垂直线横向间隔
                    e.Graphics.DrawLine(Pens.BurlyWood, Convert.ToInt64(temp_m_backrectf.X + gridlines_widthinterval * k), temp_m_backrectf.Y,
                         Convert.ToInt64(temp_m_backrectf.X + gridlines_widthinterval * k), temp_m_backrectf.Y + temp_m_backrectf.Height);//取它的整数部分
                }
            }

        }
        /// <summary>
        /// 按照比例进行整体图像缩放实现
        /// </summary>
        /// <param name="in_f_zoom_increment">比例浮点数（0.05表示增加5%，-0.05表示缩小5%)</param>
        private void ImageZoomByIncrement(float in_f_zoom_increment, float in_mouse_x, float in_mouse_y)
        {

            //更新m_back_rectf的相关参数
            //求得在鼠标为（in_mouse_x，in_mouse_y）的情况下--->backrectf.x  backrectf.y  backrectf.width backrectf.height的关系

            float before_backrectf_width = m_backrectf.Width;
            // The sizes before the change are needed to find how far the origin must shift to keep
            // the point under the mouse still.
            float before_backrectf_height = m_backrectf.Height;

            // The growth is based on the load-time size, not the current one. With an original
            // width of 1000 and 0.05, each notch adds 50 pixels.
            m_backrectf.Width += Convert.ToSingle(m_old_backrectf.Width * in_f_zoom_increment);
            m_backrectf.Height += Convert.ToSingle(m_old_backrectf.Height * in_f_zoom_increment);
            //bitmap的左上角始终处于固定点附近，而缩放一般是框住一个大致的区域，所以将图像的width和height增量的计算基础改为backrectf.x+backrectf.width和backrectf.y+backrectf.height

            float temp_x = (in_mouse_x - m_backrectf.X) * ((before_backrectf_width - m_backrectf.Width) / before_backrectf_width);
            float temp_y = (in_mouse_y - m_backrectf.Y) * ((before_backrectf_height - m_backrectf.Height) / before_backrectf_height);
            m_backrectf.X = m_backrectf.X + temp_x;
            m_backrectf.Y = m_backrectf.Y + temp_y;


            //更新中m_list_baseobject的相关参数
            for (int i = 0; i < m_list_baseobject.Count(); i++)
            {
                DParticle cur_dparticle = (DParticle)m_list_baseobject[i];
                for (int j = 0; j < cur_dparticle.DSegments.Count(); j++)
                {
                    DSegment dsegment_now = cur_dparticle.DSegments[j];
                    DSegment dsegment_old = ((DParticle)m_old_list_baseobject[i]).DSegments[j];


                    dsegment_now.PenWidthAndHeight = dsegment_now.PenWidthAndHeight + dsegment_old.PenWidthAndHeight * in_f_zoom_increment;
                    dsegment_now.Rect = new RectangleF(dsegment_now.Rect.X + dsegment_old.Rect.X * in_f_zoom_increment + temp_x,
                        dsegment_now.Rect.Y + dsegment_old.Rect.Y * in_f_zoom_increment + temp_y, dsegment_now.Rect.Width + dsegment_old.Rect.Width * in_f_zoom_increment,
                        dsegment_now.Rect.Height + dsegment_old.Rect.Height * in_f_zoom_increment);

                }

                // A particle is flagged for display only when its threshold multiplier is at or
                // below the current zoom. For example, a threshold of 1.5 at zoom 1.0 gives false.
                if (cur_dparticle.Zoom_DisPlayMultiplier <= m_f_zoom_record)
                {
                    cur_dparticle.Zoom_DisPlay = true;
                }
                else
                {
                    cur_dparticle.Zoom_DisPlay = false;
                }
            }
            // Convert.ToInt32 rounds, so a fit increment such as −0.333 changes the ruler by −33.
            m_f_ruler_size += Convert.ToInt32(m_f_old_ruler_size * in_f_zoom_increment);
            control_Ruler1.SetValue(m_f_ruler_size);

        }

        /// <summary>
        /// A positive wheel delta zooms in by one step and a negative one zooms out. At the limit
        /// the method returns with nothing changed.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {

            if (e.Delta > 0)
            {
                if (m_f_zoom_record < m_f_zoom_max)
                {
                    m_f_widthandheight_js = m_f_zoom_increment;
                }
                else
                    return;//到达最大值了，不能再放大了
            }
            else
            {
                if (m_f_zoom_record > m_f_zoom_min)
                {
                    m_f_widthandheight_js = -m_f_zoom_increment;
                }
                else
                    return;//到达最小值了，不能再缩小了
            }
            #region 为了解决浮点型运算不精确特意编写的代码
            // Keeps the recorded zoom inside the min and max before the step is added.
            if (m_f_zoom_record > m_f_zoom_max)
            {
                m_f_zoom_record = m_f_zoom_max;
            }
            if (m_f_zoom_record < m_f_zoom_min)
            {
                m_f_zoom_record = m_f_zoom_min;
            }
            

            #region 计算小数点后面有多少位
            // Runs when the zoom's text form has more than two decimals. It removes that extra
            // part from the pending step.
            if (GetDecimalDigits(m_f_zoom_record) > 2)
            {
                int float_decimaldigits = GetDecimalDigits(m_f_zoom_record);
                // Takes the text after the first decimal digit and reads it as 0.0 followed by
                // that text. For "1.053" the substring is "53", which gives 0.053.
                float temp_b = (float.Parse("0.0" + m_f_zoom_record.ToString().Substring(m_f_zoom_record.ToString().IndexOf('.') + 2, float_decimaldigits - 1)));
                if (m_f_widthandheight_js > 0)
                {
                    m_f_widthandheight_js -= temp_b;
                }
                else
                {
                    m_f_widthandheight_js -= temp_b;
                }
                // Pulls the step back inside one increment. It subtracts or adds at most two whole
                // increments.
                if (m_f_widthandheight_js > 0)
                {
                    if (m_f_widthandheight_js > m_f_zoom_increment) m_f_widthandheight_js -= m_f_zoom_increment;
                    if (m_f_widthandheight_js > m_f_zoom_increment) m_f_widthandheight_js -= m_f_zoom_increment;
                }
                else
                {
                    if (m_f_widthandheight_js < -m_f_zoom_increment) m_f_widthandheight_js += m_f_zoom_increment;
                    if (m_f_widthandheight_js < -m_f_zoom_increment) m_f_widthandheight_js += m_f_zoom_increment;
                }

            }
            #endregion
            #endregion
            // Applies the step and rounds to two decimals, for example 1.00 + 0.05 → 1.05. The
            // rounded text is read back with the current culture.
            m_f_zoom_record += m_f_widthandheight_js;
            m_f_zoom_record = float.Parse(m_f_zoom_record.ToString("#0.00"));
            // Zooms around the pointer. Invalidate then triggers the particle rebuild in OnPaint,
            // because m_f_widthandheight_js is still non-zero.
            ImageZoomByIncrement(m_f_widthandheight_js, e.X, e.Y);
            Invalidate();
        }
        /// <summary>
        /// A left press either starts a rubber band, in a selection mode, or marks every particle
        /// and the background as dragging from this point. A right press is handled in OnMouseUp.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Hand;
                //初始化矩形区域多选的初始0值
                if (m_is_multiselect_rectangle||m_is_multiselect_ellipse)
                {
                    m_multiselect_rect.Width = 0;
                    m_multiselect_rect.Height = 0;
                    m_is_multiselect_onpaint = true;
                    m_beforemultiselect_point = e.Location;
                }
                // Every particle is dragged together, not only the one under the pointer, so the
                // whole image moves as one.
                if (!m_is_multiselect_onpaint)
                {
                    foreach (BaseObject baseobject in m_list_baseobject)
                    {
                        baseobject.IsDragging = true;
                        baseobject.DraggingPoint = e.Location;
                        m_isDrag = true;
                        m_beforedrag_pointf = e.Location;
                    }
                }
                
            }
            Invalidate();
        }
        /// <summary>
        /// Updates the rubber band or the hover and drag state, then converts the pointer to a
        /// physical and SEM position and sends the status text to the host on every move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {

            m_mouse_now_point = e.Location;
            if (m_is_multiselect_onpaint)
            {
                // Builds a normalized rectangle for each of the four directions from the anchor.
                // When the pointer has the same X or Y as the anchor, no case matches and the
                // previous rectangle is kept.
                if (e.Location.X > m_beforemultiselect_point.X && e.Location.Y > m_beforemultiselect_point.Y)
                {
                    m_multiselect_rect = new RectangleF(m_beforemultiselect_point, new SizeF(e.Location.X - m_beforemultiselect_point.X, e.Location.Y - m_beforemultiselect_point.Y));
                }
                if (e.Location.X < m_beforemultiselect_point.X && e.Location.Y < m_beforemultiselect_point.Y)
                {
                    PointF pointf_temp_ture = new PointF(e.Location.X, e.Location.Y);
                    m_multiselect_rect = new RectangleF(pointf_temp_ture, new SizeF(m_beforemultiselect_point.X - e.Location.X, m_beforemultiselect_point.Y - e.Location.Y));
                }
                if(e.Location.X > m_beforemultiselect_point.X && e.Location.Y < m_beforemultiselect_point.Y)
                {
                    PointF pointf_temp_left_up = new PointF(m_beforemultiselect_point.X, e.Location.Y);
                    PointF pointf_temp_right_low = new PointF(e.Location.X, m_beforemultiselect_point.Y);
                    m_multiselect_rect = new RectangleF(pointf_temp_left_up, new SizeF(pointf_temp_right_low.X - pointf_temp_left_up.X, pointf_temp_right_low.Y - pointf_temp_left_up.Y));

                }
                if (e.Location.X < m_beforemultiselect_point.X && e.Location.Y > m_beforemultiselect_point.Y)
                {
                    PointF pointf_temp_left_up = new PointF(e.Location.X, m_beforemultiselect_point.Y);
                    PointF pointf_temp_right_low = new PointF(m_beforemultiselect_point.X, e.Location.Y);
                    m_multiselect_rect = new RectangleF(pointf_temp_left_up, new SizeF(pointf_temp_right_low.X - pointf_temp_left_up.X, pointf_temp_right_low.Y - pointf_temp_left_up.Y));

                }
            }
            // Hit-tests every particle on each move. A particle under the pointer shows its X-ray
            // table. Leaving a particle hides the table only if that particle is not pinned with
            // "选定显示XRAY".
            if (!m_is_multiselect_onpaint)
            {
                foreach (BaseObject baseobject in m_list_baseobject)
                {
                    DParticle dp = (DParticle)baseobject;
                    if (WhetherInRange(baseobject.GPath.PathPoints, e.Location))
                    {
                        dp.IsMouseMove = true;
                        ShowXRay(dp);
                    }
                    else
                    {
                        dp.IsMouseMove = false;
                        if (dp.Operator_ShowXRay != "选定显示XRAY")
                        {
                            HideXRay(dp);
                        }
                    }
                    // Moves each segment by the pointer's change since the last event, then
                    // rebuilds the particle's outline and hit path so later hit tests match the
                    // new position.
                    if (baseobject.IsDragging)
                    {
                        foreach (DSegment dsegment in dp.DSegments)
                        {

                            dsegment.Rect = new RectangleF(dsegment.Rect.X + e.X - baseobject.DraggingPoint.X, dsegment.Rect.Y + e.Y - baseobject.DraggingPoint.Y,
                                dsegment.Rect.Width, dsegment.Rect.Height);
                            dsegment.DraggingPoint = e.Location;
                        }
                        baseobject.DraggingPoint = e.Location;
                        dp.Rect = dp.GetRectFromDSegment();
                        dp.GPath = dp.GetRegionFromDSegments();
                        dp.SmallRect = dp.GetSmallRectangleFromRect();


                    }
                }
                // The background moves by the same change, which keeps it aligned with the
                // particles.
                if (m_isDrag)
                {
                    m_backrectf = new RectangleF(m_backrectf.Location.X + e.X - m_beforedrag_pointf.X, m_backrectf.Location.Y + e.Y - m_beforedrag_pointf.Y, m_backrectf.Width, m_backrectf.Height);
                    m_beforedrag_pointf = e.Location;
                }
            }
            // Converts screen to physical position: (pointer − image origin) × pixel size ÷ zoom.
            // Example: e.X=200, X=100, 4.5, zoom 1.0 → 450.
            Point wl_now_point = new Point(Convert.ToInt32((e.X - m_backrectf.X) * m_f_onepixel_size / m_f_zoom_record), Convert.ToInt32((e.Y - m_backrectf.Y) * m_f_onepixel_size / m_f_zoom_record));

            // Adds the physical X offset and flips Y upward. For example, Y=0, Height=10000 and a
            // pixel Y of 450 give 9550.
            wl_now_point = new Point(Convert.ToInt32(wl_now_point.X + m_back_wl_rectf.X), Convert.ToInt32(m_back_wl_rectf.Y + m_back_wl_rectf.Height - wl_now_point.Y));//加入
            Point ots_now_point = m_OTSIncAReportFun.ChangeOTSToSemCoord(wl_now_point);

            // Moves the converted point by half a field, adding to X and subtracting from Y.
            ots_now_point.X = Convert.ToInt32(ots_now_point.X + m_OneField_OTS_Rectf.Width / 2);
            ots_now_point.Y = Convert.ToInt32(ots_now_point.Y - m_OneField_OTS_Rectf.Height / 2);

            m_str_mouseshow_left = "SEM位置:" + ots_now_point.X.ToString() + ":" + ots_now_point.Y.ToString();
            m_sem_mouse_now_point = ots_now_point;
            
            // Only the red channel of the screen pixel is reported. The message sent to the host
            // reads "灰度#R|SEM位置:x:y".
            Color temp_color = GetColorByMousePoint(e.X, e.Y);
            m_str_mouseshow_right = "灰度#" + temp_color.R.ToString();
            string msg = m_str_mouseshow_right + "|" + m_str_mouseshow_left;
            if(m_sec!=null)m_sec.SendCall("分布图", "", msg);

            Invalidate();
        }
        //更新鼠标移动时右下角栏的信息
        public void GetMouseLowerRightCornerText(out string mouseshow_left, out string mouseshow_rightb)
        {
            mouseshow_left = m_str_mouseshow_left;
            mouseshow_rightb = m_str_mouseshow_right;
        }
        /// <summary>
        /// A left release ends a rubber-band selection or a drag and pins the X-ray of the particle
        /// under the pointer. Any release resets the context menu, and a right release prepares it
        /// for the particle under the pointer.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Default;
                if (m_is_multiselect_onpaint)
                {
                    if (m_multiselect_rect.Width > 0 && m_multiselect_rect.Height > 0)
                    {
                        GraphicsPath multiselect_path = new GraphicsPath();
                        if (m_is_multiselect_ellipse)
                            multiselect_path.AddEllipse(m_multiselect_rect);
                        else
                            multiselect_path.AddRectangle(m_multiselect_rect);
                        // Flatten turns the ellipse curves into line points, so PathPoints can be
                        // used as a polygon by WhetherInRange.
                        multiselect_path.Flatten();

                        // A particle becomes "选择" if any point of its outline lies inside the
                        // selection shape. Particles marked "不显示" or "删除" are skipped.
                        foreach (DParticle dbaseobject in m_list_baseobject)
                        {
                            if ((dbaseobject.Operator != "不显示"&&dbaseobject.Operator!= "删除"))
                            {
                                PointF[] temp_array = dbaseobject.GPath.PathPoints;
                                for (int i = 0; i < temp_array.Count(); i++)
                                {
                                    if (WhetherInRange(multiselect_path.PathPoints,temp_array[i]))
                                    {
                                        dbaseobject.Operator = "选择";
                                    }
                                }
                            }
                        }
                        multiselect_path.Dispose();
                    }
                    m_multiselect_rect.Width = 0;
                    m_multiselect_rect.Height = 0;  
                    m_is_multiselect_onpaint = false;
                    // The selected list is reported even when the rubber band had zero size.
                    SelectParticleListSendToReportFrame();
                }
                // This also runs right after a rubber-band selection finishes, because that branch
                // has just cleared the flag.
                if (!m_is_multiselect_onpaint)
                {
                    foreach (BaseObject baseobject in m_list_baseobject)
                    {
                        if (baseobject.IsDragging)
                        {
                            baseobject.IsSelect = false;
                            baseobject.IsDragging = false;
                            baseobject.DraggingPoint = Point.Empty;
                            m_isDrag = false;
                        }
                    }
                    // Every particle was set to dragging at mouse down, so m_isDrag is normally
                    // false here. Each left release then pins the X-ray of the particle under the
                    // pointer and unpins all others.
                    if (!m_isDrag)
                    {
                        foreach (DParticle dbaseobject in m_list_baseobject)
                        {
                            PointF[] temp_course_array = dbaseobject.GPath.PathPoints;
                            if (WhetherInRange(temp_course_array, new Point(e.X, e.Y)))
                            {
                                dbaseobject.Operator_ShowXRay = "选定显示XRAY";
                            }
                            else
                            {
                                dbaseobject.Operator_ShowXRay = "不显示XRAY";
                            }
                        }
                    }
                }
            }
            // All five menu items start disabled with an empty Tag on every release, so a left
            // click leaves the menu empty until the next right click.
            this.CMenuStrip.Items[0].Tag = "";
            this.CMenuStrip.Items[0].Enabled = false;
            this.CMenuStrip.Items[1].Tag = "";
            this.CMenuStrip.Items[1].Enabled = false;
            this.CMenuStrip.Items[2].Tag = "";
            this.CMenuStrip.Items[2].Enabled = false;
            this.CMenuStrip.Items[3].Tag = "";
            this.CMenuStrip.Items[3].Enabled = false;
            this.CMenuStrip.Items[4].Tag = "";
            this.CMenuStrip.Items[4].Enabled = false;
            if (e.Button == MouseButtons.Right)
            {
                // The SEM move item is offered only when no move is running.
                if (m_mythread_state==false) this.CMenuStrip.Items[4].Enabled = true;
                else this.CMenuStrip.Items[4].Enabled = false;
                // If several particles overlap under the pointer, the last one in the list ends up
                // in item 0's Tag and sets the SEM target. The target is that particle's field
                // origin converted to SEM coordinates.
                foreach (BaseObject baseobject in m_list_baseobject)
                {
                    if (WhetherInRange(baseobject.GPath.PathPoints, e.Location))
                    {
                        DParticle select_dparticle = (DParticle)baseobject;
                        this.CMenuStrip.Items[0].Enabled = true;
                        this.CMenuStrip.Items[0].Tag = select_dparticle;
                        this.CMenuStrip.Items[1].Enabled = true;
                        if (select_dparticle.Operator == "选择")
                        {
                            this.CMenuStrip.Items[1].Text = "取消颗粒选择";
                        }
                        else
                        {
                            this.CMenuStrip.Items[1].Text = "选择颗粒";
                        }
                        this.CMenuStrip.Items[2].Enabled = true;
                        this.CMenuStrip.Items[3].Enabled = true;
                        Point tempotspoint = GetOTSPointByFieldID(select_dparticle.CLRFieldID);
                        m_sem_mouse_now_point = m_OTSIncAReportFun.ChangeOTSToSemCoord(tempotspoint);
                        m_str_mouseshow_left = "视域位置:" + m_sem_mouse_now_point.X.ToString() + ":" + m_sem_mouse_now_point.Y.ToString();


                        Color temp_color = GetColorByMousePoint(e.X, e.Y);
                        m_str_mouseshow_right = "灰度#" + temp_color.R.ToString();
                        string msg = m_str_mouseshow_right + "|" + m_str_mouseshow_left;
                        if(m_sec!=null)m_sec.SendCall("分布图",  "",  msg);

               
                    }


                }
                // Item 1 is enabled only when a particle was hit, so the move item's text tells
                // whether the move goes to the pointer or to the particle's field.
                if(this.CMenuStrip.Items[1].Enabled== false)
                {
                    this.CMenuStrip.Items[4].Text = "移动SEM到当前位置";
                }
                else
                {
                    this.CMenuStrip.Items[4].Text = "移动SEM到颗粒视域位置";
                }
            }

            Invalidate();

        }
        private void ToolStripMenuItem_id_Click(object sender, EventArgs e)
        {

            // The Tag was set by the last right click on a particle. This item is created hidden.
            DParticle select_dparticle = (DParticle)this.CMenuStrip.Items[0].Tag;
            MessageBox.Show(select_dparticle.ID.ToString());
        }
        /// <summary>
        /// Toggles the particle in item 0's Tag between "选择" and "显示". Any other state becomes
        /// "选择". The new selection is then reported to the host.
        /// </summary>
        private void ToolStripMenuItem_selected_Click(object sender, EventArgs e)
        {
            DParticle dparticle = (DParticle)CMenuStrip.Items[0].Tag;
            if ("选择" == dparticle.Operator)
            {
                dparticle.Operator = "显示";
                this.CMenuStrip.Items[1].Text = "选择颗粒";
                control_XRayTable1.Visible = false;
            }
            else
            {
                dparticle.Operator = "选择";
                this.CMenuStrip.Items[1].Text = "取消颗粒选择";
            }
            //向主窗体传递选择颗粒的情况,以便加入报告
            SelectParticleListSendToReportFrame();
        }
        /// <summary>
        /// 展示Xray表和Xray线在图像上的位置
        /// </summary>
        /// <returns></returns>
        private void ShowXRay(DParticle in_dparticle)
        {
            uint[] search_xray;
            uint[] analysis_xray;
            int xray_id;
            m_OTSIncAReportFun.GetXrayByParticleTagIDAndFieldID_ForDrawDistrbutionImageAndBSE(in_dparticle.CLRTagID, in_dparticle.CLRFieldID, out search_xray, out analysis_xray, out xray_id);

            string str_stdname = "";//显示标准库的名称，比如说默认标准库
            string str_goodname = "";//显示坏点名称，比如说石英或者是烟灰两种
            OTSSysMgrTools.OTSSysSTDMgrClass sysstdmgrclr = new OTSSysMgrTools.OTSSysSTDMgrClass();
            // Below 1000 the name comes from the built-in enum list and is labelled "默认标准库". From
            // 1000 to 9999 it is looked up in the sample's user library. From 10000 up the same
            // lookup is labelled "系统标准库".
            if (in_dparticle.STDTypeID < 1000)
            {
                str_goodname = sysstdmgrclr.GetEnumSTDNameInSTDID(in_dparticle.STDTypeID);
                str_stdname = "默认标准库";
            }
            else if (in_dparticle.STDTypeID >= 1000 && in_dparticle.STDTypeID < 10000)
            {
                str_goodname = sysstdmgrclr.GetUserSTDNameInSTDId(m_OTSIncAReportFun.m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample(), in_dparticle.STDTypeID);
                str_stdname = "用户定义标准库";
            }
            else if (in_dparticle.STDTypeID >= 10000)
            {
                str_goodname = sysstdmgrclr.GetUserSTDNameInSTDId(m_OTSIncAReportFun.m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample(), in_dparticle.STDTypeID);
                if (str_stdname == "") str_stdname = "系统标准库";
            }
            // The table is hidden while its values change and is shown again at the end.
            control_XRayTable1.Visible = false;
            control_XRayTable1.SetXRayShowLineValue(search_xray, analysis_xray);
            control_XRayTable1.GoodName = str_goodname + "(" + in_dparticle.STDTypeID.ToString() + ")";
            control_XRayTable1.STDName = str_stdname;
            control_XRayTable1.Visible = true;
            m_move_dparticle = in_dparticle;
            this.Refresh();

        }
        /// <summary>
        /// Hides the table only when the particle being left is the one whose data is shown, so
        /// leaving an unrelated particle does not hide it.
        /// </summary>
        private void HideXRay(DParticle in_dparticle)
        {
            if (m_move_dparticle == null) return;
            if (m_move_dparticle.ID == in_dparticle.ID)
            {
                control_XRayTable1.Visible = false;
            }

        }
        /// <summary>
        /// 获得鼠标移动点在OTS中对应的坐标
        /// </summary>
        /// <returns></returns>
        private Point GetOTSPointByFieldID(int in_fieldid)
        {
            Point ots = new Point(0, 0);

            for (int i = 0; i < m_list_dfield.Count; i++)
            {
                if (m_list_dfield[i].FieldID == in_fieldid.ToString())
                {
                    ots = new Point(Convert.ToInt32(m_list_dfield[i].OTS_RECT.X), Convert.ToInt32(m_list_dfield[i].OTS_RECT.Y));
                }
            }
            return ots;
        }
        /// <summary>
        /// 获得鼠标移动点对应的灰度/颜色
        /// </summary>
        /// <param name="int_x"></param>
        /// <param name="int_y"></param>
        /// <returns></returns>
        private Color GetColorByMousePoint(int int_x, int int_y)
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle);
            IntPtr hdc = g.GetHdc();
            uint nPixel = 0;//像素值
            try
            {
                nPixel = DrawFuncation.GetPixel(hdc, int_x, (int_y));//颜色值
            }
            catch
            {
            }
            // The device context must be released before the Graphics object is disposed.
            g.ReleaseHdc(hdc);
            g.Dispose();
            Color colorPixel = Color.FromArgb((int)((nPixel << 24) >> 24), (int)((nPixel << 16) >> 24), (int)((nPixel << 8) >> 24));//利用fromargb将颜色转换成color格式
            return colorPixel;
        }
        /// <summary>
        /// Asks the helper for the selected particles and sends them to the host under "选择颗粒".
        /// </summary>
        private void SelectParticleListSendToReportFrame()
        {


            List<COTSParticleClr> temp_list_cotsparticleclr = m_OTSIncAReportFun.GetSelectedParticleList_ForDrawDistrbutionImageAndBSE();
            m_sec.SendCall("选择颗粒", "", "", temp_list_cotsparticleclr);

        }
        /// <summary>
        /// 通过传输进来的颗粒并进行点析出选颗粒的函数
        /// </summary>
        /// <returns></returns>

        public void SetSelectParticle(List<OTSINTERFACE.COTSParticleClr> in_list_cotsparticleclr)
        {
            if (in_list_cotsparticleclr == null)
            {

            }
            else
            {
                if (in_list_cotsparticleclr.Count == 0)
                {
                    return;
                }
                foreach (BaseObject baseobject in m_list_baseobject)
                {
                    DParticle dp = (DParticle)baseobject;
                    if (dp.Operator =="显示")
                    {
                        for (int i = 0; i < in_list_cotsparticleclr.Count; i++)
                        {
                            if (in_list_cotsparticleclr[i].GetTagId() == dp.CLRTagID && in_list_cotsparticleclr[i].GetFieldId() == dp.CLRFieldID)//颗粒是根据tagid和fieldid来标识的，所以发过来的颗粒也只能根据这样的方式来去比较
                            {
                                dp.Operator = "选择";
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Records the particle's previous state so UnDo can restore it, then marks the particle
        /// "删除". Entries are only appended, so after some UnDo steps the new entry still goes to
        /// the end and becomes the current one.
        /// </summary>
        private void ToolStripMenuItem_delete_Click(object sender, EventArgs e)
        {
            DParticle dparticle = (DParticle)CMenuStrip.Items[0].Tag;
            HistoryApolygon historyapolygon = new HistoryApolygon();
            historyapolygon.APolygonID = dparticle.ID;
            historyapolygon.Operator = "删除";
            historyapolygon.OldOperator = dparticle.Operator;
            historyapolygon.ID = m_list_historyapolygon.Count;

            m_list_historyapolygon.Add(historyapolygon);
            m_operator_currentid = historyapolygon.ID;
            //设置操作属性

            dparticle.Operator = "删除";
        }
        /// <summary>
        /// Ignores the click while a move is running or sleeping. A stopped thread cannot be
        /// restarted, so a new one is created, and an unstarted one is simply started with the
        /// current SEM point.
        /// </summary>
        private void ToolStripMenuItem_movesempoint_Click(object sender, EventArgs e)
        {

            if (m_mythread == null)
            {

            }
            else
            {
                if (m_mythread.ThreadState == ThreadState.Running
                    || m_mythread.ThreadState == ThreadState.WaitSleepJoin)
                {
                    return;
                }
                if (m_mythread.ThreadState == ThreadState.Stopped)
                {
                    m_mythread = new Thread(Thread_GO);
                }
                m_mythread.Start(m_sem_mouse_now_point);
            }




        }
        /// <summary>
        /// Runs on the worker thread. It connects, waits 500 ms, moves only if the connection
        /// succeeded, waits again, disconnects and waits 1 s before clearing the busy flag. The
        /// argument must be a boxed Point.
        /// </summary>
        private void Thread_GO(object in_obj)

        {
            if (m_mythread_state == false)
            {
                m_mythread_state = true;
                System.Drawing.Point point_endpoint = (System.Drawing.Point)in_obj;

                m_OTSIncAReportFun.Connection_ForDrawDistrbutionImageAndBSE();
                Thread.Sleep(500);
                if (m_OTSIncAReportFun.m_SEMConnectionState)
                {
                    m_OTSIncAReportFun.MoveSemToPointXY_ForDrawDistrbutionImageAndBSE(point_endpoint.X, point_endpoint.Y);
                }
                Thread.Sleep(500);

                m_OTSIncAReportFun.DisConnectSEM_ForDrawDistrbutionImageAndBSE();
                Thread.Sleep(1000);
                m_mythread_state = false;
            }


        }
        /// <summary>
        /// 通过查询窗口进行颗粒的相关刷新
        /// </summary>
        /// <param name="in_list_cgriddataclr"></param>
        public void DrawDistrbutionImageAndBSE_ByQuery(List<CGridDataClr> in_list_cgriddataclr)
        {
            m_OTSIncAReportFun.GetDrawDistrbutionImageAndBSE_ByQuery(in_list_cgriddataclr);
        }

        /// <summary>
        /// 使整体图像适应于控件宽
        /// </summary>

        public void WidthMate()
        {
            if (this.Width != m_backrectf.Width)
            {
                float f_widthandheight_js = -((m_backrectf.Width - this.Width) / m_old_backrectf.Width);
                m_f_zoom_record += f_widthandheight_js;

                ImageZoomByIncrement(f_widthandheight_js, 0, 0);

            }
            MoveImageToPoint(new PointF(0, 0));
        }
        /// <summary>
        /// 使整体图像适应于控件高
        /// </summary>
        public void HeightMate()
        {
            #region 检验画图图像是否需要放大
            if (this.Height != m_backrectf.Height)
            {
                float f_widthandheight_js = -((m_backrectf.Height - this.Height) / m_old_backrectf.Height);
                m_f_zoom_record += f_widthandheight_js;
                ImageZoomByIncrement(f_widthandheight_js, 0, 0);
            }
            #endregion

            int int_panleftlable = (int)(this.Width - m_backrectf.Width) / 2;          
            MoveImageToPoint(new PointF(int_panleftlable, 0));//对面板本身的坐标进行了移动
        }
        /// <summary>
        /// 使整体图像完整显示于控件窗口中
        /// </summary>
        public void FullGraphMate()
        {
            //此时控件和图像大小都为已知，应该将控件完整显示
            double double_controlwidth = this.Width;
            double double_controlheight = this.Height;
            double double_picsizewidth = m_backrectf.Width;
            double double_picsizeheight = m_backrectf.Height;
            // Exact fit on one side with room on the other needs no change.
            if (double_controlwidth == double_picsizewidth && double_controlheight > double_picsizeheight
                || double_controlheight == double_picsizeheight && double_controlwidth > double_picsizewidth)
            {
                //属于理想适配，不需要做任何的缩放操作

            }
            else if (double_controlwidth == double_picsizewidth && double_controlheight < double_picsizeheight)
            {
                HeightMate();

            }
            else if (double_controlheight == double_picsizeheight && double_controlwidth < double_picsizewidth)
            {
                WidthMate();
            }
            else
            {
                double double_fitratewidth = Math.Abs((double_controlwidth / double_picsizewidth));//宽的适配比率
                double double_fitrateheight = Math.Abs((double_controlheight / double_picsizeheight));//高的适配比率
                if (1 - double_fitratewidth > 1 - double_fitrateheight)
                {
                    WidthMate();
                }
                else
                {
                    HeightMate();
                }
            }

        }
        /// <summary>
        /// Moves the image so its top-left corner lands on the given point. The offset (current
        /// origin − target) is subtracted from every segment and from the background. For example,
        /// X=−25 with target 0 shifts everything 25 pixels right.
        /// </summary>
        private void MoveImageToPoint(PointF in_pointf)
        {
            PointF temp_pointf = new PointF(m_backrectf.X - in_pointf.X, m_backrectf.Y - in_pointf.Y);
            for (int i = 0; i < m_list_baseobject.Count; i++)
            {
                DParticle dp = (DParticle)m_list_baseobject[i];
                for (int j = 0; j < dp.DSegments.Count; j++)
                {
                    dp.DSegments[j].Rect = new RectangleF(dp.DSegments[j].Rect.X - temp_pointf.X, dp.DSegments[j].Rect.Y - temp_pointf.Y, dp.DSegments[j].Rect.Width, dp.DSegments[j].Rect.Height);
                }
                dp.Rect = dp.GetRectFromDSegment();
                dp.GPath = dp.GetRegionFromDSegments();
                dp.SmallRect = dp.GetSmallRectangleFromRect();
            }
            m_backrectf = new RectangleF(m_backrectf.X - temp_pointf.X, m_backrectf.Y - temp_pointf.Y, m_backrectf.Width, m_backrectf.Height);
            Invalidate();
        }
        /// <summary>
        /// Tests whether a point lies inside the polygon formed by the given points, using a Region
        /// built from it. The PointF overload below works the same way.
        /// </summary>
        private bool WhetherInRange(PointF[] inPoints, Point WhetherPoint)
        {
            bool bInRange = false;

            GraphicsPath path = new GraphicsPath();
            Region region = new Region();
            path.Reset();
            path.AddPolygon(inPoints);
            region.MakeEmpty();
            region.Union(path);
            bInRange = region.IsVisible(WhetherPoint);
            path.Dispose();
            region.Dispose();

            return bInRange;
        }
        private bool WhetherInRange(PointF[] inPoints, PointF WhetherPoint)
        {
            bool bInRange = false;

            GraphicsPath path = new GraphicsPath();
            Region region = new Region();
            path.Reset();
            path.AddPolygon(inPoints);
            region.MakeEmpty();
            region.Union(path);
            bInRange = region.IsVisible(WhetherPoint);
            path.Dispose();
            region.Dispose();

            return bInRange;
        }
        /// <summary>
        /// Re-applies the next history entry. It does nothing when the history is empty or the
        /// current index is already the last entry.
        /// </summary>
        public void ReDo()
        {
            if (m_list_historyapolygon.Count() < 1 || m_operator_currentid >= m_list_historyapolygon.Count - 1)
                return;
            HistoryApolygon historyapolygon = m_list_historyapolygon[m_operator_currentid + 1];
            foreach (BaseObject baseobject in m_list_baseobject)
            {
                if (historyapolygon.APolygonID == ((DParticle)baseobject).ID)
                {
                    ((DParticle)baseobject).Operator = historyapolygon.Operator;
                }
            }
            m_operator_currentid++;
        }
        /// <summary>
        /// Restores the previous state saved in the current entry and steps back. After one
        /// deletion the index goes 0 → −1, and ReDo then re-applies entry 0.
        /// </summary>
        public void UnDo()
        {
            if (m_list_historyapolygon.Count() < 1 || m_operator_currentid < 0)
                return;
            HistoryApolygon historyapolygon = m_list_historyapolygon[m_operator_currentid];

            foreach (BaseObject baseobject in m_list_baseobject)
            {
                if (historyapolygon.APolygonID == ((DParticle)baseobject).ID)
                {
                    ((DParticle)baseobject).Operator = historyapolygon.OldOperator;
                }
            }
            m_operator_currentid--;
        }
        /// <summary>
        /// Toggles the grid. Neither overload repaints, so the change shows on the next paint.
        /// </summary>
        public void ShowGridLine()
        {
            m_is_showgrid = !m_is_showgrid;
        }
        public void ShowRulerControl()
        {
            control_Ruler1.Visible = !control_Ruler1.Visible;
        }
        public void ShowGridLine(bool b_show)
        {
            m_is_showgrid = b_show;
        }
        public void ShowRulerControl(bool b_show)
        {
            control_Ruler1.Visible = b_show;
        }
        public void test_selected()
        {
            m_OTSIncAReportFun.GetSelectedParticleList_ForDrawDistrbutionImageAndBSE();
        }

        /// <summary>
        /// Switches to rectangle selection and turns ellipse selection off.
        /// </summary>
        public void MultiSelect_Rectangle()
        {
            if (m_is_multiselect_ellipse)
            {
                m_is_multiselect_ellipse = false;
            }
            m_is_multiselect_rectangle = true;
        }
        /// <summary>
        /// Switches to ellipse selection and turns rectangle selection off.
        /// </summary>
        public void MultiSelect_Ellipse()
        {
            if (m_is_multiselect_rectangle)
            {
                m_is_multiselect_rectangle = false;
            }
            m_is_multiselect_ellipse = true;
        }
        /// <summary>
        /// Swaps "显示" and "选择" for every particle and leaves other states alone. The result is then
        /// reported and repainted.
        /// </summary>
        public void ReverSeSelection()
        {
            foreach (BaseObject baseobject in m_list_baseobject)
            {
                DParticle cur_dparticle = (DParticle)baseobject;

                if ("显示" == cur_dparticle.Operator)
                {
                    cur_dparticle.Operator = "选择";

                }
                else if ("选择" == cur_dparticle.Operator)
                {
                    cur_dparticle.Operator = "显示";
                }
            }
            SelectParticleListSendToReportFrame();
            Invalidate();
        }
        /// <summary>
        /// Turns both selection modes off, so a left drag pans again.
        /// </summary>
        public void MultiSelect_Ban()
        {
            m_is_multiselect_ellipse = false;
            m_is_multiselect_rectangle = false;
        }
        /// <summary>
        /// 计算浮点型小数点后有几位
        /// </summary>
        /// <param name="in_f_value"></param>
        /// <returns></returns>
        public int GetDecimalDigits(float in_f_value)
        {

            string str_a = in_f_value.ToString();
            int int_length = str_a.Length - (str_a.IndexOf('.') + 1);
            return int_length;
        }
        /// <summary>
        /// Renders the control into a bitmap of its size and puts it on the clipboard. The
        /// clipboard needs an STA thread.
        /// </summary>
        public void CopyToBitmap()
        {
            Bitmap destBmp = new Bitmap(this.Size.Width, this.Size.Height);

            this.DrawToBitmap(destBmp, new System.Drawing.Rectangle(0, 0, this.Size.Width, this.Size.Height));
            System.Windows.Forms.Clipboard.SetImage(destBmp);

        }
        /// <summary>
        /// False gives a white background and "绘点" segments. True gives a Gainsboro background and
        /// "绘线" segments.
        /// </summary>
        public void ShowMode(bool in_b)
        {
            if (in_b == false)
            {
                m_backrangecolor = System.Drawing.Color.White;
                foreach (BaseObject baseobject in m_list_baseobject)
                {

                    foreach (DSegment dsegment in ((DParticle)baseobject).DSegments)
                    {
                        dsegment.ShowMode = "绘点";

                    }
                }
            }
            else
            {
                m_backrangecolor = System.Drawing.Color.Gainsboro;
                foreach (BaseObject baseobject in m_list_baseobject)
                {

                    foreach (DSegment dsegment in ((DParticle)baseobject).DSegments)
                    {
                        dsegment.ShowMode = "绘线";

                    }
                }
            }
            Invalidate();
        }

        /// <summary>
        /// 获得颗粒相关状态的数量
        /// </summary>
        /// <param name="str_ParticleState"></param>
        /// <returns></returns>
        public int GetParticleNumberByState(string str_ParticleState)
        {
            int nNum = 0;
            foreach (BaseObject dp in m_list_baseobject)
            {
                if (((DParticle)dp).Operator == str_ParticleState)
                {
                    nNum++;
                }
            }
            return nNum;
        }
        #region 双击后显示测试信息
        /// <summary>
        /// Shows a diagnostic message with every screen's name, primary flag, areas and colour
        /// depth, plus the control's geometry, zoom, counts and load times.
        /// </summary>
        private void Control_DrawDistrbutionImageAndBSE_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Screen[] screens = Screen.AllScreens;
            string temp_str = "";
            for (int i = 0; i < screens.Count(); i++)
            {
                temp_str += "显示器" + (i + 1).ToString() + "  " + "名称:" + screens[i].DeviceName + Environment.NewLine
                    + "显示器" + (i + 1).ToString() + "  " + "是否主要显示器:" + screens[i].Primary.ToString() + Environment.NewLine
                    + "显示器" + (i + 1).ToString() + "  " + "WorkingArea:" + screens[i].WorkingArea + Environment.NewLine
                    + "显示器" + (i + 1).ToString() + "  " + "Bounds:" + screens[i].Bounds + Environment.NewLine
                    + "显示器" + (i + 1).ToString() + "  " + "色深:" + screens[i].BitsPerPixel + Environment.NewLine;
            }
            MessageBox.Show(""
                + "------------------该段代码主要用来测试程序---------------------" + Environment.NewLine
                + "显示器数量" + Screen.AllScreens.Count().ToString() + Environment.NewLine
                + temp_str
                + "DESKTOP.Width:" + MyPrimaryScreen.DESKTOP.Width + "   " + "DESKTOP.Height:" + MyPrimaryScreen.DESKTOP.Height + Environment.NewLine
                + "DpiX:" + MyPrimaryScreen.DpiX + "   " + "DpiY:" + MyPrimaryScreen.DpiY + Environment.NewLine
                + "ScaleX:" + MyPrimaryScreen.ScaleX + "   " + "ScaleY:" + MyPrimaryScreen.ScaleY + Environment.NewLine
                + "WorkingArea.Width:" + MyPrimaryScreen.WorkingArea.Width + "   " + "WorkingArea.Height:" + MyPrimaryScreen.WorkingArea.Height + Environment.NewLine
                + "this.Width:" + this.Width + "   " + "this.Height:" + this.Height + Environment.NewLine
                + "单像素比:" + m_f_onepixel_size.ToString() + Environment.NewLine
                + "缩放倍数:" + m_f_zoom_record.ToString() + Environment.NewLine
                + "屏幕像素backrectf  x:" + m_backrectf.X.ToString() + "  y:" + m_backrectf.Y.ToString() + "  width:" + m_backrectf.Width.ToString() + "  height:" + m_backrectf.Height.ToString() + Environment.NewLine
                + "屏幕像素oldbackrectf  x:" + m_old_backrectf.X.ToString() + "  y:" + m_old_backrectf.Y.ToString() + "  width:" + m_old_backrectf.Width.ToString() + "  height:" + m_old_backrectf.Height.ToString() + Environment.NewLine
                + "物理像素back_wl_rectf  x:" + m_back_wl_rectf.X.ToString() + "  y:" + m_back_wl_rectf.Y.ToString() + "  width:" + m_back_wl_rectf.Width.ToString() + "  height:" + m_back_wl_rectf.Height.ToString() + Environment.NewLine
                + "单个Field视域屏幕像素宽:" + m_OneField_Screen_BackRectf.Width.ToString() + " 高:" + m_OneField_Screen_BackRectf.Height.ToString() + Environment.NewLine
                + "单个OTS视域屏幕像素宽:" + m_OneField_OTS_Rectf.Width.ToString() + " 高:" + m_OneField_OTS_Rectf.Height.ToString() + Environment.NewLine
                + "屏幕像素backrectf  x:" + m_backrectf.X.ToString() + "  y:" + m_backrectf.Y.ToString() + "  width:" + m_backrectf.Width.ToString() + "  height:" + m_backrectf.Height.ToString() + Environment.NewLine
                + "包含Field数量:" + m_OTSIncAReportFun.m_field_count.ToString() + " Particle数量:" + m_OTSIncAReportFun.m_particle_count.ToString() + Environment.NewLine
                + "正常显示Paticle数量:" + GetParticleNumberByState("显示").ToString() + " 不显示Particel数量:" + GetParticleNumberByState("不显示").ToString() + Environment.NewLine
                + "加载底层数据用时:" + m_OTSIncAReportFun.m_time_str + Environment.NewLine
                + "组建并计算图像用时:" + m_OTSIncAReportFun.m_time_str2 + Environment.NewLine
                + "---------------------------END----------------------------------");
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container that holds the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu in the index order the handlers use, docks the X-ray table to
        /// the bottom and places the ruler. The hidden ID and 另存选择颗粒 items still take up indices 0
        /// and 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_id = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_selected = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.另存选择颗粒ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_movesempoint = new System.Windows.Forms.ToolStripMenuItem();
            this.control_XRayTable1 = new Control_XRayTable();
            this.control_Ruler1 = new Control_Ruler();
            this.CMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // CMenuStrip
            // 
            this.CMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.CMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_id,
            this.ToolStripMenuItem_selected,
            this.ToolStripMenuItem_delete,
            this.另存选择颗粒ToolStripMenuItem,
            this.ToolStripMenuItem_movesempoint});
            this.CMenuStrip.Name = "contextMenuStrip1";
            this.CMenuStrip.Size = new System.Drawing.Size(289, 187);
            // 
            // ToolStripMenuItem_id
            // 
            this.ToolStripMenuItem_id.Name = "ToolStripMenuItem_id";
            this.ToolStripMenuItem_id.Size = new System.Drawing.Size(288, 30);
            this.ToolStripMenuItem_id.Text = "ID";
            this.ToolStripMenuItem_id.Visible = false;
            this.ToolStripMenuItem_id.Click += new System.EventHandler(this.ToolStripMenuItem_id_Click);
            // 
            // ToolStripMenuItem_selected
            // 
            this.ToolStripMenuItem_selected.Image = OTSIncAReportGraph.Properties.Resources.选择颗粒;
            this.ToolStripMenuItem_selected.Name = "ToolStripMenuItem_selected";
            this.ToolStripMenuItem_selected.Size = new System.Drawing.Size(288, 30);
            this.ToolStripMenuItem_selected.Text = "选择颗粒";
            this.ToolStripMenuItem_selected.Click += new System.EventHandler(this.ToolStripMenuItem_selected_Click);
            // 
            // ToolStripMenuItem_delete
            // 
            this.ToolStripMenuItem_delete.Image = OTSIncAReportGraph.Properties.Resources.删除颗粒;
            this.ToolStripMenuItem_delete.Name = "ToolStripMenuItem_delete";
            this.ToolStripMenuItem_delete.Size = new System.Drawing.Size(288, 30);
            this.ToolStripMenuItem_delete.Text = "删除";
            this.ToolStripMenuItem_delete.Click += new System.EventHandler(this.ToolStripMenuItem_delete_Click);
            // 
            // 另存选择颗粒ToolStripMenuItem
            // 
            this.另存选择颗粒ToolStripMenuItem.Name = "另存选择颗粒ToolStripMenuItem";
            this.另存选择颗粒ToolStripMenuItem.Size = new System.Drawing.Size(288, 30);
            this.另存选择颗粒ToolStripMenuItem.Text = "另存选择颗粒";
            this.另存选择颗粒ToolStripMenuItem.Visible = false;
            // 
            // ToolStripMenuItem_movesempoint
            // 
            this.ToolStripMenuItem_movesempoint.Image = OTSIncAReportGraph.Properties.Resources.移动SEM到当前位置;
            this.ToolStripMenuItem_movesempoint.Name = "ToolStripMenuItem_movesempoint";
            this.ToolStripMenuItem_movesempoint.Size = new System.Drawing.Size(288, 30);
            this.ToolStripMenuItem_movesempoint.Text = "移动SEM至颗粒所在位置";
            this.ToolStripMenuItem_movesempoint.Click += new System.EventHandler(this.ToolStripMenuItem_movesempoint_Click);
            // 
            // control_XRayTable1
            // 
            this.control_XRayTable1.BackColor = System.Drawing.Color.FromArgb(180, 255, 255, 255);
            this.control_XRayTable1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.control_XRayTable1.GoodName = "";
            this.control_XRayTable1.Location = new System.Drawing.Point(0, 400);
            this.control_XRayTable1.Name = "control_XRayTable1";
            this.control_XRayTable1.ShowAnalysisXray = true;
            this.control_XRayTable1.ShowSearchXray = false;
            this.control_XRayTable1.Size = new System.Drawing.Size(1004, 200);
            this.control_XRayTable1.STDName = "";
            this.control_XRayTable1.TabIndex = 6;
            // 
            // control_Ruler1
            // 
            this.control_Ruler1.BackColor = System.Drawing.Color.FromArgb(200, 255, 255, 255);
            this.control_Ruler1.Location = new System.Drawing.Point(3, 400);
            this.control_Ruler1.Name = "control_Ruler1";
            this.control_Ruler1.RulerWidth = 100;
            this.control_Ruler1.ShowString = "100um";
            this.control_Ruler1.Size = new System.Drawing.Size(120, 40);
            this.control_Ruler1.TabIndex = 8;
            this.control_Ruler1.Value = 0D;
            // 
            // Control_DrawDistrbutionImageAndBSE
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ContextMenuStrip = this.CMenuStrip;
            this.Controls.Add(this.control_XRayTable1);
            this.Controls.Add(this.control_Ruler1);
            this.Name = "Control_DrawDistrbutionImageAndBSE";
            this.Size = new System.Drawing.Size(1004, 600);
            this.Load += new System.EventHandler(this.Control_DrawDistrbutionImageAndBSE_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Control_DrawDistrbutionImageAndBSE_MouseDoubleClick);
            this.CMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
