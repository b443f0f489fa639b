/*
 * Shows measured particles as a sorted picture in up to three stacked white columns grouped by
 * display multiplier, and lets the user zoom, pan, hover, box-select and act on single particles
 * from a right-click menu. Load builds the OTSIncAReportFun helper, which fills the particle data;
 * ClassifyDParticleGrid then clones particles into the live column list and keeps a second,
 * index-parallel snapshot that every wheel zoom step scales from. The mouse handlers change
 * particle state (Operator, IsDragging, IsMouseMove) and geometry, then call Invalidate so OnPaint
 * redraws from those lists. Selection changes, cursor position and grey level go out through
 * m_sec, and moving the SEM runs on a worker thread.
 */
using OTSIncAReportGraph.Class;
using OTSIncAReportGraph.OTSIncAReportGraphFuncation;
using OTSIncAReportMailInterface;
using OTSINTERFACE;
using OTSSysMgrTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using NSLogFunExport;
using System.Linq;

namespace OTSIncAReportGraph.Controls
{
    public partial class Control_DrawDistrbutionSortImage : UserControl
    {
        /// <summary>
        /// Outgoing message channel for status text, cursor style and selection lists; Load and
        /// SelectParticleListSendToReportFrame use it without a null check, so the control must be
        /// built with a non-null SendEventClass.
        /// </summary>
        private SendEventClass m_sec;
        /// <summary>
        /// Log name passed to InitLog by the constructor that also takes the project file manager.
        /// </summary>
        const string m_csFileName = "OTSReportAppLog";
        #region 公共属性
        public string ShowSourceName { get { return m_showsourcename; } set { m_showsourcename = value; } }
        public int DataSourceID { get { return m_datasourceid; } set { m_datasourceid = value; } }
        /// <summary>
        /// Current zoom factor, starting at 1 and changed by the mouse wheel in 0.1 steps; the sort
        /// methods reset it to 1.
        /// </summary>
        public float FZOOMRecord { get { return m_f_zoom_record; } set { m_f_zoom_record = value; } }
        /// <summary>
        /// Flat source list of particles that ClassifyDParticleGrid and the sort methods read;
        /// every element is cast to DParticle there, so any other BaseObject type would throw.
        /// </summary>
        public List<BaseObject> m_list_baseobject = null;
        /// <summary>
        /// Live columns that are painted and hit-tested; their rectangles and particle segments
        /// change with zoom and drag.
        /// </summary>
        public List<SortParticleDistribution> m_list_sortparticledistribution = null;
        /// <summary>
        /// Snapshot of the columns taken right after layout at zoom 1; wheel zoom indexes it in
        /// parallel with the live list, so both must keep the same column, particle and segment
        /// order and counts.
        /// </summary>
        public List<SortParticleDistribution> m_old_list_sortparticledistribution = null;
        /// <summary>
        /// Undo and redo history for particle deletes, indexed by each entry's ID, which is its
        /// position in this list.
        /// </summary>
        private List<HistoryApolygon> m_list_historyapolygon = null;

        /// <summary>
        /// Index of the last applied history entry; UnDo moves it down to as low as -1 and ReDo
        /// moves it back up.
        /// </summary>
        private int m_operator_currentid = 0;
        /// <summary>
        /// Origin used to turn mouse coordinates into the position text; Load sets it to the client
        /// rectangle, whose origin is (0,0).
        /// </summary>
        private RectangleF m_backrectf = new RectangleF();
        private RectangleF m_old_backrectf = new RectangleF();
        public RectangleF m_OneField_Screen_BackRectf = new RectangleF();
        public RectangleF m_OneField_OTS_Rectf = new RectangleF();
        /// <summary>
        /// Rectangle and ellipse box selection are switched on by MultiSelect_Rectangle and
        /// MultiSelect_Ellipse, and those methods keep at most one of the two set.
        /// </summary>
        private bool m_is_multiselect_rectangle = false;
        private bool m_is_multiselect_ellipse = false;
        /// <summary>
        /// True only while a box selection drag is in progress, from left button down to left
        /// button up in a selection mode.
        /// </summary>
        private bool m_is_multiselect_onpaint = false;
        private RectangleF m_multiselect_rect = new RectangleF();
        /// <summary>
        /// Fixed corner of the selection box; OnMouseMove builds the normalized rectangle between
        /// it and the pointer.
        /// </summary>
        private PointF m_beforemultiselect_point = new PointF();

        /// <summary>
        /// Set by a left press, used by OnMouseMove to pan all columns by the pointer movement
        /// since m_beforedrag_pointf.
        /// </summary>
        private bool m_isDrag = false;
        private PointF m_beforedrag_pointf = new PointF();

        private GraphicsPath m_selectmulti_gpath = new GraphicsPath();

        private float m_f_zoom_increment = 0.1F;
        /// <summary>
        /// Nonzero after a wheel step, telling the next OnPaint to rebuild each particle's Rect,
        /// GPath and SmallRect from its scaled segments; OnPaint then sets it back to 0.
        /// </summary>
        private float m_f_widthandheight_js = 0;
        public Frm_UserProgress m_frm_userprogress;
        /// <summary>
        /// Zoom factor compared with each particle's Zoom_DisPlayMultiplier to set Zoom_DisPlay and
        /// passed to SortDParticle during layout.
        /// </summary>
        public float m_f_zoom_record = 1F;
        /// <summary>
        /// Wheel limits are tested before a step is applied, so the factor can reach 4.1 going up
        /// and 0.4 going down.
        /// </summary>
        private float m_f_zoom_max = 4;
        private float m_f_zoom_min = 0.5F;
        /// <summary>
        /// Value shown by the ruler, changed by 10 on each wheel step (100 times the 0.1
        /// increment).
        /// </summary>
        public float m_f_ruler_size = 100;
        private float m_f_old_ruler_size = 100;
        /// <summary>
        /// Used once in Load to size the ruler: 100 / 4.5 gives a ruler value of about 22.2.
        /// </summary>
        public float m_f_onepixel_size = 4.5F;
        /// <summary>
        /// Left and right halves of the status message; an empty left part makes OnMouseMove fill
        /// in the mouse position.
        /// </summary>
        private string m_str_mouseshow_left = "";
        private string m_str_mouseshow_right = "";
        Color m_c_ColumnRectangleColor = Color.LightSteelBlue;
        #endregion
        #region 数据
        /// <summary>
        /// Project file manager handed to OTSIncAReportFun in Load; only the third constructor sets
        /// it.
        /// </summary>
        private COTSReportProjFileMgrClr m_COTSReportProjFileMgrClr = null;
        public CFunExportClass m_LogFunExport = null;

        private OTSIncAReportFun m_OTSIncAReportFun = null;

        /// <summary>
        /// Particle whose X-ray table was last shown, so HideXRay only hides the table for that
        /// same particle.
        /// </summary>
        private DParticle m_move_dparticle = null;

        private string m_showsourcename = "";
        private int m_datasourceid = 0;
        #endregion
        #region 构造函数
        /// <summary>
        /// Builds empty lists, the progress window and an unstarted worker thread; m_sec and the
        /// project manager stay null here.
        /// </summary>
        public Control_DrawDistrbutionSortImage()
        {
            m_list_baseobject = new List<BaseObject>();
            m_list_historyapolygon = new List<HistoryApolygon>();
            m_frm_userprogress = new Frm_UserProgress();
            m_list_sortparticledistribution = new List<SortParticleDistribution>();
            m_old_list_sortparticledistribution = new List<SortParticleDistribution>();
            m_mythread_state = false;
            // The thread is created but not started; the move-SEM menu item starts it, or replaces
            // it once it has stopped.
            m_mythread = new Thread(Thread_GO);
            InitializeComponent();
        }

        public Control_DrawDistrbutionSortImage(SendEventClass in_sec)
        {
            m_sec = in_sec;
            m_list_baseobject = new List<BaseObject>();
            m_list_historyapolygon = new List<HistoryApolygon>();
            m_frm_userprogress = new Frm_UserProgress();
            m_list_sortparticledistribution = new List<SortParticleDistribution>();
            m_old_list_sortparticledistribution = new List<SortParticleDistribution>();
            m_mythread_state = false;
            m_mythread = new Thread(Thread_GO);
            InitializeComponent();
        }

        /// <summary>
        /// Full constructor: sets the project manager that Load needs and opens the log before the
        /// designer builds the child controls.
        /// </summary>
        public Control_DrawDistrbutionSortImage(SendEventClass in_sec,COTSReportProjFileMgrClr in_Cotsreportprojfilemgrclr)
        {
            m_list_baseobject = new List<BaseObject>();
            m_list_historyapolygon = new List<HistoryApolygon>();
            m_list_sortparticledistribution = new List<SortParticleDistribution>();
            m_old_list_sortparticledistribution = new List<SortParticleDistribution>();
            m_mythread_state = false;
            m_mythread = new Thread(Thread_GO);

            m_frm_userprogress = new Frm_UserProgress();
            m_COTSReportProjFileMgrClr = in_Cotsreportprojfilemgrclr;

            m_LogFunExport = new CFunExportClass();
            m_LogFunExport.InitLog(m_csFileName);

            m_sec = in_sec;

            InitializeComponent();
        }
        #endregion
        #region 加载事件
        /// <summary>
        /// Runs once when the control loads: shows a progress window, lets OTSIncAReportFun load
        /// the sorted image data, turns on double buffering, sets up the ruler and hides the X-ray
        /// table until a particle is hovered.
        /// </summary>
        private void Control_DrawDistrbutionSortImage_Load(object sender, EventArgs e)
        {
            //此处开始设置公共的加载事件
            m_sec.SendCall("设置鼠标样式", "", "WaitCursor");
            // Reaches two form levels up, so the control must sit in a form whose ParentForm is
            // set, or this line throws.
            Form in_form = this.ParentForm.ParentForm;
            // Progress window width is 90 percent of the desktop width divided by the scale
            // factor, and it is placed 80 pixels right of that outer form, half a scaled desktop
            // height down from its top.
            m_frm_userprogress.Width = (int)(MyPrimaryScreen.DESKTOP.Width / MyPrimaryScreen.ScaleX * 0.9);
            m_frm_userprogress.Location = new Point(in_form.Location.X + 80, in_form.Location.Y+ (int)(MyPrimaryScreen.DESKTOP.Height / MyPrimaryScreen.ScaleX) / 2);
            m_frm_userprogress.Show();
            m_frm_userprogress.SetProgressValueAndText(0, "开始加载排序图信息");
            // Creating the helper here means every later call through m_OTSIncAReportFun (queries,
            // selection, X-ray, SEM moves) only works after Load has run.
            m_OTSIncAReportFun = new OTSIncAReportFun(this, m_COTSReportProjFileMgrClr);

            m_OTSIncAReportFun.GetDistrbutionSortImage_Total();
            SetDoubleBufferByIsDraw();

            double in_rulerwidth = 100 / this.m_f_onepixel_size;
            // With the default 4.5 units per pixel the width is about 22.2, so the ruler is shown
            // 300 pixels above the bottom of the working area.
            if (in_rulerwidth == 0)
            {
                control_Ruler1.Visible = false;
            }
            else
            {
                control_Ruler1.Location = new Point(10, MyPrimaryScreen.WorkingArea.Height - 300);
                control_Ruler1.Visible = true;
                control_Ruler1.SetValue(in_rulerwidth);
            }

            m_backrectf = this.ClientRectangle;
            // Keeps a copy of the starting client rectangle next to the one used for position
            // text.
            m_old_backrectf = m_backrectf;

            control_XRayTable1.Visible = false;
            m_sec.SendCall("设置鼠标样式", "", "Default");
            m_frm_userprogress.SetProgressValueAndText(100, "已完成加载");
            // The progress window is closed right away once loading is done.
            m_frm_userprogress.Close();
        }
        #endregion
        #region 加载数据

        /// <summary>
        /// Hands the grid rows to the helper first, then asks it to rebuild the sorted image from
        /// the same rows.
        /// </summary>
        public void SetCGridDataClr(List<CGridDataClr> in_list_CGridDataClr)
        {
            this.m_OTSIncAReportFun.SetCGridDataClr(in_list_CGridDataClr);
            this.m_OTSIncAReportFun.GetDistrbutionSortimage_ByQuery(in_list_CGridDataClr);
        }
        /// <summary>
        /// Splits the particles into three columns by Zoom_DisPlayMultiplier, stacks the columns,
        /// lets each column sort its particles, then clones the result into the zoom snapshot.
        /// </summary>
        private void ClassifyDParticleGrid()
        {
            #region 分组显示
            //颗粒尺寸分类--3种颗粒显示列，总共3组(最小尺寸，较大尺寸，最大尺寸)
            SortParticleDistribution SortPD_1 = new SortParticleDistribution();
            // Every column starts 800 pixels wide and as tall as the client area; the height is
            // replaced below once the particles are known.
            SortPD_1.RectF = new RectangleF(ClientRectangle.X, ClientRectangle.Y, 800, ClientRectangle.Height);
            SortPD_1.ShowStr = "AAAA的颗粒[尺寸<=1的颗粒]";
            SortPD_1.Size_Min = 0;
            SortPD_1.Size_Max = 1;

            SortParticleDistribution SortPD_2 = new SortParticleDistribution();
            SortPD_2.RectF = new RectangleF(ClientRectangle.X, ClientRectangle.Y, 800, ClientRectangle.Height);
            SortPD_2.ShowStr = "BBBBB的颗粒[尺寸<2的颗粒]";
            SortPD_2.Size_Min = 0; SortPD_2.Size_Max = 1;

            SortParticleDistribution SortPD_3 = new SortParticleDistribution();
            SortPD_3.RectF = new RectangleF(ClientRectangle.X, ClientRectangle.Y, 800, ClientRectangle.Height);
            SortPD_3.ShowStr = "CCCCC的颗粒[尺寸<3的颗粒]";
            SortPD_3.Size_Min = 0; SortPD_3.Size_Max = 1;

            // Each particle is cloned into at most one column, so the source list is left as it
            // is.
            foreach (DParticle dp in m_list_baseobject)
            {
                // Bands: up to 1 goes to the first column, above 1 up to 1.5 to the second, above
                // 1.5 up to 2 to the third; particles above 2 are in no column and are not drawn.
                if (dp.Zoom_DisPlayMultiplier <= 1)
                {
                    DParticle newDP = dp.Clone() as DParticle;
                    newDP.Rect = newDP.GetRectFromDSegment();
                    SortPD_1.List_DParticle.Add(newDP);
                }
                if (dp.Zoom_DisPlayMultiplier > 1 && dp.Zoom_DisPlayMultiplier <= 1.5)
                {
                    DParticle newDP = dp.Clone() as DParticle;
                    newDP.Rect = newDP.GetRectFromDSegment();
                    SortPD_2.List_DParticle.Add(newDP);
                }
                if (dp.Zoom_DisPlayMultiplier > 1.5 && dp.Zoom_DisPlayMultiplier <= 2)
                {
                    DParticle newDP = dp.Clone() as DParticle;
                    newDP.Rect = newDP.GetRectFromDSegment();
                    SortPD_3.List_DParticle.Add(newDP);
                }
            }

            // Heights come from each column's contents; each later column starts 10 pixels above
            // the bottom of the one before it, since the ClientRectangle Y added here is 0.
            // Example: first column height 300 puts the second at Y 290.
            SortPD_1.RectF = new RectangleF(SortPD_1.RectF.X, SortPD_1.RectF.Y, SortPD_1.RectF.Width, SortPD_1.GetSortGridHeight());
            SortPD_2.RectF = new RectangleF(SortPD_2.RectF.X, SortPD_1.RectF.Y + SortPD_1.RectF.Height + SortPD_2.RectF.Y - 10, SortPD_2.RectF.Width, SortPD_2.GetSortGridHeight());
            SortPD_3.RectF = new RectangleF(SortPD_3.RectF.X, SortPD_2.RectF.Y + SortPD_2.RectF.Height + SortPD_3.RectF.Y - 10, SortPD_3.RectF.Width, SortPD_3.GetSortGridHeight());

            // Both lists are cleared together so the live list and the snapshot stay
            // index-parallel.
            m_list_sortparticledistribution.Clear();
            m_old_list_sortparticledistribution.Clear();

            m_list_sortparticledistribution.Add(SortPD_1);
            m_list_sortparticledistribution.Add(SortPD_2);
            m_list_sortparticledistribution.Add(SortPD_3);
            #region 颗粒排序
            // Sorting uses the current zoom factor, and it has to run before the snapshot below so
            // the snapshot matches what is drawn at this zoom.
            SortPD_1.SortDParticle(m_f_zoom_record);
            SortPD_2.SortDParticle(m_f_zoom_record);
            SortPD_3.SortDParticle(m_f_zoom_record);

            #endregion
            foreach (SortParticleDistribution spd in m_list_sortparticledistribution)
            {
                // The snapshot is taken from the sorted columns and its particle rectangles are
                // rebuilt from their segments, giving the base that each wheel step scales from.
                SortParticleDistribution spd_old = spd.Clone() as SortParticleDistribution;
                m_old_list_sortparticledistribution.Add(spd_old);
                foreach (DParticle dp in spd_old.List_DParticle)
                {
                    dp.Rect = dp.GetRectFromDSegment();
                }
            }
            #endregion
        }

        /// <summary>
        /// Makes a colour from a generator seeded with the current tick count; each component is 0
        /// to 254, and when the first two add up to more than 400 the third becomes their excess,
        /// e.g. 220 + 230 gives 50.
        /// </summary>
        public Color GetRandomColor()
        {
            int iRoot = 0;
            Random RandomNum_First = new Random((int)DateTime.Now.Ticks);//(DateTime.Now.Ticks)库中的Ticks是指从0001-1-1 00:00：00:000到现在的总Ticks
            iRoot = RandomNum_First.Next(255);
            int refreshRoot = 0;
            refreshRoot = RandomNum_First.Next(255);
            int refreshSencoRoot = 0;
            refreshSencoRoot = RandomNum_First.Next(255);
            if (iRoot + refreshRoot > 400)
            {
                refreshSencoRoot = iRoot + refreshRoot - 400;
            }
            refreshSencoRoot = refreshSencoRoot > 255 ? 255 : refreshSencoRoot;
            return Color.FromArgb(iRoot, refreshRoot, refreshSencoRoot);
        }

        /// <summary>
        /// Builds a test particle of height one-pixel rows starting at (x, y); for each row, one
        /// random choice either moves the left edge right and widens by the same amount, or moves
        /// it left and narrows, by a random 0 to r-1 step.
        /// </summary>
        public DParticle GetRondemDParticle(int x, int y, int width, int height, int r)
        {
            DParticle dp = new DParticle();
            Random randomNum_1 = new Random((int)DateTime.Now.Ticks);
            for (int i = 0; i < height; i = i + 1)
            {
                DSegment ds = new DSegment();
                ds.Color = GetRandomColor();

                int make_1 = randomNum_1.Next(2);
                if (make_1 == 0)
                {
                    // Adding k to both x and width shifts the right edge by 2k; the other branch
                    // shifts it by -2k.
                    int make_2 = randomNum_1.Next(r);
                    x = x + make_2;
                    width =  width + make_2;
                }
                else
                {
                    int make_2 = randomNum_1.Next(r);
                    x = x - make_2;
                    width = width - make_2;
                }
                ds.Rect = new Rectangle(x, y + i, width, 1);
                dp.DSegments.Add(ds);
            }
            return dp;
        }

        /// <summary>
        /// Makes the control paint itself fully in OnPaint with double buffering, so the many
        /// particle redraws on each mouse move do not flicker.
        /// </summary>
        public void SetDoubleBufferByIsDraw()
        {
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserMouse, true);
        }

        #endregion

        #region 重写画图操作
        /// <summary>
        /// Draws in layers: column backgrounds and borders, pending zoom geometry, particles, the
        /// selection box, then column labels last so they stay on top of particles.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            #region 画颗粒

            foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
            {
                Brush whitebrush = Brushes.White;
                e.Graphics.FillRectangle(whitebrush, sp.RectF);
                // Each column gets a 3-pixel solid border on all four sides in the column colour.
                ControlPaint.DrawBorder(e.Graphics, Rectangle.Round(sp.RectF), m_c_ColumnRectangleColor, 3, ButtonBorderStyle.Solid,
                                               m_c_ColumnRectangleColor, 3, ButtonBorderStyle.Solid, m_c_ColumnRectangleColor
                                               , 3, ButtonBorderStyle.Solid, m_c_ColumnRectangleColor, 3, ButtonBorderStyle.Solid);
            }

            // After a wheel step the segments have been scaled but the particle outline, hit-test
            // path and small rectangle are stale; they are rebuilt here once and the flag is
            // cleared.
            if (m_f_widthandheight_js != 0)
            {
                foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                {
                    foreach (DParticle dp in sp.List_DParticle)
                    {
                        dp.Rect = dp.GetRectFromDSegment();
                        dp.GPath = dp.GetRegionFromDSegments();
                        dp.SmallRect = dp.GetSmallRectangleFromRect();
                    }
                }
                m_f_widthandheight_js = 0;
            }


            foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
            {
                foreach (DParticle dp in sp.List_DParticle)
                {
                    // Particles marked "删除" stay in their column but are not drawn; undo can bring
                    // them back by restoring the old Operator.
                    if(dp.Operator !="删除")
                        dp.OnPaint(e);
                }
            }

            // The selection box is drawn only while a drag is in progress and its size is
            // positive, with a blue outline over a SkyBlue fill at alpha 50.
            if (m_is_multiselect_onpaint == true)
            {
                if (m_is_multiselect_rectangle == true && m_multiselect_rect.Width > 0 && m_multiselect_rect.Height > 0)
                {
                    Graphics graphics_rect = e.Graphics;
                    graphics_rect.DrawRectangle(Pens.Blue, m_multiselect_rect.X, m_multiselect_rect.Y,
                        m_multiselect_rect.Width, m_multiselect_rect.Height);

                    SolidBrush solidBrushblue_rect = new SolidBrush(Color.FromArgb(50, Color.SkyBlue));
                    graphics_rect.FillRectangle(solidBrushblue_rect, m_multiselect_rect.X, m_multiselect_rect.Y,
                                       m_multiselect_rect.Width, m_multiselect_rect.Height);
                    solidBrushblue_rect.Dispose();
                }

                if (m_is_multiselect_ellipse == true && m_multiselect_rect.Width > 0 && m_multiselect_rect.Height > 0)
                {
                    Graphics graphics_ellipse = e.Graphics;
                    graphics_ellipse.DrawEllipse(Pens.Blue, m_multiselect_rect.X, m_multiselect_rect.Y,
                        m_multiselect_rect.Width, m_multiselect_rect.Height);

                    SolidBrush solidBrushblue_ellipse = new SolidBrush(Color.FromArgb(50, Color.SkyBlue));
                    graphics_ellipse.FillEllipse(solidBrushblue_ellipse, m_multiselect_rect.X, m_multiselect_rect.Y,
                        m_multiselect_rect.Width, m_multiselect_rect.Height);
                    solidBrushblue_ellipse.Dispose();
                }
            }


            foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
            {
                Brush whitebrush = Brushes.White;
                //显示分类标签
                string showstr = sp.ShowStr;
                // A new font is created and disposed for each column's label on every paint.
                Font font = new Font("宋体", 9);
                SizeF stringSize = e.Graphics.MeasureString(showstr, font);

                // The label sits at the column's top-right corner, 3 pixels in from the right
                // edge, on a half-transparent band (alpha 125) 3 pixels taller than the text.
                SolidBrush labelbrush = new SolidBrush(Color.FromArgb(125, m_c_ColumnRectangleColor));
                e.Graphics.FillRectangle(labelbrush,
                    sp.RectF.X + sp.RectF.Width - stringSize.Width - 3, sp.RectF.Y, stringSize.Width, stringSize.Height+3);
                labelbrush.Dispose();

                e.Graphics.DrawString(showstr, font
                    ,Brushes.Black, sp.RectF.X + sp.RectF.Width - stringSize.Width-3, sp.RectF.Y + 3);
                font.Dispose();
            }

            #endregion
        }

        /// <summary>
        /// Each wheel notch scales the live columns and segments by 0.1 of the snapshot size, so
        /// after n steps up from zoom 1 a size is the snapshot size times (1 + 0.1n); e.g. an
        /// 800-wide column becomes 880, then 960.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (m_f_zoom_record <= m_f_zoom_max)
                {
                    // Asks the next OnPaint to rebuild particle outlines from the scaled segments.
                    m_f_widthandheight_js = m_f_zoom_increment;
                    //画全部--方块框的尺寸调整
                    for (int SortPD_i = 0; SortPD_i < m_list_sortparticledistribution.Count(); SortPD_i++)
                    {
                        SortParticleDistribution sp = m_list_sortparticledistribution[SortPD_i];
                        SortParticleDistribution sp_old = m_old_list_sortparticledistribution[SortPD_i];
                        // Column width and height deltas are rounded to whole pixels by
                        // Convert.ToInt32, while positions stay fractional.
                        sp.RectF = new RectangleF(sp.RectF.X + sp_old.RectF.X * m_f_zoom_increment,
                           sp.RectF.Y + sp_old.RectF.Y * m_f_zoom_increment,
                           sp.RectF.Width + Convert.ToInt32(sp_old.RectF.Width * m_f_zoom_increment),
                           sp.RectF.Height + Convert.ToInt32(sp_old.RectF.Height * m_f_zoom_increment));
                        //根据颗粒位置，动态调整画布每个方格的大小
                        for (int dp_i = 0; dp_i < sp.List_DParticle.Count(); dp_i++)
                        {
                            DParticle dp = sp.List_DParticle[dp_i];
                            // Reads the snapshot at the same column and particle index, so the
                            // live list and snapshot must not have been reordered or resized since
                            // layout.
                            DParticle dp_old = m_old_list_sortparticledistribution[SortPD_i].List_DParticle[dp_i];

                            for (int seg_i = 0; seg_i < dp.DSegments.Count(); seg_i++)
                            {
                                DSegment ds = dp.DSegments[seg_i];
                                DSegment ds_old = dp_old.DSegments[seg_i];
                                ds.PenWidthAndHeight = ds.PenWidthAndHeight + ds_old.PenWidthAndHeight * m_f_zoom_increment;
                                ds.Rect = new RectangleF(ds.Rect.X + ds_old.Rect.X * m_f_zoom_increment,
                                    ds.Rect.Y + ds_old.Rect.Y * m_f_zoom_increment,
                                    ds.Rect.Width + ds_old.Rect.Width * m_f_zoom_increment,
                                    ds.Rect.Height + ds_old.Rect.Height * m_f_zoom_increment);
                            }

                            // Visibility by zoom is decided against the factor before this step is
                            // added, so a particle with multiplier 1.1 becomes visible on the step
                            // taken at 1.1, not on the step that reaches 1.1.
                            if (dp.Zoom_DisPlayMultiplier <= m_f_zoom_record)
                            {
                                dp.Zoom_DisPlay = true;
                            }
                            else
                            {
                                dp.Zoom_DisPlay = false;
                            }

                        }
                    }

                    m_f_zoom_record = m_f_zoom_record + m_f_zoom_increment;
                    // Rounding to one decimal place after each step keeps repeated 0.1 additions
                    // landing on exact tenths such as 1.1, 1.2.
                    m_f_zoom_record = float.Parse(m_f_zoom_record.ToString("#0.0"));

                    m_f_ruler_size = m_f_ruler_size + Convert.ToInt32(m_f_old_ruler_size * m_f_zoom_increment);
                    this.control_Ruler1.SetValue(m_f_ruler_size);
                }
            }
            else  //向下滚动
            {
                if (m_f_zoom_record >= m_f_zoom_min)
                {
                    // Same scaling as zooming in but with a negative step, so sizes shrink by 0.1
                    // of the snapshot size per notch.
                    m_f_widthandheight_js = -m_f_zoom_increment;

                    //向下滚动--颗粒框缩小
                    for (int SortPD_i = 0; SortPD_i < m_list_sortparticledistribution.Count(); SortPD_i++)
                    {
                        SortParticleDistribution sp = m_list_sortparticledistribution[SortPD_i];
                        SortParticleDistribution sp_old = m_old_list_sortparticledistribution[SortPD_i];
                        sp.RectF = new RectangleF(sp.RectF.X + sp_old.RectF.X * -m_f_zoom_increment,
                           sp.RectF.Y + sp_old.RectF.Y * -m_f_zoom_increment,
                           sp.RectF.Width + Convert.ToInt32(sp_old.RectF.Width * -m_f_zoom_increment),
                           sp.RectF.Height + Convert.ToInt32(sp_old.RectF.Height * -m_f_zoom_increment));

                        for (int dp_i = 0; dp_i < sp.List_DParticle.Count(); dp_i++)
                        {
                            DParticle dp = sp.List_DParticle[dp_i];
                            DParticle dp_old = m_old_list_sortparticledistribution[SortPD_i].List_DParticle[dp_i];


                            for (int seg_i = 0; seg_i < dp.DSegments.Count(); seg_i++)
                            {
                                DSegment ds = dp.DSegments[seg_i];
                                DSegment ds_old = dp_old.DSegments[seg_i];
                                ds.PenWidthAndHeight = ds.PenWidthAndHeight + ds_old.PenWidthAndHeight * -m_f_zoom_increment;
                                ds.Rect = new RectangleF(ds.Rect.X + ds_old.Rect.X * -m_f_zoom_increment,
                                   ds.Rect.Y + ds_old.Rect.Y * -m_f_zoom_increment,
                                   ds.Rect.Width + ds_old.Rect.Width * -m_f_zoom_increment,
                                   ds.Rect.Height + ds_old.Rect.Height * -m_f_zoom_increment);
                            }
                            if (dp.Zoom_DisPlayMultiplier <= m_f_zoom_record)
                            {
                                dp.Zoom_DisPlay = true;
                            }
                            else
                            {
                                dp.Zoom_DisPlay = false;
                            }

                        }
                    }
                    m_f_zoom_record = m_f_zoom_record - m_f_zoom_increment;
                    m_f_zoom_record = float.Parse(m_f_zoom_record.ToString("#0.0"));

                    m_f_ruler_size = m_f_ruler_size + Convert.ToInt32(m_f_old_ruler_size * -m_f_zoom_increment);
                    this.control_Ruler1.SetValue(m_f_ruler_size);
                }

            }
            // Repaints after every wheel event, including ones refused by the zoom limits.
            this.Invalidate();
        }

        /// <summary>
        /// On a left press, either starts a selection box from the press point (when a selection
        /// mode is on) or marks every particle as dragging from that point; the pan state is
        /// recorded in both cases.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)//实现鼠标左键按下
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Hand;
                if (m_is_multiselect_rectangle == true || m_is_multiselect_ellipse == true)
                {
                    m_multiselect_rect.Width = 0;
                    m_multiselect_rect.Height = 0;
                    m_is_multiselect_onpaint = true;
                    m_beforemultiselect_point = e.Location;
                }

                if (m_is_multiselect_onpaint == false)
                {
                    foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                    {
                        foreach (DParticle dp in sp.List_DParticle)
                        {
                            // All particles are marked, not just the one under the cursor, so the
                            // whole picture moves together in OnMouseMove.
                            dp.IsDragging = true;
                            dp.DraggingPoint = e.Location;
                        }
                    }
                }
                m_isDrag = true;
                m_beforedrag_pointf = e.Location;
            }

            this.Invalidate();
        }

        /// <summary>
        /// Left release ends a box selection or a drag and pins the X-ray display of the particle
        /// under the cursor; every release then resets the context menu, and a right release over a
        /// shown or selected particle enables it and reports that particle's SEM position and grey
        /// level.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) //实现鼠标放开
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Default;
                if (m_is_multiselect_onpaint == true)
                {
                    if (m_multiselect_rect.Width > 0 && m_multiselect_rect.Height > 0)
                    {
                        GraphicsPath gpath_rect = new GraphicsPath();

                        if (m_is_multiselect_ellipse == true)
                            gpath_rect.AddEllipse(m_multiselect_rect);
                        else
                            gpath_rect.AddRectangle(m_multiselect_rect);
                        // Flatten turns the ellipse curves into straight segments so PathPoints
                        // holds a polygon for WhetherInRange.
                        gpath_rect.Flatten();

                        foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                        {
                            foreach (DParticle dp in sp.List_DParticle)                         
                            {
                                // Hidden ("不显示") and deleted ("删除") particles cannot be selected;
                                // a particle is selected if any one of its outline points lies
                                // inside the box.
                                if (dp.Operator != "不显示" && dp.Operator != "删除")
                                {
                                    PointF[] ptfs = dp.GPath.PathPoints;
                                    for (int dp_i = 0; dp_i < ptfs.Count(); dp_i++)
                                    {
                                        if (WhetherInRange(gpath_rect.PathPoints, ptfs[dp_i])== true)
                                        {
                                            dp.Operator = "选择";
                                        }                                        
                                    }
                                }
                            }
                        }
                        gpath_rect.Dispose();
                    }

                    m_multiselect_rect.Width = 0;
                    m_multiselect_rect.Height = 0;
                    m_is_multiselect_onpaint = false;
                    // The selection is sent even when the box had no size and nothing changed.
                    SelectParticleListSendToReportFrame();
                }

                // Runs in the same release right after a box selection too, because the flag was
                // just cleared above.
                if (m_is_multiselect_onpaint == false)
                {
                    foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                    {
                        foreach (DParticle dp in sp.List_DParticle)
                        {
                            if (dp.IsDragging)//释放鼠标
                            {
                                dp.IsSelect = false;
                                dp.IsDragging = false;//松开鼠标
                                dp.DraggingPoint = Point.Empty;
                            }
                        }
                    }

                    m_isDrag = false;

                    #region 鼠标移到颗粒上面，XRAY提示谱线图
                    // m_isDrag was just set false, so this block runs on each left release: only
                    // the particle under the cursor is marked "选定显示XRAY", which keeps OnMouseMove
                    // from hiding its table.
                    if (m_isDrag == false)
                    {
                        foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                        {
                            foreach (DParticle dp in sp.List_DParticle)
                            {
                                PointF[] dsptfs_pf = dp.GPath.PathPoints;
                                if (WhetherInRange(dsptfs_pf, new Point(e.X, e.Y)))
                                {
                                    dp.Operator_ShowXRay = "选定显示XRAY";
                                }
                                else
                                {
                                    dp.Operator_ShowXRay = "不显示XRAY";
                                }
                            }
                        }
                    }
                    #endregion                    
                }
            }
            // Clears Tag and disables all five menu items on every release, so a menu shown away
            // from a particle offers nothing usable.
            CMenuStrip.Items[0].Tag = "";
            CMenuStrip.Items[0].Enabled = false;
            CMenuStrip.Items[1].Tag = "";
            CMenuStrip.Items[1].Enabled = false;
            CMenuStrip.Items[2].Tag = "";
            CMenuStrip.Items[2].Enabled = false;
            CMenuStrip.Items[3].Tag = "";
            CMenuStrip.Items[3].Enabled = false;
            CMenuStrip.Items[4].Tag = "";
            CMenuStrip.Items[4].Enabled = false;
            if (e.Button == MouseButtons.Right)
            {
                foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                {
                    foreach (DParticle dp in sp.List_DParticle)
                    {
                        if (WhetherInRange(dp.GPath.PathPoints, e.Location))
                        {
                            // Only particles shown or selected enable the menu; Items[0] keeps the
                            // particle in Tag for the click handlers, and Items[1] text becomes
                            // the toggle matching its state.
                            if (dp.Operator == "显示" || dp.Operator == "选择")
                            {                                
                                CMenuStrip.Items[0].Enabled = true;
                                CMenuStrip.Items[0].Tag = dp;
                                CMenuStrip.Items[1].Enabled = true;
                                if (dp.Operator == "选择")
                                {
                                    CMenuStrip.Items[1].Text = "取消颗粒选择";
                                }
                                else
                                {
                                    CMenuStrip.Items[1].Text = "选择颗粒";
                                }
                                CMenuStrip.Items[2].Enabled = true;
                                CMenuStrip.Items[3].Enabled = true;
                                // Moving the SEM is offered only while no move thread is flagged
                                // busy.
                                if (m_mythread_state == false)
                                    CMenuStrip.Items[4].Enabled = true;
                                else
                                    CMenuStrip.Items[4].Enabled = false;
                                //显示右键左下角XY值
                                Point oldBSECoord = m_OTSIncAReportFun.GetOTSPointFromOld_list_sortparticledistribution(dp.CLRFieldID, dp.CLRTagID, this);
                                Point newSEMCoord = m_OTSIncAReportFun.ChangeOTSToSemCoord(oldBSECoord);
                                m_sem_mouse_now_point = newSEMCoord;
                                m_str_mouseshow_left = "视域位置:" + newSEMCoord.X.ToString() + ":" + newSEMCoord.Y.ToString();
                                Graphics g = Graphics.FromHwnd(Handle);
                                IntPtr dc1 = g.GetHdc();
                                uint Z = 0;
                                try
                                {
                                    // A failed pixel read is ignored and leaves Z at 0, which
                                    // reports grey level 0.
                                    Z = OTSIncAReportGraph.Class.DrawFuncation.GetPixel(dc1, e.X, e.Y);
                                }
                                catch
                                {
                                }
                                g.ReleaseHdc(dc1);
                                g.Dispose();
                                // The pixel value is unpacked with red in the low byte, green in
                                // the next and blue in the third; only red is reported as the grey
                                // level.
                                Color cc = Color.FromArgb((int)(Z & 0x000000FF), (int)(Z & 0x0000FF00) >> 8, (int)(Z & 0x00FF0000) >> 16);
                                m_str_mouseshow_right = "灰度#" + cc.R.ToString();
                                string msg = m_str_mouseshow_right + "|" + m_str_mouseshow_left;
                                if (null != m_sec) m_sec.SendCall("排序图", "", msg);
                                // Clearing the left text makes the next mouse move show the plain
                                // mouse position again.
                                m_str_mouseshow_left = "";
                            }
                        }
                    }
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Updates the selection box during a box drag; otherwise handles hover highlight and
        /// X-ray, moves dragged particles, pans the columns, and always sends the cursor position
        /// and grey level.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) //实现鼠标移动
        {
            #region 框选颗粒
            if (m_is_multiselect_onpaint == true)
            {
                //1.1_正常情况--当鼠标位置在原点之后的位置（即选位置）
                if (e.Location.X > m_beforemultiselect_point.X && e.Location.Y > m_beforemultiselect_point.Y)
                {
                    m_multiselect_rect = new RectangleF(m_beforemultiselect_point,
                        new SizeF(e.Location.X - m_beforemultiselect_point.X, e.Location.Y - m_beforemultiselect_point.Y));
                }

                //1.2_当鼠标位置在原点之前的位置（即框选位置）
                if (e.Location.X < m_beforemultiselect_point.X && e.Location.Y < m_beforemultiselect_point.Y)
                {
                    PointF newStartPoint = new PointF(e.Location.X, e.Location.Y);
                    m_multiselect_rect = new RectangleF(newStartPoint, new SizeF(m_beforemultiselect_point.X - e.Location.X,
                        m_beforemultiselect_point.Y - e.Location.Y));
                }

                //1.3_当鼠标位置在原点Y之前和X之后的位置（即右上位置）
                if (e.Location.X > m_beforemultiselect_point.X && e.Location.Y < m_beforemultiselect_point.Y)
                {
                    PointF newStartPoint = new PointF(m_beforemultiselect_point.X, e.Location.Y);
                    PointF newEndPoint = new PointF(e.Location.X, m_beforemultiselect_point.Y);
                    m_multiselect_rect = new RectangleF(newStartPoint, new SizeF(newEndPoint.X - newStartPoint.X,
                         newEndPoint.Y - newStartPoint.Y));
                }

                //1.4_当鼠标位置在原点Y之后和X之前的位置（即左下位置）
                if (e.Location.X < m_beforemultiselect_point.X && e.Location.Y > m_beforemultiselect_point.Y)
                {
                    PointF newStartPoint = new PointF(e.Location.X, m_beforemultiselect_point.Y);
                    PointF newEndPoint = new PointF(m_beforemultiselect_point.X, e.Location.Y);
                    m_multiselect_rect = new RectangleF(newStartPoint, new SizeF(newEndPoint.X - newStartPoint.X,
                         newEndPoint.Y - newStartPoint.Y));
                }
            }
            #endregion
            if (m_is_multiselect_onpaint == false)
            {
                foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                {
                    foreach (DParticle dp in sp.List_DParticle)
                    {
                        // The hit test runs against each particle's GPath, so GPath must be
                        // current; OnPaint and drag below keep it rebuilt after geometry changes.
                        if (WhetherInRange(dp.GPath.PathPoints, e.Location))
                        {
                            #region 鼠标移到颗粒上面，颗粒颜色显示变亮
                            // Only particles with Operator "显示" highlight and show their X-ray;
                            // selected ones do not.
                            if (dp.Operator == "显示")
                            {
                                dp.IsMouseMove = true;
                                ShowXRay(dp);
                            }
                            #endregion
                        }
                        else
                        {
                            dp.IsMouseMove = false;
                            // Moving off a particle hides the table unless that particle was
                            // pinned by a left click.
                            if (dp.Operator_ShowXRay != "选定显示XRAY")
                            {
                                HideXRay(dp);
                            }
                        }
                        if (dp.IsDragging)//当鼠标左键按住后，所有图形跟着鼠标移动
                        {
                            foreach (DSegment ds in dp.DSegments)
                            {
                                // Each segment moves by the distance since the particle's own last
                                // drag point, which is then updated so the next move applies only
                                // the new delta.
                                ds.Rect = new RectangleF(ds.Rect.X + e.X - dp.DraggingPoint.X, ds.Rect.Y + e.Y - dp.DraggingPoint.Y, ds.Rect.Width, ds.Rect.Height);
                                ds.DraggingPoint = e.Location;
                            }
                            dp.DraggingPoint = e.Location;
                            // Outline, hit-test path and small rectangle are rebuilt after moving
                            // so hit tests and painting match the new position.
                            dp.Rect = dp.GetRectFromDSegment();
                            dp.GPath = dp.GetRegionFromDSegments();
                            dp.SmallRect = dp.GetSmallRectangleFromRect();
                        }
                    }
                }

                #region 鼠标左键拖动图像 相对于前一次
                // Columns pan by the same deltas as the particles, keeping particles inside their
                // column backgrounds.
                if (m_isDrag)
                {
                    foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                    {
                        sp.RectF = new RectangleF(sp.RectF.Location.X + e.X - m_beforedrag_pointf.X,
                            sp.RectF.Location.Y + e.Y - m_beforedrag_pointf.Y, sp.RectF.Width, sp.RectF.Height);
                    }
                    m_beforedrag_pointf = e.Location;
                }
                #endregion
            }

            #region 显示鼠标位置和灰度信息
            if (m_str_mouseshow_left == "")
            {
                // Position is given relative to m_backrectf, which is the client origin unless
                // changed.
                Point status_point = new Point(Convert.ToInt32(e.X - m_backrectf.X), Convert.ToInt32(e.Y - m_backrectf.Y));
                m_str_mouseshow_left = "鼠标位置:" + status_point.X.ToString() + ":" + status_point.Y.ToString();
            }

            Graphics g = Graphics.FromHwnd(Handle);
            IntPtr dc1 = g.GetHdc();
            uint Z = 0;
            try
            {
                Z = OTSIncAReportGraph.Class.DrawFuncation.GetPixel(dc1, e.X, e.Y);
            }
            catch
            {}
            g.ReleaseHdc(dc1);
            g.Dispose();
            Color cc = Color.FromArgb((int)(Z & 0x000000FF), (int)(Z & 0x0000FF00) >> 8, (int)(Z & 0x00FF0000) >> 16);
            m_str_mouseshow_right = "灰度#" + cc.R.ToString();
            string msg = m_str_mouseshow_right + "|" + m_str_mouseshow_left;
            // Sent on every mouse move, so the host status line tracks the pointer continuously.
            if (null != m_sec)  m_sec.SendCall("排序图", "", msg);
            m_str_mouseshow_left = "";
            #endregion
            this.Invalidate();
        }
        #endregion
        #region 颗粒右键菜单功能
        /// <summary>
        /// Worker thread that moves the SEM stage; a finished thread is replaced in the menu
        /// handler because a stopped Thread cannot be started again.
        /// </summary>
        private Thread m_mythread;
        /// <summary>
        /// Busy flag set while Thread_GO runs; OnMouseUp reads it to enable or disable the move-SEM
        /// item.
        /// </summary>
        private bool m_mythread_state;
        /// <summary>
        /// SEM coordinates of the last right-clicked particle; stays (0,0) until then, and the move
        /// handler refuses to start with a zero coordinate.
        /// </summary>
        private Point m_sem_mouse_now_point = new Point();
        /// <summary>
        /// Runs off the UI thread: connects, moves the stage to the point passed to Start if the
        /// connection succeeded, then disconnects, with pauses in between, and clears the busy flag
        /// only after the final one-second wait.
        /// </summary>
        private void Thread_GO(object in_obj)
        {
            if (m_mythread_state == false)
            {
                m_mythread_state = true;

                // The argument is always the Point passed by ToolStripMenuItem_movesempoint_Click.
                Point point_endpoint = (Point)in_obj;
                m_OTSIncAReportFun.Connection_ForDrawDistrbutionSortImage();//连接
                Thread.Sleep(500);
                if (m_OTSIncAReportFun.m_SEMConnectionState)
                {
                    m_OTSIncAReportFun.MoveSemToPointXY_ForDrawDistrbutionSortImage(point_endpoint.X, point_endpoint.Y);
                }
                Thread.Sleep(500);
                m_OTSIncAReportFun.DisConnectSEM_ForDrawDistrbutionSortImage();
                Thread.Sleep(1000);
                m_mythread_state = false;
            }
        }

        /// <summary>
        /// Fetches the particle's search and analysis X-ray data and its standard name, fills the
        /// table at the bottom of the control and shows it.
        /// </summary>
        private void ShowXRay(DParticle in_dparticle)
        {
            uint[] search_xray;
            uint[] analysis_xray;
            int xray_id;
            m_OTSIncAReportFun.GetXrayByParticleTagIDAndFieldID_ForDrawDistrbutionImageAndBSE(in_dparticle.CLRTagID, in_dparticle.CLRFieldID, out search_xray,out analysis_xray, out xray_id);
            string gooddbname = "";
            string goodname = "";
            OTSSysSTDMgrClass sysstdmgrclr = new OTSSysSTDMgrClass();
            // STDTypeID below 1000 is looked up as a built-in standard, 1000 to 9999 and 10000 and
            // above both in the user standard library of the working sample, with a different
            // library label for each range.
            if (in_dparticle.STDTypeID < 1000)
            {
                goodname = sysstdmgrclr.GetEnumSTDNameInSTDID(in_dparticle.STDTypeID);
                gooddbname = "默认标准库";
            }
            else if (in_dparticle.STDTypeID >= 1000 && in_dparticle.STDTypeID < 10000)
            {
                goodname = sysstdmgrclr.GetUserSTDNameInSTDId(m_OTSIncAReportFun.m_COTSReportProjFileMgrClr.
                      GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample(), in_dparticle.STDTypeID);
                gooddbname = "用户定义标准库";
            }
            else if (in_dparticle.STDTypeID >= 10000)
            {
                goodname = sysstdmgrclr.GetUserSTDNameInSTDId(m_OTSIncAReportFun.m_COTSReportProjFileMgrClr.
                    GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample(), in_dparticle.STDTypeID);

                if (gooddbname == "") gooddbname = "系统标准库";
            }
            // Hiding before setting values and showing after makes the table redraw with the new
            // spectra.
            control_XRayTable1.Visible = false;
            control_XRayTable1.SetXRayShowLineValue(search_xray, analysis_xray);
            control_XRayTable1.GoodName = goodname + "(" + in_dparticle.STDTypeID.ToString() + ")";
            control_XRayTable1.STDName = gooddbname;
            control_XRayTable1.Visible = true;
            // Remembered so HideXRay only hides the table when the pointer leaves this same
            // particle.
            m_move_dparticle = in_dparticle;
            // Refresh paints at once rather than waiting for Invalidate, so the table and
            // highlight appear during the hover.
            this.Refresh();
        }

        private void HideXRay(DParticle in_dparticle)
        {
            // Nothing to hide until some particle has been shown.
            if (m_move_dparticle == null) return;
            if (m_move_dparticle.ID == in_dparticle.ID)
            {
                control_XRayTable1.Visible = false;
            }
        }
        #endregion

        #region 颗粒右键菜单二级菜单--方法
        private void SelectParticleListSendToReportFrame() //选择颗粒发送包体在获取主程序选择颗粒信息
        {
            // The helper builds the selected list; it is sent to the host as a "选择颗粒" message.
            List<COTSParticleClr> coTSParticleClrs = m_OTSIncAReportFun.GetSelectedParticleList_ForDrawDistrbutionSortImage();
            m_sec.SendCall("选择颗粒", "", "",coTSParticleClrs);
        }

        /// <summary>
        /// Marks as "选择" every shown particle whose tag ID and field ID both match an entry of the
        /// given list; a null or empty list changes nothing, and the control is not repainted here.
        /// </summary>
        public void SetSelectParticle(List<COTSParticleClr> in_list_cotsparticleclr)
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
                foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                {
                    foreach (DParticle dp in sp.List_DParticle)
                    {
                        if (dp.Operator == "显示")
                        {
                            for (int inCLRi = 0; inCLRi < in_list_cotsparticleclr.Count; inCLRi++)
                            {
                                if (in_list_cotsparticleclr[inCLRi].GetTagId() == dp.CLRTagID && in_list_cotsparticleclr[inCLRi].GetFieldId() == dp.CLRFieldID)
                                {
                                    dp.Operator = "选择";
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds the image from new grid rows without storing them in the helper first, unlike
        /// SetCGridDataClr.
        /// </summary>
        public void Control_DrawDistrbutionSortImage_ByQuery(List<CGridDataClr> in_list_cgriddataclr)
        {
            m_OTSIncAReportFun.GetDistrbutionSortimage_ByQuery(in_list_cgriddataclr);
        }

        #region 实用函数
        #region 判断点是否在列表内
        /// <summary>
        /// 判断点是否在列表内
        /// </summary>
        /// <param name="inPoints">一个GraphicsPath中的PathPoints内的点数组（封闭的点序列）</param>
        /// <param name="WhetherPoint">所判断的点</param>
        /// <returns></returns>
        private Boolean WhetherInRange(PointF[] inPoints, Point WhetherPoint)
        {
            Boolean isInRange = false;
            GraphicsPath gPath = new GraphicsPath();
            //Region 对象表示由矩形坐标和路径的内部组成的图形界面的部分。 Region 以类似于位图的方式使用 使您可以填充、检验和裁剪复杂形状。
            Region gRegion = new Region();

            gPath.Reset();

            gPath.AddPolygon(inPoints);
            gRegion.MakeEmpty();
            gRegion.Union(gPath);

            isInRange = gRegion.IsVisible(WhetherPoint);
            gPath.Dispose();
            gRegion.Dispose();

            return isInRange;
        }

        /// <summary>
        /// 判断点是否在列表内
        /// </summary>
        /// <param name="inPoints">一个GraphicsPath中的PathPoints内的点数组（封闭的点序列）</param>
        /// <param name="WhetherPoint">所判断的点</param>
        /// <returns></returns>
        private Boolean WhetherInRange(PointF[] inPoints, PointF WhetherPoint)
        {
            Boolean isInRange = false;
            GraphicsPath gPath = new GraphicsPath();
            //Region 对象表示由矩形坐标和路径的内部组成的图形界面的部分。 Region 以类似于位图的方式使用 使您可以填充、检验和裁剪复杂形状。
            Region gRegion = new Region();

            gPath.Reset();

            gPath.AddPolygon(inPoints);
            gRegion.MakeEmpty();
            gRegion.Union(gPath);

            isInRange = gRegion.IsVisible(WhetherPoint);
            gPath.Dispose();
            gRegion.Dispose();

            return isInRange;
        }
        #endregion
        /// <summary>
        /// 恢复上一步操作
        /// </summary>
        public void ReDo()
        {
            // The index must stay below Count - 1 so that index + 1 is a valid entry.
            if (m_list_historyapolygon.Count() < 1 || m_operator_currentid >= m_list_historyapolygon.Count - 1) return;
            HistoryApolygon ha = m_list_historyapolygon[m_operator_currentid + 1];
            foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
            {
                foreach (DParticle dp in sp.List_DParticle)
                {
                    if (ha.APolygonID == dp.ID)
                    {
                        dp.Operator = ha.Operator;
                    }
                }
            }
            m_operator_currentid++;
        }

        /// <summary>
        /// 撤销上一步操作
        /// </summary>
        public void UnDo()
        {
            if (m_list_historyapolygon.Count() < 1 || m_operator_currentid < 0) return;
            HistoryApolygon ha = m_list_historyapolygon[m_operator_currentid];
            foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
            {
                foreach (DParticle dp in sp.List_DParticle)
                {
                    if (ha.APolygonID == dp.ID)
                    {
                        dp.Operator = ha.OldOperator;
                    }
                }
            }
            m_operator_currentid--;
        }

        /// <summary>
        /// 显示比尺
        /// </summary>
        public void ShowRulerControl()
        {
            control_Ruler1.Visible = !control_Ruler1.Visible;
        }

        /// <summary>
        /// 显示比尺
        /// </summary>
        public void ShowRulerControl(bool b_show)
        {
            control_Ruler1.Visible =b_show;
        }

        /// <summary>
        /// 颗粒轮廓显示
        /// </summary>
        /// <param name="in_b"></param>
        public void ShowMode(Boolean in_b)
        {
            if (in_b == false)
            {
                foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                {
                    foreach (DParticle dp in sp.List_DParticle)
                    {
                        foreach (DSegment ds in dp.DSegments)
                        {
                            ds.ShowMode = "绘点";
                        }
                    }
                }
            }
            else
            {
                foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
                {
                    foreach (DParticle dp in sp.List_DParticle)
                    {
                        foreach (DSegment ds in dp.DSegments)
                        {
                            ds.ShowMode = "绘线";
                        }
                    }
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// 根据尺寸排序颗粒
        /// </summary>
        ///<param name="in_list_baseobject">要排序的列表</param>
        ///<param name="str_sort">排序类型</param>
        public void SortDParticleBySize(List<BaseObject> in_list_baseobject, string str_sort)
        {
            //先把原始数据拷贝下来
            List<DParticle> new_list_baseobject = new List<DParticle>();
            foreach (DParticle dp in in_list_baseobject)
            {
                DParticle new_dp = dp.Clone() as DParticle;
                new_list_baseobject.Add(new_dp);
            }

            // The list is cleared here and refilled below, so callers holding the list see it
            // change in place.
            in_list_baseobject.Clear();

            if (str_sort == "从小到大")
            {
                for (int i = 0, count = new_list_baseobject.Count(); i < count; i++)
                {
                    float float_min_diameter = 10000000;
                    DParticle min_DP = new DParticle();
                    foreach (DParticle dp in new_list_baseobject)
                    {
                        dp.FSize = dp.GetSizeFormSegmentsAllWidth();
                        // Strict comparison keeps the first particle found among equal sizes.
                        if (float_min_diameter > dp.FSize)
                        {
                            float_min_diameter = dp.FSize;
                            min_DP = dp;
                        }
                    }

                    new_list_baseobject.Remove(min_DP);
                    in_list_baseobject.Add(min_DP);
                }
            }
            else if (str_sort == "从大到小")
            {
                for (int i = 0, count = new_list_baseobject.Count(); i < count; i++)
                {
                    float float_max_diameter = 0;
                    DParticle max_DP = new DParticle();
                    foreach (DParticle dp in new_list_baseobject)
                    {
                        dp.FSize = dp.GetSizeFormSegmentsAllWidth();
                        if (float_max_diameter < dp.FSize)
                        {
                            float_max_diameter = dp.FSize;
                            max_DP = dp;
                        }
                    }

                    new_list_baseobject.Remove(max_DP);
                    // In the descending branch each particle's rectangle is also rebuilt from its
                    // segments before it is added.
                    max_DP.Rect = max_DP.GetRectFromDSegment();
                    in_list_baseobject.Add(max_DP);
                }
            }
        }

        /// <summary>
        /// 根据尺寸排序颗粒(从大到小)
        /// </summary>
        public void SortApolygonBySize_FromBigToSmall()
        {
            SortDParticleBySize(m_list_baseobject, "从大到小");
            m_f_zoom_increment = 0.1F;
            m_f_widthandheight_js = 0;
            m_f_zoom_record = 1F;
            m_f_ruler_size = 100;
            this.ClassifyDParticleGrid();            
        }

        /// <summary>
        /// 根据尺寸排序颗粒(从小到大)
        /// </summary>
        public void SortApolygonBySize_FromSmallToBig()
        {
            SortDParticleBySize(m_list_baseobject, "从小到大");
            m_f_zoom_increment = 0.1F;
            m_f_widthandheight_js = 0;
            m_f_zoom_record = 1F;
            m_f_ruler_size = 100;
            this.ClassifyDParticleGrid();            
        }

        public void test_selected()
        {
            // Fetches the selected list and drops the result.
            m_OTSIncAReportFun.GetSelectedParticleList_ForDrawDistrbutionSortImage();
        }

        /// <summary>
        /// 矩形框选
        /// </summary>
        public void MultiSelect_Rectangle()
        {
            #region 框选
            if (m_is_multiselect_ellipse == true)
            {
                m_is_multiselect_ellipse = false;
            }
            m_is_multiselect_rectangle = true;
            #endregion
        }
        /// <summary>
        /// 椭圆框选
        /// </summary>
        public void MultiSelect_Ellipse()
        {
            #region 框选
            if (m_is_multiselect_rectangle == true)
            {
                m_is_multiselect_rectangle = false;
            }
            m_is_multiselect_ellipse = true;
            #endregion
        }
        /// <summary>
        /// 禁用框选
        /// </summary>
        public void MultiSelect_Ban()
        {
            #region 框选
            m_is_multiselect_ellipse = false;
            m_is_multiselect_rectangle = false;
            #endregion
        }
        /// <summary>
        /// Swaps "显示" and "选择" on every particle, leaving other states such as "删除" as they are,
        /// then sends the new selection and repaints.
        /// </summary>
        public void ReverSeSelection()
        {
            foreach (SortParticleDistribution sp in m_list_sortparticledistribution)
            {
                foreach (DParticle dp in sp.List_DParticle)
                {
                    if ("显示" == dp.Operator)
                    {
                        dp.Operator = "选择";
                    }
                    else if ("选择" == dp.Operator)
                    {
                        dp.Operator = "显示";
                    }
                }
            }

            //发送颗粒选择中的状态给主应用程序
            SelectParticleListSendToReportFrame();
            this.Invalidate();
        }

        /// <summary>
        /// Renders the control at its current size into a bitmap and places it on the clipboard,
        /// which needs the calling thread to be STA.
        /// </summary>
        public void CopyToBitmap()
        {
            Bitmap bitmap = new Bitmap(this.Size.Width, this.Size.Height);
            this.DrawToBitmap(bitmap, new Rectangle(0, 0, this.Size.Width, this.Size.Height));
            Clipboard.SetImage(bitmap);
        }
        #endregion
        #region 颗粒右键菜单
        private void ToolStripMenuItem_id_Click(object sender, EventArgs e)
        {
            // Tag is set by a right release over a shown or selected particle; this item is hidden
            // in the designer.
            DParticle dp = (DParticle)CMenuStrip.Items[0].Tag;
            MessageBox.Show(dp.ID.ToString());
        }

        private void ToolStripMenuItem_selected_Click(object sender, EventArgs e)
        {
            // Toggles the right-clicked particle between "选择" and "显示" and updates the item text;
            // deselecting also hides the X-ray table.
            DParticle dp = (DParticle)CMenuStrip.Items[0].Tag;
            if ("选择" == dp.Operator)
            {
                dp.Operator = "显示";
                CMenuStrip.Items[1].Text = "选择颗粒";
                control_XRayTable1.Visible = false;
            }
            else
            {
                dp.Operator = "选择";
                CMenuStrip.Items[1].Text = "取消颗粒选择";
            }

            //发送颗粒选择中的状态给主应用程序
            SelectParticleListSendToReportFrame();
        }

        /// <summary>
        /// Records a history entry with the particle's previous Operator, makes it the current
        /// entry, then marks the particle "删除" so it is neither drawn nor box-selectable; no
        /// repaint is requested here.
        /// </summary>
        private void ToolStripMenuItem_delete_Click(object sender, EventArgs e)
        {
            DParticle dp = (DParticle)CMenuStrip.Items[0].Tag;
            HistoryApolygon ha = new HistoryApolygon();
            ha.APolygonID = dp.ID;
            ha.Operator = "删除";
            ha.OldOperator = dp.Operator;
            // Entry ID equals its list position, which is what UnDo and ReDo index by.
            ha.ID = m_list_historyapolygon.Count;
            m_list_historyapolygon.Add(ha);
            m_operator_currentid = ha.ID;

            dp.Operator = "删除";
        }

        private void ToolStripMenuItem_movesempoint_Click(object sender, EventArgs e)
        {
            if (m_mythread == null)
            {
                return;
            }
            // A move already running or sleeping between steps is not interrupted; the click is
            // ignored.
            if (m_mythread.ThreadState == ThreadState.Running || m_mythread.ThreadState == ThreadState.WaitSleepJoin)
            {
                return;
            }
            // A finished thread is replaced with a new one; an unstarted thread from the
            // constructor falls through and is started directly.
            if (m_mythread.ThreadState == ThreadState.Stopped)
            {
                m_mythread = new Thread(Thread_GO);
            }
            // Both SEM coordinates must be nonzero, so no move starts before a particle has been
            // right-clicked.
            if (m_sem_mouse_now_point.X != 0 && m_sem_mouse_now_point.Y != 0)
            {
                m_mythread.Start(m_sem_mouse_now_point);
            }
        }
        #endregion
    }
}
