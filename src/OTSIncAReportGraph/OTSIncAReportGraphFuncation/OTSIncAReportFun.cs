/*
 * Builds drawable particle maps from field and particle data held by a COTSReportProjFileMgrClr,
 * for two report controls: a field mosaic with particles over their BSE image, and a view of
 * particles grouped by category. A *_Total method picks a result manager and stores its field list
 * in m_list_COTSFieldMgrClr. It places each field on a screen grid through
 * GetOneFieldWidthAndHeight and GetFieldPhysicsConvertToScreen, and turns each particle's segments
 * into DParticle objects coloured by type and sampled from the BSE image. The *_ByQuery methods
 * then set each particle's display marker from grid query results, while the selection and most
 * x-ray lookups search the stored field list and return defaults until a *_Total method has filled
 * it. The SEM connect, move and disconnect methods share m_cfun and the m_SEMConnectionState flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OTSINTERFACE;
using OTSSysMgrTools;
using NSOTSController;
using System.Windows.Forms;
using System.Data;
using NSLogFunExport;
using OTSIncAReportGraph.Controls;
using OTSIncAReportGraph.Class;
using System.Diagnostics;
namespace OTSIncAReportGraph.OTSIncAReportGraphFuncation
{
   /// <summary>
   /// Each constructor sets at most one of the two control references. Every method suffixed
   /// ForDrawDistrbutionImageAndBSE or ForDrawDistrbutionSortImage dereferences only its own
   /// control, so it must be called on an instance built with that control.
   /// </summary>
   internal class OTSIncAReportFun
    {
       /// <summary>
       /// 项目数据读取和写入方法类
       /// </summary>
       #region 字段数据定义
       private CSEMStageDataClr m_SEMStageData;
        public COTSReportProjFileMgrClr m_COTSReportProjFileMgrClr = null;
   

        /// <summary>
        /// Set only by the Control_DrawDistrbutionSortImage constructor; the sort-image methods
        /// write particles, groups, progress and log text through it.
        /// </summary>
        private Control_DrawDistrbutionSortImage m_Control_DrawdistrbutionsortImage=null;

        /// <summary>
        /// Set only by the Control_DrawDistrbutionImageAndBSE constructor; it also switches
        /// GetCStageFileClr and ChangeOTSToSemCoord into their first branch.
        /// </summary>
        private Control_DrawDistrbutionImageAndBSE m_Control_DrawDistrbutionImageAndBSE = null;
        /// <summary>
        /// COTSFileMgrClr对象List 
        /// </summary>
        public List<COTSFieldMgrClr> m_list_COTSFieldMgrClr = null;

        /// <summary>
        /// CGridDataClr data(最主要的传出数据类型)
        /// </summary>
        List<CGridDataClr> m_list_CGridDataClr = null;
        /// <summary>
        /// Logger borrowed from whichever control the constructor receives; it stays null with the
        /// Object constructor.
        /// </summary>
        private NSLogFunExport.CFunExportClass m_LogFunExport = null;
        /// <summary>
        /// m_field_count, m_particle_count, m_time_str and m_time_str2 are filled at the end of
        /// GetDistrbutionImageAndBSE_Total: field count, particle objects held by the control, and
        /// timing text for loading and for building.
        /// </summary>
        public int m_field_count = 0;
        public int m_particle_count = 0;
        public string m_time_str = "";
        public string m_time_str2 = "";
        /// <summary>
        /// Particles with this many segments or more get an empty DSegments list in both *_Total
        /// builders. This bounds the work, because every segment converts the field's BSE bytes
        /// into a new bitmap.
        /// </summary>
        public int m_segment_overflownumber = 300;

        /// <summary>
        /// Connection_* replaces this with a fresh instance each time it connects, and
        /// DisConnectSEM_* frees its library without clearing the reference.
        /// </summary>
        public COTSControlFunExport m_cfun = null;
        /// <summary>
        /// SEM连接状态
        /// </summary>
        public bool m_SEMConnectionState = false;
        /// <summary>
        /// SEM ID号
        /// </summary>
        public int m_SEM_ID = 0;
        /// <summary>
        /// Public slot for a stage file; GetCStageFileClr builds and returns its own instance
        /// instead of writing here.
        /// </summary>
        public CStageFileClr m_StageFile = null;
        /// <summary>
        ///  x轴方向
        /// </summary>
        private enum OTS_X_AXIS_DIRECTION
        {
            /// <summary>
            /// Compared against the integer from GetXAxisDir; 0 makes ChangeOTSToSemCoord mirror X
            /// about the stage centre, 1 only offsets it.
            /// </summary>
            LEFT_TOWARD=0,//朝左方向
            RIGHT_TOWARD=1,//朝右方向
        }
        /// <summary>
        /// y轴方向
        /// </summary>
        private enum OTS_Y_AXIS_DIRECTION
        {
            /// <summary>
            /// Compared against the integer from GetYAxisDir; 0 only offsets Y by the stage centre,
            /// 1 mirrors it.
            /// </summary>
            UP_TOWARD = 0, //朝上方向
            DOWN_TOWARD = 1,//朝下方向
        }
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="in_object"></param>
        /// <param name="in_Cotsreportprojfilemgrclr"></param>
        public OTSIncAReportFun(Object in_object,COTSReportProjFileMgrClr in_Cotsreportprojfilemgrclr)
        {
     
            #region 组件-DataGrid
            m_COTSReportProjFileMgrClr = in_Cotsreportprojfilemgrclr; 
          
            // An empty list is created so m_list_CGridDataClr is non-null before SetCGridDataClr
            // is called.
            m_list_CGridDataClr = new List<CGridDataClr>();
        
            // The SEM wrapper is created here without connecting; Connection_* later swaps in a
            // new instance when it connects.
            m_cfun = new COTSControlFunExport("");
            #endregion
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="in_Control_DrawDistrbutionImageAndBSE"></param>
        /// <param name="in_Cotsreportprojfilemgrclr"></param>
        public OTSIncAReportFun(Control_DrawDistrbutionImageAndBSE in_Control_DrawDistrbutionImageAndBSE, COTSReportProjFileMgrClr in_Cotsreportprojfilemgrclr) 
        {
            // Stores the mosaic control; its particle list, field list, progress form and layout
            // fields are written by GetDistrbutionImageAndBSE_Total.
            m_Control_DrawDistrbutionImageAndBSE = in_Control_DrawDistrbutionImageAndBSE;
            m_COTSReportProjFileMgrClr = in_Cotsreportprojfilemgrclr;
            m_list_CGridDataClr = new List<CGridDataClr>();
            // The log object is shared with the control, so trace output from both goes to the
            // same sink.
            m_LogFunExport = in_Control_DrawDistrbutionImageAndBSE.m_LogFunExport;
            m_cfun = new COTSControlFunExport("");
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="in_Control_DrawDistrbutionSortimage"></param>
        /// <param name="in_Cotsreportprojfilemgrclr"></param>
        public OTSIncAReportFun(Control_DrawDistrbutionSortImage in_Control_DrawDistrbutionSortimage, COTSReportProjFileMgrClr in_Cotsreportprojfilemgrclr) 
        {
            // Stores the sort control; GetDistrbutionSortImage_Total and
            // GetDistrbutionSortimage_ByQuery write its particle and group lists.
            m_Control_DrawdistrbutionsortImage = in_Control_DrawDistrbutionSortimage;
            m_COTSReportProjFileMgrClr = in_Cotsreportprojfilemgrclr;
            m_list_CGridDataClr = new List<CGridDataClr>();
            // Shared logger, as with the mosaic constructor.
            m_LogFunExport = in_Control_DrawDistrbutionSortimage.m_LogFunExport;
            m_cfun = new COTSControlFunExport("");

        }
        #region 一些其它函数

        /// <summary>
        /// 设置CGridDataClr
        /// </summary>
        /// <param name="in_list_CGridDataClr"></param>
        public void SetCGridDataClr(List<CGridDataClr> in_list_CGridDataClr)
        {
            // Only the list reference is stored, so later changes made by the caller to that list
            // are seen through this field.
            this.m_list_CGridDataClr = in_list_CGridDataClr;
        }
        /// <summary>
        /// ConvertAndGetMaxRect
        /// </summary>
        /// <param name="in_list_point"></param>
        /// <param name="in_width"></param>
        /// <param name="in_height"></param>
        /// <returns></returns>
        public Rectangle ConvertAndGetMaxRect(List<Point> in_list_point, int in_width, int in_height)
        {
            // Computes the pixel size of the whole mosaic canvas. The physical span of field
            // positions is rounded up to whole fields, and the field count per axis is multiplied
            // by one field's pixel size. Example: X positions 0, 100, 200 with a 100-unit field
            // and in_width 1024 give a span of 200, then 3 columns, then width 3072.
            int one_field_width_pixel = 0;
            int one_field_height_pixel = 0;
            Rectangle rect = GetOneFieldWidthAndHeight(in_list_point);
            one_field_width_pixel = rect.Width;
            one_field_height_pixel = rect.Height;
            int min_x = 10000000;
            int max_x = -10000000;
            int min_y = 10000000;
            int max_y = -10000000;
            for (int i = 0; i < in_list_point.Count<Point>(); i++)
            {
                Point pp = in_list_point[i];
                if (pp.X > max_x)
                    max_x = pp.X;
                if (pp.Y > max_y)
                    max_y = pp.Y;

                if (pp.X < min_x)
                    min_x = pp.X;
                if (pp.Y < min_y)
                    min_y = pp.Y;
            }
            // Span from the leftmost to the rightmost field position. The next step turns it into
            // (span / field + 1) * field using integer division, so 200 becomes 300 and 250 also
            // becomes 300; the +1 adds the last field's own extent.
            max_x = max_x - min_x;//需要偏移取整
            //偏移
            max_y = max_y - min_y;//需要偏移取整
            //偏移
            if (one_field_width_pixel != 0)
                max_x = (max_x / one_field_width_pixel + 1) * one_field_width_pixel;
            if (one_field_height_pixel != 0)
                max_y = (max_y / one_field_height_pixel + 1) * one_field_height_pixel;

            // Converts the rounded span into a field count (300 / 100 = 3) and scales by the pixel
            // width of one field image; a zero physical field size gives 0 instead of dividing by
            // zero.
            if (one_field_width_pixel != 0)
                max_x = (max_x / one_field_width_pixel) * in_width;
            else
                max_x = 0;

            if (one_field_height_pixel != 0)
                max_y = (max_y / one_field_height_pixel) * in_height;
            else
                max_y = 0;

            Rectangle zerorect = new Rectangle(0, 0, 0, 0);
            // With no points the min/max sentinels are never replaced, so an empty rectangle is
            // returned instead of a size built from them.
            if (in_list_point.Count > 0)
            {
                zerorect = new Rectangle(0, 0, max_x, max_y);
            }
            return zerorect;
        }
        /// <summary>
        /// GetFieldPhysicsConvertToScreen
        /// </summary>
        /// <param name="in_list_point"></param>
        /// <param name="in_screen_width"></param>
        /// <param name="in_screen_height"></param>
        /// <param name="in_physics_point"></param>
        /// <returns></returns>
        public Point GetFieldPhysicsConvertToScreen(List<Point> in_list_point, int in_screen_width, int in_screen_height, Point in_physics_point)
        {
            // Maps one field's physical position to the top-left pixel of its tile. All positions
            // are shifted so the smallest X and Y become 0, divided by the physical field size
            // into column and row indices, scaled by the screen tile size, and the rows are
            // flipped. in_list_point must be non-empty, because the result is read by index.
            Rectangle rect = GetOneFieldWidthAndHeight(in_list_point);
            // These sentinels end up as the smallest X and Y over all field positions, which
            // become the grid origin.
            int field_right_bottom_physics_x = 1000000000;
            int field_right_bottom_physics_y = 1000000000;
         

            #region 参数计算
            for (int i = 0; i < in_list_point.Count; i++)
            {
                if (field_right_bottom_physics_x > in_list_point[i].X)
                {
                    field_right_bottom_physics_x = in_list_point[i].X;
                }

                if (field_right_bottom_physics_y > in_list_point[i].Y)
                {
                    field_right_bottom_physics_y = in_list_point[i].Y;
                }
            }
            #endregion

            //偏移实物点中心
            List<Point> new_in_list_point = new List<Point>();
            // Stays 0 if in_physics_point is not in the list, so the first field's tile is
            // returned. If the point occurs twice, the last occurrence is used.
            int origin_index = 0;
            //偏移实物原点
            for (int i = 0; i < in_list_point.Count; i++)
            {
                new_in_list_point.Add(new Point(in_list_point[i].X - field_right_bottom_physics_x, in_list_point[i].Y - field_right_bottom_physics_y));
              
                if (in_list_point[i] == in_physics_point) 
                {
                    origin_index = i;
                }
            }


            // Integer division snaps each shifted position to a whole column and row. Example:
            // shifted X 250 with a 100-unit field gives column 2, and with in_screen_width 1024
            // gives pixel X 2048. A zero field size puts every point in column or row 0.
            for (int i = 0; i < new_in_list_point.Count; i++)
            {
                int xx = 0;
                int yy = 0;
                if (rect.Width != 0)
                {
                    xx = new_in_list_point[i].X / rect.Width;
                }
                if (rect.Height != 0)
                {
                    yy = new_in_list_point[i].Y / rect.Height;
                }
                new_in_list_point[i] = new Point(in_screen_width * (xx), in_screen_height * (yy));
            }

            #region 确定所有点中最小的Y
            // Screen row extremes for the flip that follows.
            int min_y = 100000000;
            int max_y = -100000000;
            for (int i = 0; i < new_in_list_point.Count; i++)
            {
                if (min_y > new_in_list_point[i].Y)
                {
                    min_y = new_in_list_point[i].Y;
                }
                if (max_y < new_in_list_point[i].Y)
                {
                    max_y = new_in_list_point[i].Y;
                }
            }
            #endregion

            #region y轴翻转
            // Mirrors rows so larger physical Y is drawn higher. Example: rows at Y 0 and 768
            // become 768 and 0, because the flip computes max_y minus each value.
            for (int i = 0; i < new_in_list_point.Count; i++)
            {
                new_in_list_point[i] = new Point(new_in_list_point[i].X, max_y - new_in_list_point[i].Y);
            }
            #endregion

            #region  y轴平移
            // Adds the magnitude of the smallest row value; the shifted coordinates start at 0, so
            // the flipped rows start at the top edge.
            for (int i = 0; i < new_in_list_point.Count; i++)
            {
                new_in_list_point[i] = new Point(new_in_list_point[i].X, new_in_list_point[i].Y + Math.Abs(min_y));
            }
            #endregion
            // Indexing throws ArgumentOutOfRangeException when in_list_point is empty.
            return new_in_list_point[origin_index];
        }
        /// <summary>
        /// 得到一个视域的图像宽度和高度 返回的Rectangle的高和宽就是一个视域的宽度和高度，X与Y是偏移点
        /// </summary>
        /// <param name="in_list_point"></param>
        /// <returns></returns>
        public Rectangle GetOneFieldWidthAndHeight(List<Point> in_list_point)
        {
            // Estimates one field's physical size as the gap between the largest and
            // second-largest distinct coordinate on each axis, which assumes fields lie on a
            // regular grid. Example: X positions 0, 120 and 240 give width 240 - 120 = 120.
            int max_x = -10000000;
            int max_y = -10000000;

            int second_max_x = -10000000;
            int second_max_y = -10000000;
            for (int i = 0; i < in_list_point.Count<Point>(); i++)
            {
                if (max_x < in_list_point[i].X)
                    max_x = in_list_point[i].X;
                if (max_y < in_list_point[i].Y)
                    max_y = in_list_point[i].Y;
            }
            // Keeps the largest value strictly below the maximum; repeats of the maximum are
            // skipped, so several fields in the last column do not give a zero gap.
            for (int i = 0; i < in_list_point.Count<Point>(); i++)
            {
                if (second_max_x < in_list_point[i].X)
                {
                    if (!(max_x == in_list_point[i].X))
                        second_max_x = in_list_point[i].X;
                }
                if (second_max_y < in_list_point[i].Y)
                {
                    if(!(max_y == in_list_point[i].Y ))
                    second_max_y = in_list_point[i].Y;
                }
            }
            
            // With only one distinct coordinate on an axis, no second value exists and it becomes
            // 0, so the size on that axis equals the maximum coordinate itself.
            if (second_max_x == -10000000)
                second_max_x = 0;
            if (second_max_y == -10000000)
                second_max_y = 0;
            Rectangle rect = new Rectangle(0, 0, max_x - second_max_x, max_y - second_max_y);
            // Reached only when a gap is exactly zero, for example a single field at coordinate 0.
            // The size then comes from the working sample's scan field size instead. An empty list
            // gives a negative width and does not reach this branch.
            if (rect.Width == 0 || rect.Height == 0)
            {
                //如果视域的宽度为0或者高度为0，就不进入有效的分支里
                CSmplMsrResultFileMgrClr cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr();
                double scanfield_width = cscsmplmsrresultfilemgrclr.GetSmplMsrResultFile().GetSample().GetSEMDataMsr().GetScanFieldSize();
                double scanfield_height = 0;
                if (scanfield_width != 0)
                {
                    // Height assumes a 4:3 frame, so a scan field of 400 gives 300; both values
                    // are truncated to int.
                    scanfield_height = scanfield_width / 4 * 3;
                }
                rect.Width = (int)scanfield_width;
                rect.Height = (int)scanfield_height;
            }
            return rect;
        }
        /// <summary>
        /// 与电镜连接
        /// </summary>
        public void Connection_ForDrawDistrbutionImageAndBSE()
        {
            // Acts as a toggle. When disconnected it creates a new wrapper, connects and reads the
            // SEM type; when connected it tries to disconnect. Two calls in a row therefore
            // connect and then disconnect.
            m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)分布图准备开始连接SEM电镜");
            if (m_SEMConnectionState == false)
            {
                COTSControlFunExport cfun = new COTSControlFunExport("");
                m_cfun = cfun;
                // The flag takes whatever ConncetSem returns. GetSemType is still called after a
                // failed connect, so m_SEM_ID may be set while disconnected.
                m_SEMConnectionState = m_cfun.ConncetSem();
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)调用连接后状态:--" + m_SEMConnectionState.ToString() + "---");
                
                m_SEM_ID = m_cfun.GetSemType();
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)获得电镜的ID:--" + m_SEM_ID.ToString() + "---");
            }
            else
            {
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)电镜是已经连接的状态，准备断开:--" + m_SEMConnectionState.ToString() + "---");
                // The flag is cleared only when DisConnectSem reports success; on failure the
                // instance still counts as connected.
                if (m_cfun.DisConnectSem() == true)
                {
                    m_SEMConnectionState = false;
                    m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)电镜是已经连接的状态，完成断开后状态:--" + m_SEMConnectionState.ToString() + "---");

                }
            }

        }
        /// <summary>
        /// 与电镜连接
        /// </summary>
        public void Connection_ForDrawDistrbutionSortImage()
        {
            // Same toggle as the mosaic variant, but all logging goes through the sort control,
            // which must therefore be set.
            m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)分布图准备开始连接SEM电镜");
            if (m_SEMConnectionState==false)
            {
                COTSControlFunExport cfun = new COTSControlFunExport("");
                m_cfun = cfun;
                m_SEMConnectionState = m_cfun.ConncetSem();
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)调用连接后状态:--" + m_SEMConnectionState.ToString() + "---");
                
                m_SEM_ID = m_cfun.GetSemType();
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)获得电镜的ID:--" + m_SEM_ID.ToString() + "---");
            }
            else
            {
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)电镜是已经连接的状态，准备断开:--" + m_SEMConnectionState.ToString() + "---");
                if (m_cfun.DisConnectSem() == true)
                {
                    m_SEMConnectionState = false;
                    m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(Connection_ForDrawDistrbutionImageAndBSE)电镜是已经连接的状态，完成断开后状态:--" + m_SEMConnectionState.ToString() + "---");

                }
            }
        }
        /// <summary>
        /// 移动电镜到指定位置
        /// </summary>
        public void MoveSemToPointXY_ForDrawDistrbutionImageAndBSE(double in_PositionX, double in_PositionY)
        {
            m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)分布图准备开始移动电镜到");
            // The current position is read first so its rotation PositionR can be passed to
            // MoveSEMToPoint unchanged. When disconnected nothing is read and R stays 0.
            double PositionX = 0;
            double PositionY = 0;
            double PositionR = 0;
            if(m_SEMConnectionState)
            {
                m_cfun.GetSemPositionXY(ref PositionX, ref PositionY, ref PositionR);
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)获取原先电镜位置为X:" + PositionX + " Y:" + PositionY + " R:" + PositionR);
            }
            else
            {
               m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceErrorLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)获取电镜位置时状态错误");
            }
            // Connection is checked again before moving; when disconnected only an error is logged
            // and the stage is not moved.
            if (m_SEMConnectionState)
            {
                m_cfun.MoveSEMToPoint(in_PositionX,in_PositionY, PositionR);
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)移动电镜到指定位置:" + in_PositionX + " Y:" + in_PositionY + " R:" + PositionR);
            }
            else
            {
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceErrorLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)移动电镜时状态错误");
            }
        }
        /// <summary>
        /// 移动电镜到指定位置
        /// </summary>
        public void MoveSemToPointXY_ForDrawDistrbutionSortImage(double in_PositionX, double in_PositionY)
        {
            // Same read-then-move sequence as the mosaic variant, keeping the current rotation and
            // logging through the sort control.
            m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)分布图准备开始移动电镜到");
            double PositionX = 0;
            double PositionY = 0;
            double PositionR = 0;
            if (m_SEMConnectionState)
            {
                m_cfun.GetSemPositionXY(ref PositionX, ref PositionY, ref PositionR);
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)获取原先电镜位置为X:" + PositionX + " Y:" + PositionY + " R:" + PositionR);
            }
            else
            {
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceErrorLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)获取电镜位置时状态错误");
            }
            if (m_SEMConnectionState)
            {
                m_cfun.MoveSEMToPoint(in_PositionX, in_PositionY, PositionR);
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)移动电镜到指定位置:" + in_PositionX + " Y:" + in_PositionY + " R:" + PositionR);
            }
            else
            {
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceErrorLog("(MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)移动电镜时状态错误");
            }
        }
        /// <summary>
        /// 与电镜断开
        /// </summary>
        public void DisConnectSEM_ForDrawDistrbutionImageAndBSE()
        {
            // Disconnects, then frees the wrapper's library and clears the flag whatever
            // DisConnectSem returned. m_cfun keeps pointing at the freed wrapper until
            // Connection_* replaces it.
            m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(DisConnectSEM_ForDrawDistrbutionImageAndBSE)准备关闭电镜连接");
            if (m_cfun.DisConnectSem())
            {
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(DisConnectSEM_ForDrawDistrbutionImageAndBSE)准备关闭电镜连接");
            }
            m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceLog("(DisConnectSEM_ForDrawDistrbutionImageAndBSE)准备释放DLL");
            m_cfun.FreeDll();
            m_SEMConnectionState = false;
        }

        /// <summary>
        /// 与电镜断开
        /// </summary>
        public void DisConnectSEM_ForDrawDistrbutionSortImage()
        {
            // Same teardown for the sort control: disconnect, free the library, clear the flag.
            m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(DisConnectSEM_ForDrawDistrbutionImageAndBSE)准备关闭电镜连接");
            if (m_cfun.DisConnectSem())
            {
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(DisConnectSEM_ForDrawDistrbutionImageAndBSE)准备关闭电镜连接");
            }
            m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceLog("(DisConnectSEM_ForDrawDistrbutionImageAndBSE)准备释放DLL");
            m_cfun.FreeDll();
            m_SEMConnectionState = false;
        }
        /// <summary>
        /// 移动至XY(ForDrawDistrbutionImageAndBSE)
        /// </summary>
        /// <param name="PositionX"></param>
        /// <param name="PositionY"></param>
        public void MoveSemToXY_ForDrawDistrbutionImageAndBSE_Total(int PositionX, int PositionY)
        {
            // Connect, move, then tear down. Because Connection_* toggles, this relies on being
            // disconnected on entry; if the flag is already true, the first call disconnects, the
            // move is skipped and the teardown still runs. The int arguments widen to double for
            // the move.
            Connection_ForDrawDistrbutionImageAndBSE();
            if (m_SEMConnectionState)
            {
                MoveSemToPointXY_ForDrawDistrbutionImageAndBSE(PositionX, PositionY);
            }
            DisConnectSEM_ForDrawDistrbutionImageAndBSE();
        }
        /// <summary>
        /// 得到分块号和EDS号(ForDrawDistrbutionImageAndBSE)
        /// </summary>
        /// <param name="in_clr_tagid"></param>
        /// <param name="in_clr_fieldid"></param>
        /// <param name="Search_xray"></param>
        /// <param name="Analysis_xray"></param>
        /// <param name="xray_id"></param>
        public void GetXrayByParticleTagIDAndFieldID_ForDrawDistrbutionImageAndBSE(int in_clr_tagid, int in_clr_fieldid,out uint[] Search_xray,out uint[] Analysis_xray,out int xray_id)
        {
            // Defaults returned when nothing matches: two zero-filled 2000-element arrays and id
            // 0.
            Search_xray = new uint[2000];
            Analysis_xray = new uint[2000];
            xray_id = 0;

           // m_list_COTSFieldMgrClr is filled only by a *_Total method, so before that this
           // returns the defaults.
           if (m_list_COTSFieldMgrClr == null)
                return;

           // Scans every field and particle without stopping at the first hit; if several
           // particles share the tag and field ids, values from the last match remain.
           for (int i = 0; i < m_list_COTSFieldMgrClr.Count<COTSFieldMgrClr>(); i++)
            {
                List<COTSParticleClr> list_particle = m_list_COTSFieldMgrClr[i].GetOTSFieldData().GetParticleList();
                for (int j = 0; j < list_particle.Count<COTSParticleClr>(); j++)
                {
                    if (list_particle[j].GetTagId() == in_clr_tagid)
                    {
                        if (list_particle[j].GetFieldId() == in_clr_fieldid)
                        {
                            List<CPosXrayClr> list_anlasis_pos_xray = m_list_COTSFieldMgrClr[i].GetAnalysisPosXrayList();
                            for (int xx = 0; xx < list_anlasis_pos_xray.Count<CPosXrayClr>(); xx++)
                            {
                                if (list_anlasis_pos_xray[xx].GetIndex() == list_particle[j].GetAnalysisId())
                                {
                                    // xray_id is written by the analysis match and then
                                    // overwritten by any search match, so it ends as the search
                                    // index when one exists.
                                    xray_id = list_anlasis_pos_xray[xx].GetIndex();
                                    Analysis_xray = list_anlasis_pos_xray[xx].GetXrayData();
                                }
                            }

                            // Search spectra are matched by GetSearchId against the field's search
                            // position list, separately from the analysis list above.
                            List<CPosXrayClr> list_search_pos_xray = m_list_COTSFieldMgrClr[i].GetSearchPosXrayList();
                            for (int yy = 0; yy < list_search_pos_xray.Count<CPosXrayClr>(); yy++)
                            {
                                if (list_search_pos_xray[yy].GetIndex() == list_particle[j].GetSearchId())
                                {
                                    xray_id = list_search_pos_xray[yy].GetIndex();
                                    Search_xray = list_search_pos_xray[yy].GetXrayData();
                                }
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// 得到选择货粒子列表,提供给测量包
        /// </summary>
        /// <returns></returns>
        public List<COTSParticleClr> GetSelectedParticleList_ForDrawDistrbutionImageAndBSE()
        {
            // Maps particles marked "选择" in the mosaic back to their COTSParticleClr records; an
            // empty list is returned before GetDistrbutionImageAndBSE_Total has stored the field
            // list.
            List<COTSParticleClr> list = new List<COTSParticleClr>();
            if (m_list_COTSFieldMgrClr == null)
                return list;

            // Gathers the marked particles first, so the result follows the control's particle
            // order.
            List<DParticle> selectedparticle = new List<DParticle>();
            foreach (DParticle pp in m_Control_DrawDistrbutionImageAndBSE.m_list_baseobject)
            {
                if (pp.Operator == "选择")
                {
                    selectedparticle.Add(pp);
                }
            }

            // Matches on both tag id and field id across all fields. Every matching record is
            // added, so duplicate ids would yield duplicate entries.
            for (int wi = 0; wi < selectedparticle.Count<DParticle>(); wi++)
            {
                for (int i = 0; i < m_list_COTSFieldMgrClr.Count<COTSFieldMgrClr>(); i++)
                {
                    List<COTSParticleClr> ss_list = m_list_COTSFieldMgrClr[i].GetOTSFieldData().GetParticleList();
                    for (int wd = 0; wd < ss_list.Count<COTSParticleClr>(); wd++)
                    {
                        if (ss_list[wd].GetTagId() == selectedparticle[wi].CLRTagID)
                        {
                            if (ss_list[wd].GetFieldId() == selectedparticle[wi].CLRFieldID)
                            {
                                list.Add(ss_list[wd]);
                            }
                        }
                    }

                }
            }
            return list;
        }
        /// <summary>
        /// 得到包含所有视域坐标点的外接矩形
        /// </summary>
        /// <param name="in_list_point"></param>
        /// <returns></returns>
        public Rectangle GetWlRectTopLeftAndRect(List<Point> in_list_point,int in_width,int in_height)
        {
            // Returns the bounding box of the field positions themselves, without any field's
            // extent. Example: (100,50) and (300,250) give Rectangle(100,50,200,200). An empty
            // list leaves the sentinels and produces a negative-size rectangle.
            int min_x = 100000000;
            int min_y = 100000000;

            int max_x = -100000000;
            int max_y = -100000000;
            for (int i = 0; i < in_list_point.Count; i++)
            {
                if (min_x > in_list_point[i].X)
                    min_x = in_list_point[i].X;
                if (min_y > in_list_point[i].Y)
                    min_y = in_list_point[i].Y;

                if (max_x < in_list_point[i].X)
                    max_x = in_list_point[i].X;
                if (max_y < in_list_point[i].Y)
                    max_y = in_list_point[i].Y;

            }
            Rectangle rect = new Rectangle(min_x, min_y, ( max_x - min_x), (  max_y - min_y));
            return rect;
        }
        /// <summary>
        /// 颜色序列求颜色
        /// </summary>
        /// <param name="in_cotssampleclr"></param>
        /// <param name="in_dt"></param>
        /// <param name="in_stdtypeid"></param>
        /// <returns></returns>
        public Color GetColorBySTDTypeIDForBSEAndSorImage(COTSSampleClr in_cotssampleclr, DataTable in_dt, int in_stdtypeid)
        {
            // Ids below 1000, negatives included, take a colour from GetColorByEnum. Ids of 1000
            // and above read a hex colour string defined for the sample and convert it to RGB. The
            // two upper ranges run the same code.
            Color color = new Color();
            OTSSysMgrTools.OTSSysSTDMgrClass syscolor = new OTSSysMgrTools.OTSSysSTDMgrClass();
            if (in_stdtypeid < 1000)
            {
                color = syscolor.GetColorByEnum(in_stdtypeid);
            }
            else if (in_stdtypeid >= 1000 && in_stdtypeid < 10000)
            {
                // The hex string is looked up with the sample object, so user-defined colours
                // depend on which sample is passed in.
                string cc = syscolor.Get16HexColorByUserSTD(in_cotssampleclr, in_stdtypeid);
                color = OTSIncAReportGraph.Class.DrawFuncation.colorHx16toRGB(cc);
            }
            else if (in_stdtypeid >= 10000)
            {
                string cc = syscolor.Get16HexColorByUserSTD(in_cotssampleclr, in_stdtypeid);
                color = OTSIncAReportGraph.Class.DrawFuncation.colorHx16toRGB(cc);
            }
            return color;
        }
        /// <summary>
        /// 得到CStageFileClr
        /// </summary>
        /// <returns></returns>
        public CStageFileClr GetCStageFileClr()
        {
            // The Load result is not acted on. Whatever it reads, the stage data is then replaced
            // by the working measurement result's SEM stage data before the object is returned.
            CStageFileClr stage = new CStageFileClr();
            if (!stage.Load(0, true, false))
            {
            }
            CSEMStageDataClr locationdata = new CSEMStageDataClr();
            CSmplMsrResultFileMgrClr cscsmplmsrresultfilemgrclr;
            if (m_Control_DrawDistrbutionImageAndBSE != null)
            {
                cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr();
            }
            else//在测量模式下
            {
                cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr();
            }
            // Both branches above take the working result manager, so the stage data always comes
            // from the working measurement result.
            locationdata = cscsmplmsrresultfilemgrclr.GetSmplMsrResultFile().GetSEMStageData() ;
            stage.SetStageData(locationdata);          
            return stage;
        }
        /// <summary>
        /// OTS坐标转换为SEM界面显示的坐标
        /// </summary>
        /// <param name="POTSCoord"></param>
        /// <returns></returns>
        public Point ChangeOTSToSemCoord(Point POTSCoord)
        {
            // Stage data is fetched once and cached in m_SEMStageData; later changes to the
            // working result are not seen by this method.
            if (m_SEMStageData == null)
            {
                CSmplMsrResultFileMgrClr cscsmplmsrresultfilemgrclr;
                if (m_Control_DrawDistrbutionImageAndBSE != null)
                {
                    cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr();
                }
                else//在测量模式下
                {
                    cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr();
                }

                m_SEMStageData = cscsmplmsrresultfilemgrclr.GetSmplMsrResultFile().GetSEMStageData();               
            }
            Point SemCoord = new Point();
            //负载台x最小坐标
            long start_x = m_SEMStageData.GetXAxis().GetStart();
            //负载台x最大坐标
            long end_x = m_SEMStageData.GetXAxis().GetEnd();
            //负载台x中心坐标
            long Scentre_x = (start_x + end_x) / 2;
            //负载台y最小坐标
            long start_y = m_SEMStageData.GetYAxis().GetStart();
            //负载台y最大坐标
            long end_y = m_SEMStageData.GetYAxis().GetEnd();
            //负载台y中心坐标
            long Scentre_y = (start_y + end_y) / 2;
            // The stage centre is the midpoint of each axis range. Example: X from 0 to 100000
            // gives centre 50000. Leftward then maps OTS X 20000 to 30000, and rightward maps it
            // to 70000. Convert.ToInt32 throws OverflowException if a centre exceeds the int
            // range.
            if (m_SEMStageData.GetXAxisDir() == (int)OTS_X_AXIS_DIRECTION.LEFT_TOWARD)
            {
                SemCoord.X = -1 * (POTSCoord.X -Convert.ToInt32(Scentre_x));
            }
            else if (m_SEMStageData.GetXAxisDir() == (int)OTS_X_AXIS_DIRECTION.RIGHT_TOWARD)
            {
                SemCoord.X = POTSCoord.X + Convert.ToInt32(Scentre_x);
            }
            // Upward Y only adds the centre, and downward Y mirrors about it, matching the X
            // handling.
            if (m_SEMStageData.GetYAxisDir() == (int)OTS_Y_AXIS_DIRECTION.UP_TOWARD)
            {
                SemCoord.Y = POTSCoord.Y + Convert.ToInt32(Scentre_y);
            }
            else if (m_SEMStageData.GetYAxisDir() == (int)OTS_Y_AXIS_DIRECTION.DOWN_TOWARD)
            {
                SemCoord.Y = -1 * (POTSCoord.Y - Convert.ToInt32(Scentre_y));
            }
            // An axis direction other than 0 or 1 leaves that coordinate at 0.
            return SemCoord;
        }
        #endregion
        #region 得到视域图像背散射图像和颗粒
        /// <summary>
        /// 得到视域图像背散射图像和颗粒
        /// </summary>
        public void GetDistrbutionImageAndBSE_Total()
        {
            // Progress runs 1, 15, 18, 20, then up to 90 across the fields, then 95; the caller's
            // progress form must exist on the control.
            m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(1, "开始从底层加载数据....");
            int tmp_datasource_id = 0;
            // With several data sources, the control's 1-based DataSourceID becomes a 0-based
            // index clamped at 0, so 2 becomes 1 and 0 stays 0. With a single source the id is
            // used unchanged.
            if (m_COTSReportProjFileMgrClr.IsHaveMultiDataSource())
            {
                if (m_Control_DrawDistrbutionImageAndBSE.DataSourceID >= 1)
                    tmp_datasource_id = m_Control_DrawDistrbutionImageAndBSE.DataSourceID - 1;
                else
                    tmp_datasource_id = 0;
            }
            else
                tmp_datasource_id = m_Control_DrawDistrbutionImageAndBSE.DataSourceID;
            CSmplMsrResultFileMgrClr cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetASmplMsrResultMgrById(tmp_datasource_id);
            // The first timing covers only fetching the field list; the watch is then reset, and
            // the second timing covers building the drawing objects.
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start(); //  开始监视代码运行时间
            List<COTSFieldMgrClr> list = cscsmplmsrresultfilemgrclr.GetOTSFieldMgrList();
            // With no fields the method returns early, and m_list_COTSFieldMgrClr and the
            // statistics keep their previous values.
            if (list.Count == 0)
            {
                 m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(100, "底层返回视域数据数量为0....");
                return;
            }
            watch.Stop(); //  停止监视
            TimeSpan timespan = watch.Elapsed; //  获取当前实例测量得出的总时间
            watch.Reset();
            watch.Start(); //  开始监视代码运行时间
            m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(15, "开始组建图像视域....");
            // Storing the list here is what lets the x-ray and selection lookups find particles
            // afterwards.
            m_list_COTSFieldMgrClr = list;
            List<Point> list_point = new List<Point>();
            int field_width = 0;
            int field_height = 0;
            // Each pass overwrites field_width and field_height, so the last field's BSE image
            // size is used for every tile.
            for (int i = 0; i < list.Count<COTSFieldMgrClr>(); i++)
            {
                Rectangle image_rect = list[i].GetBSEImage().GetImageRect();
                field_width = image_rect.Width;
                field_height = image_rect.Height;
                Point point_physics = list[i].GetOTSFieldData().GetPosition();
                list_point.Add(point_physics);
                //中心点
            }

            //计算背景里的一个视域的宽度和高度
            m_Control_DrawDistrbutionImageAndBSE.m_OneField_Screen_BackRectf = new RectangleF(0, 0, field_width, field_height);
            // Physical field size for hit-testing and OTS_RECT, while m_OneField_Screen_BackRectf
            // above holds the same field in image pixels.
            Rectangle onefield_ots_rect = GetOneFieldWidthAndHeight(list_point);
            m_Control_DrawDistrbutionImageAndBSE.m_OneField_OTS_Rectf = onefield_ots_rect;

            // Canvas size in pixels: the number of field columns and rows times the BSE image
            // size.
            m_Control_DrawDistrbutionImageAndBSE.m_backrectf = ConvertAndGetMaxRect(list_point, field_width, field_height);
            #region 计算标尺
            m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(18, "计算标尺....");
            Rectangle temprectg = GetOneFieldWidthAndHeight(list_point);
            // Physical units per pixel, for example 120 / 1024 ≈ 0.117. A zero field_width gives
            // Infinity rather than an exception, because the division is done in double.
            double pixel_size = Convert.ToDouble(temprectg.Width) / Convert.ToDouble(field_width);
            m_Control_DrawDistrbutionImageAndBSE.m_f_onepixel_size = (float)pixel_size;
            Rectangle wl_rect = GetWlRectTopLeftAndRect(list_point, temprectg.Width, temprectg.Height);
            m_Control_DrawDistrbutionImageAndBSE.m_back_wl_rectf = wl_rect;
            #endregion
            m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(20, "组建整图数据....");
            // Spreads 70 points over the fields: with 7 fields each finished field adds 10,
            // running 30, 40 … 90.
            float i_f_progress = 0;
            if (list.Count > 0)
                i_f_progress = 70f / list.Count;
            #region 得到颜色数据k list 
            // Colours use the working result's sample even though the fields come from the data
            // source chosen above.
            COTSSampleClr cotssampleclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample();
            OTSSysMgrTools.OTSSysSTDMgrClass allstd = new OTSSysMgrTools.OTSSysSTDMgrClass();
            DataTable dtable = allstd.GetDataTableAllSTDInfo();
            #endregion
            for (int i = 0; i < list.Count<COTSFieldMgrClr>(); i++)
            {
                m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(20 + (int)(i_f_progress * (i + 1)), "已完成第" + (i) + "个视域数据组建,共" + m_list_COTSFieldMgrClr.Count + "个视域...");
                List<COTSParticleClr> ss = list[i].GetOTSFieldData().GetParticleList();
                Point field_physics_point = list[i].GetOTSFieldData().GetPosition();
                // The tile position is recomputed over the whole position list for each field.
                Point field_screen_point = GetFieldPhysicsConvertToScreen(list_point, field_width, field_height, field_physics_point);
                // One DField per field, appended to the control's list; this method does not clear
                // m_list_dfield or m_list_baseobject first, so a second call adds another full
                // set.
                DField tmp_dfield = new DField();
                tmp_dfield.FieldID = list[i].GetOTSFieldData().GetId().ToString();
                tmp_dfield.Show_Rect = new Rectangle(field_screen_point, new Size(field_width, field_height));
                tmp_dfield.OTS_RECT = new RectangleF(field_physics_point.X, field_physics_point.Y, onefield_ots_rect.Width, onefield_ots_rect.Height);
                m_Control_DrawDistrbutionImageAndBSE.m_list_dfield.Add(tmp_dfield);

                // Each particle becomes a DParticle keyed by tag id and field id, the pair that
                // the query, selection and x-ray lookups match on.
                foreach (COTSParticleClr sparticle in ss)
                {
                    List<COTSSegmentClr> ss_segments = sparticle.GetFeature().GetSegmentsList();
                    List<DSegment> list_dsegment = new List<DSegment>();
                    DParticle dpparticle = new DParticle();
                    dpparticle.CLRTagID = sparticle.GetTagId();
                    dpparticle.CLRFieldID = sparticle.GetFieldId();
                    dpparticle.STDTypeID = sparticle.GetType();
                    dpparticle.Color = GetColorBySTDTypeIDForBSEAndSorImage(cotssampleclr, dtable, sparticle.GetType());
                    //添加Color了的BSD的图

                    #region Color从图像来的方法
                    if (ss_segments.Count < m_segment_overflownumber)
                    {
                        // Each segment is one image row. Its rectangle starts at segment start
                        // plus tile X and at the segment row plus tile Y, is GetLength pixels wide
                        // and 1 pixel high.
                        foreach (COTSSegmentClr ssegment in ss_segments)
                        {
                            DSegment dsegment = new DSegment();
                            //先设置单点的的Rect的坐标是 原图像的坐标
                            dsegment.Rect = new Rectangle((ssegment.GetStart() + field_screen_point.X), (ssegment.GetHeight() + field_screen_point.Y), ssegment.GetLength(), 1);
                            //设置1个DSegment有垂直的1个象素的宽度

                            byte[] bse_data = list[i].GetBSEImage().GetImageDataPtr();
                            int twidth = list[i].GetBSEImage().GetWidth();
                            int theight = list[i].GetBSEImage().GetHeight();
                            // A new Bitmap is built from the field's BSE bytes for every segment
                            // and disposed after sampling, so work grows with the segment count;
                            // this is what m_segment_overflownumber bounds.
                            Bitmap bse_bitmap = OTSIncAReportGraph.Class.DrawFuncation.ToGrayBitmap(bse_data, twidth, theight);
                            int segment_length = ssegment.GetLength();
                            List<Color> list_color = new List<Color>();
                            for (int mm = 0; mm < segment_length; mm++)
                            {
                                int pixel_x = ssegment.GetStart() + mm;
                                int pixel_y = ssegment.GetHeight();
                                // Sample coordinates are clamped to field_width and field_height,
                                // which come from the last field's image. Example: start 1020 and
                                // length 10 with width 1024 read x 1020 to 1023, then 1023 six
                                // more times.
                                if (pixel_x < 0)
                                    pixel_x = 0;
                                if (pixel_x >= field_width)
                                    pixel_x = field_width - 1;
                                if (pixel_y < 0)
                                    pixel_y = 0;
                                if (pixel_y >= field_height)
                                    pixel_y = field_height - 1;
                                list_color.Add(bse_bitmap.GetPixel(pixel_x, pixel_y));
                            }
                            // Each segment keeps the particle's type colour and the sampled grey
                            // values along its length.
                            dsegment.Color = dpparticle.Color;
                            dsegment.List_Colors = list_color;
                            list_dsegment.Add(dsegment);

                            bse_bitmap.Dispose();

                        }
                    }

                    #endregion

                    // Rect, GPath and SmallRect are computed after DSegments is assigned, because
                    // each getter is called on the particle once its segments are in place. A
                    // particle over the segment limit still gets added, with an empty segment
                    // list.
                    dpparticle.Zoom_DisPlayMultiplier = 0.5f;
                    dpparticle.Zoom_DisPlay = true;
                    dpparticle.DSegments = list_dsegment;
                    dpparticle.Rect = dpparticle.GetRectFromDSegment();
                    dpparticle.GPath = dpparticle.GetRegionFromDSegments();
                    dpparticle.SmallRect = dpparticle.GetSmallRectangleFromRect();
                    m_Control_DrawDistrbutionImageAndBSE.m_list_baseobject.Add(dpparticle);
                }
            }

            //定义划线步长为背景图像
            m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(90, "转换分辨率....");
            // Grid line counts are the canvas size in tiles; Convert.ToInt32 on a float rounds to
            // nearest, with halves going to even. Example: 3072 / 1024 = 3.
            if (field_width != 0 && field_height != 0)
            {
                m_Control_DrawDistrbutionImageAndBSE.m_i_grid_showlinesnumber_width = Convert.ToInt32(m_Control_DrawDistrbutionImageAndBSE.BackRectF.Width / field_width);
                m_Control_DrawDistrbutionImageAndBSE.m_i_grid_showlinesnumber_height = Convert.ToInt32(m_Control_DrawDistrbutionImageAndBSE.BackRectF.Height / field_height);

            }
            watch.Stop(); //  停止监视
            TimeSpan timespan2 = watch.Elapsed; //  获取当前实例测量得出的总时间
            m_Control_DrawDistrbutionImageAndBSE.m_frm_userprogress.SetProgressValueAndText(95, "完成其它工作....");
            #region 统计
            // m_particle_count counts everything in the control's list, including objects added by
            // earlier calls.
            m_field_count = list.Count;
            m_particle_count = m_Control_DrawDistrbutionImageAndBSE.m_list_baseobject.Count;
            // Each figure is a total, not a component: 90 seconds reads 1.50 minutes, 90.00
            // seconds, 90000 milliseconds.
            m_time_str = timespan.TotalMinutes.ToString("0.00") + "分钟 " + timespan.TotalSeconds.ToString("0.00") + "秒  共(" + timespan.TotalMilliseconds.ToString() + ")毫秒";
            m_time_str2 = timespan2.TotalMinutes.ToString("0.00") + "分钟 " + timespan2.TotalSeconds.ToString("0.00") + "秒  共(" + timespan2.TotalMilliseconds.ToString() + ")毫秒";
            #endregion
        }
        /// <summary>
        /// 得到根据条件显示的分布图
        /// </summary>
        /// <param name="ls_list_cgriddataclr"></param>
        public void GetDrawDistrbutionImageAndBSE_ByQuery(List<CGridDataClr> ls_list_cgriddataclr)
        {
            // Applies a grid query to the mosaic particles. Every particle not marked "删除" is
            // first set to "不显示", then each particle referenced by a query row is set to "显示" with
            // its column name recorded.
            if (ls_list_cgriddataclr == null)
            {
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceErrorLog("(OTSIncAReportFun.GetDrawDistrbutionImageAndBSE_ByQuery)在对分布图进行条件计算时，传入组件的CGridDataClr为空，请检查！");

                return;
            }

#region 1、所有的不显示并且不是'删除'情况下的DParicle的Operation值标记'不显示'
            // Hiding first means that particles not named in the query stay hidden, while "删除"
            // marks are preserved.
            foreach (DParticle dp in m_Control_DrawDistrbutionImageAndBSE.m_list_baseobject)
            {
                if (dp.Operator != "删除")
                {
                    dp.Operator = "不显示";
                }
            }
#endregion
#region 2、把传入的CGridDataClr组件里的CGridColumnClr相加
            // Only the first CGridDataClr is read; an empty list throws
            // ArgumentOutOfRangeException here.
            List<CGridColumnClr> list_columnclr = ls_list_cgriddataclr[0].GetGridColumnList();
            if (list_columnclr == null)
            {
                m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceErrorLog("(OTSIncAReportFun.GetDrawDistrbutionImageAndBSE_ByQuery)在对分布图进行条件计算时，传入组件的CGridDataClr中的列为空GetGridColumnList，请检查！");
                return;
            }

            foreach (CGridColumnClr gci in list_columnclr)
            {
                string ItemName = gci.GetName();
                List<CGridRowClr> list_row = gci.GetRowList();
                // Returning here leaves columns already processed marked "显示" and the rest hidden,
                // so the display reflects a partial query.
                if (list_row == null)
                {
                    m_Control_DrawDistrbutionImageAndBSE.m_LogFunExport.TraceErrorLog("(OTSIncAReportFun.GetDrawDistrbutionImageAndBSE_ByQuery)在对分布图进行条件计算时，传入组件的CGridDataClr中的行为空GetRowList，请检查！");
                    return;

                }
                foreach (CGridRowClr gri in list_row)
                {
                    // Only rows of data type 1 carry a particle; other rows are skipped.
                    if (gri.GetDataType() == 1)
                    {
                        COTSParticleClr pp = gri.GetParticle();
                        foreach (DParticle dpp in m_Control_DrawDistrbutionImageAndBSE.m_list_baseobject)
                        {
                            // A particle listed under several columns ends with the last column's
                            // name in ParticleFL.
                            if (dpp.CLRTagID == pp.GetTagId() && dpp.CLRFieldID == pp.GetFieldId())
                            {
                                dpp.ParticleFL = ItemName;
                                if (dpp.Operator != "删除")
                                    dpp.Operator = "显示";
                            }
                            // Any particle whose tag id equals test_hide_particle_tagid is set to
                            // "不显示" on every row pass, whatever its field id and even if it was
                            // marked "删除".
                            if (dpp.CLRTagID == m_Control_DrawDistrbutionImageAndBSE.test_hide_particle_tagid)
                            {
                                dpp.Operator = "不显示";
                            }
                        }
                    }

                }
            }
#endregion

        }
        #endregion
        #region 得到视域图像背散射图像和颗粒ForDistrbutionSortImage
        /// <summary>
        /// Unlike GetXrayByParticleTagIDAndFieldID_*, this reads the working result manager's field
        /// list directly, so it works before any *_Total call but ignores the chosen data source.
        /// </summary>
        public void GetXrayValueByFieldIDAndTagID_ForDistrbutionSortImage(int in_clr_tagid,int in_clr_fieldid,out uint[] Search_xray,out uint[] Analysis_xray)
        {
            // Empty arrays are returned when no particle matches; when several match, the last
            // one's spectra remain.
            Search_xray = new uint[0];
            Analysis_xray = new uint[0];
            CSmplMsrResultFileMgrClr cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr();
            List<COTSFieldMgrClr> list_fieldmgr = cscsmplmsrresultfilemgrclr.GetOTSFieldMgrList();
            for (int i = 0; i < list_fieldmgr.Count<COTSFieldMgrClr>(); i++)
            {
                COTSFieldDataClr list_fieldata = list_fieldmgr[i].GetOTSFieldData();
                List<COTSParticleClr> list_cotsparticle = list_fieldata.GetParticleList();
                for (int j = 0; j < list_cotsparticle.Count; j++)
                {
                    if (list_cotsparticle[j].GetTagId() == in_clr_tagid && list_cotsparticle[j].GetFieldId() == in_clr_fieldid)
                    {
                        List<CPosXrayClr> list_anlasis_pos_xray = list_fieldmgr[i].GetAnalysisPosXrayList();
                        for (int xx = 0; xx < list_anlasis_pos_xray.Count<CPosXrayClr>(); xx++)
                        {
                            if (list_anlasis_pos_xray[xx].GetIndex() == list_cotsparticle[j].GetAnalysisId())
                            {
                                Analysis_xray = list_anlasis_pos_xray[xx].GetXrayData();
                            }
                        }

                        List<CPosXrayClr> list_search_pos_xray = list_fieldmgr[i].GetSearchPosXrayList();
                        for (int xx = 0; xx < list_search_pos_xray.Count<CPosXrayClr>(); xx++)
                        {
                            if (list_search_pos_xray[xx].GetIndex() == list_cotsparticle[j].GetSearchId())
                            {
                                Search_xray = list_search_pos_xray[xx].GetXrayData();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 得到选择货粒子列表,提供给测量包
        /// </summary>
        /// <returns></returns>
        public List<COTSParticleClr> GetSelectedParticleList_ForDrawDistrbutionSortImage()
        {
            // Selected particles are read from the grouped copies in
            // m_list_sortparticledistribution, not from m_list_baseobject, so only particles
            // placed in a group by GetDistrbutionSortimage_ByQuery can be returned.
            List<COTSParticleClr> list = new List<COTSParticleClr>();
            if (m_list_COTSFieldMgrClr == null)
                return list;

            List<DParticle> selectedparticle = new List<DParticle>();
            // A particle placed in two groups appears twice here and yields its COTSParticleClr
            // twice.
            foreach (SortParticleDistribution ss in m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution)
            {
                foreach (DParticle pp in ss.List_DParticle)
                {
                    if (pp.Operator == "选择")
                    {
                        selectedparticle.Add(pp);
                    }
                }
            }

            // Each selected copy is matched to its source record by tag id and field id across all
            // stored fields.
            for (int wi = 0; wi < selectedparticle.Count<DParticle>(); wi++)
            {
                for (int i = 0; i < m_list_COTSFieldMgrClr.Count<COTSFieldMgrClr>(); i++)
                {
                    List<COTSParticleClr> ss_list = m_list_COTSFieldMgrClr[i].GetOTSFieldData().GetParticleList();
                    for (int wd = 0; wd < ss_list.Count<COTSParticleClr>(); wd++)
                    {
                        if (ss_list[wd].GetTagId() == selectedparticle[wi].CLRTagID)
                        {
                            if (ss_list[wd].GetFieldId() == selectedparticle[wi].CLRFieldID)
                            {
                                list.Add(ss_list[wd]);
                            }
                        }
                    }

                }
            }
            return list;
        }
        /// <summary>
        /// 得到分块号和EDS号(ForDrawDistrbutionSortImage)
        /// </summary>
        /// <param name="in_clr_tagid"></param>
        /// <param name="in_clr_fieldid"></param>
        /// <param name="Search_xray"></param>
        /// <param name="Analysis_xray"></param>
        /// <param name="xray_id"></param>
        public void GetXrayByParticleTagIDAndFieldID_ForDrawDistrbutionSortImage(int in_clr_tagid, int in_clr_fieldid, out uint[] Search_xray, out uint[] Analysis_xray,out int xray_id)
        {
            // Same lookup as the mosaic variant: zero-filled 2000-element defaults, last match
            // wins, and xray_id prefers the search index.
            Search_xray = new uint[2000];
            Analysis_xray = new uint[2000];
            xray_id = 0;

            if (m_list_COTSFieldMgrClr == null)
                return;

            for (int i = 0; i < m_list_COTSFieldMgrClr.Count<COTSFieldMgrClr>(); i++)
            {
                List<COTSParticleClr> list_particle = m_list_COTSFieldMgrClr[i].GetOTSFieldData().GetParticleList();
                for (int j = 0; j < list_particle.Count<COTSParticleClr>(); j++)
                {
                    if (list_particle[j].GetTagId() == in_clr_tagid)
                    {
                        if (list_particle[j].GetFieldId() == in_clr_fieldid)
                        {
                            List<CPosXrayClr> list_anlasis_pos_xray = m_list_COTSFieldMgrClr[i].GetAnalysisPosXrayList();
                            for (int xx = 0; xx < list_anlasis_pos_xray.Count<CPosXrayClr>(); xx++)
                            {
                                if (list_anlasis_pos_xray[xx].GetIndex() == list_particle[j].GetAnalysisId())
                                {
                                    xray_id = list_anlasis_pos_xray[xx].GetIndex();
                                    Analysis_xray = list_anlasis_pos_xray[xx].GetXrayData();
                                }
                            }

                            List<CPosXrayClr> list_search_pos_xray = m_list_COTSFieldMgrClr[i].GetSearchPosXrayList();
                            for (int yy = 0; yy < list_search_pos_xray.Count<CPosXrayClr>(); yy++)
                            {
                                if (list_search_pos_xray[yy].GetIndex() == list_particle[j].GetSearchId())
                                {
                                    xray_id = list_search_pos_xray[yy].GetIndex();
                                    Search_xray = list_search_pos_xray[yy].GetXrayData();
                                }
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// 点视域点找物理点ForOneFied
        /// </summary>
        /// <param name="in_fieldid"></param>
        /// <param name="in_tagid"></param>
        /// <param name="in_control_drawdistrbutionsortimage"></param>
        /// <returns></returns>
        public Point GetOTSPointFromOld_list_sortparticledistribution(int in_fieldid, int in_tagid, Control_DrawDistrbutionSortImage in_control_drawdistrbutionsortimage)
        {
            // Returns the physical position of the field holding the particle with these ids, or
            // (0,0) when there is no stored field list or no match.
            Point OneFieldPoint =new Point(0,0);
            if (m_list_COTSFieldMgrClr != null)
            {
                foreach (COTSFieldMgrClr cfieldlist in m_list_COTSFieldMgrClr)
                {
                    foreach (COTSParticleClr ff in cfieldlist.GetOTSFieldData().GetParticleList())
                    {
                        // No early exit, so with duplicate ids the last field found supplies the
                        // position.
                        if (ff.GetFieldId() == in_fieldid && ff.GetTagId() == in_tagid)
                        {
                            OneFieldPoint = cfieldlist.GetOTSFieldData().GetPosition();
                        }
                    }
                }
            }
            return OneFieldPoint;
        
        }
        /// <summary>
        /// ForDistrbutionSortImage
        /// </summary>
        public void GetDistrbutionSortImage_Total()
        {
            // Same data-source choice as the mosaic builder, but an empty field list is not
            // returned early: sizes then come from the sentinel path of GetOneFieldWidthAndHeight,
            // and no particles are added.
            m_Control_DrawdistrbutionsortImage.m_frm_userprogress.SetProgressValueAndText(1, "开始从底层加载数据....");
            int tmp_datasource_id = 0;
            if (m_COTSReportProjFileMgrClr.IsHaveMultiDataSource())
            {
                if(!(m_Control_DrawdistrbutionsortImage.DataSourceID < 1))
                    tmp_datasource_id = m_Control_DrawdistrbutionsortImage.DataSourceID - 1;
                else
                    tmp_datasource_id =0;
            }
            else
                tmp_datasource_id = m_Control_DrawdistrbutionsortImage.DataSourceID;
            CSmplMsrResultFileMgrClr cscsmplmsrresultfilemgrclr = m_COTSReportProjFileMgrClr.GetASmplMsrResultMgrById(tmp_datasource_id);
            List<COTSFieldMgrClr> list = cscsmplmsrresultfilemgrclr.GetOTSFieldMgrList();
            // Stored before any other step, so the lookups see this list even when it is empty.
            m_list_COTSFieldMgrClr = list;
            m_Control_DrawdistrbutionsortImage.m_frm_userprogress.SetProgressValueAndText(15, "开始组建图像资源....");
            List<Point> list_point = new List<Point>();
            int field_width = 0;
            int field_height = 0;
            // As in the mosaic builder, the last field's BSE image size is taken as every field's
            // tile size.
            for (int i = 0; i < list.Count<COTSFieldMgrClr>(); i++)
            {
                Rectangle image_rect = list[i].GetBSEImage().GetImageRect();
                field_width = image_rect.Width;
                field_height = image_rect.Height;
                Point point_physics = list[i].GetOTSFieldData().GetPosition();
                list_point.Add(point_physics);
                //中心点
            }

            //计算背景里的一个视域的宽度和高度
            m_Control_DrawdistrbutionsortImage.m_OneField_Screen_BackRectf = new RectangleF(0, 0, field_width, field_height);
            Rectangle onefield_ots_rect = GetOneFieldWidthAndHeight(list_point);
            m_Control_DrawdistrbutionsortImage.m_OneField_OTS_Rectf = onefield_ots_rect;
            m_Control_DrawdistrbutionsortImage.m_frm_userprogress.SetProgressValueAndText(18, "计算标尺....");
            Rectangle temprectg = GetOneFieldWidthAndHeight(list_point);
            // A zero field_width gives an infinite value, because the division is done in double.
            double pixel_size = Convert.ToDouble(temprectg.Width) / Convert.ToDouble(field_width);
            m_Control_DrawdistrbutionsortImage.m_f_onepixel_size = (float)pixel_size;

            m_Control_DrawdistrbutionsortImage.m_frm_userprogress.SetProgressValueAndText(20, "组建整图数据....");
            // Progress covers 20 to 100 here, 80 points spread over the fields; this builder does
            // not create DField entries, a canvas size, grid lines or timings.
            float i_f_progress = 0;
            if (list.Count > 0)
                i_f_progress = 80f / list.Count;
            #region 得到颜色数据k list 
            COTSSampleClr cotssampleclr = m_COTSReportProjFileMgrClr.GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample();
            OTSSysMgrTools.OTSSysSTDMgrClass allstd = new OTSSysMgrTools.OTSSysSTDMgrClass();
            DataTable dtable = allstd.GetDataTableAllSTDInfo();
            #endregion
            for (int i = 0; i < list.Count<COTSFieldMgrClr>(); i++)
            {
                m_Control_DrawdistrbutionsortImage.m_frm_userprogress.SetProgressValueAndText(20 + (int)(i_f_progress * (i + 1)), "已完成第" + (i) + "个数据,共" + m_list_COTSFieldMgrClr.Count + "个数据...");
                List<COTSParticleClr> ss = list[i].GetOTSFieldData().GetParticleList();
                //由于粒子在Field中的起点与Filed的OTS坐标的中心点不是一个点，所以这样写
                Point point_fieldorigin = list[i].GetOTSFieldData().GetPosition();
                // Particle segment coordinates are relative to the field image, so the field
                // position is first turned into a tile origin and added to every segment.
                Point field_screen_point = GetFieldPhysicsConvertToScreen(list_point, field_width, field_height, point_fieldorigin);

                foreach (COTSParticleClr sparticle in ss)
                {
                    List<COTSSegmentClr> ss_segments = sparticle.GetFeature().GetSegmentsList();
                    List<DSegment> list_dsegment = new List<DSegment>();
                    DParticle dpparticle = new DParticle();
                    dpparticle.CLRFieldID = sparticle.GetFieldId();
                    dpparticle.CLRTagID = sparticle.GetTagId();
                    dpparticle.STDTypeID = sparticle.GetType();
                    //添加Color了的BSD的图
                    dpparticle.Color = GetColorBySTDTypeIDForBSEAndSorImage(cotssampleclr, dtable, sparticle.GetType());
                    #region Color从图像来的方法
                    // Same segment limit and per-segment bitmap sampling as the mosaic builder,
                    // appending to the sort control's m_list_baseobject without clearing it.
                    if (ss_segments.Count < m_segment_overflownumber)
                    {

                        foreach (COTSSegmentClr ssegment in ss_segments)
                        {
                            DSegment dsegment = new DSegment();
                            //先设置单点的的Rect的坐标是 原图像的坐标
                            dsegment.Rect = new Rectangle((ssegment.GetStart() + field_screen_point.X), (ssegment.GetHeight() + field_screen_point.Y), ssegment.GetLength(), 1);

                            #region 图像运算符，计算DSegment坐标点来确定颜色
                            byte[] bse_data = list[i].GetBSEImage().GetImageDataPtr();
                            int twidth = list[i].GetBSEImage().GetWidth();
                            int theight = list[i].GetBSEImage().GetHeight();
                            // A Bitmap is built from the BSE bytes for each segment and disposed
                            // after its pixels are read.
                            Bitmap bse_bitmap = OTSIncAReportGraph.Class.DrawFuncation.ToGrayBitmap(bse_data, twidth, theight);
                            int segment_length = ssegment.GetLength();
                            List<Color> list_color = new List<Color>();
                            for (int mm = 0; mm < segment_length; mm++)
                            {
                                int pixel_x = ssegment.GetStart() + mm;
                                int pixel_y = ssegment.GetHeight();
                                if (pixel_x < 0)
                                    pixel_x = 0;
                                if (pixel_x >= field_width)
                                    pixel_x = field_width - 1;
                                if (pixel_y < 0)
                                    pixel_y = 0;
                                if (pixel_y >= field_height)
                                    pixel_y = field_height - 1;
                                list_color.Add(bse_bitmap.GetPixel(pixel_x, pixel_y));
                            }
                            #endregion
                            dsegment.Color = dpparticle.Color;
                            dsegment.List_Colors = list_color;
                            list_dsegment.Add(dsegment);
                            bse_bitmap.Dispose();

                        }
                    }
                    #endregion

                    // The segment-derived Rect, GPath and SmallRect are computed after DSegments
                    // is set, as in the mosaic builder.
                    dpparticle.Zoom_DisPlayMultiplier = 0.5f;
                    dpparticle.Zoom_DisPlay = true;
                    dpparticle.DSegments = list_dsegment;
                    dpparticle.Rect = dpparticle.GetRectFromDSegment();
                    dpparticle.GPath = dpparticle.GetRegionFromDSegments();
                    dpparticle.SmallRect = dpparticle.GetSmallRectangleFromRect();
                    m_Control_DrawdistrbutionsortImage.m_list_baseobject.Add(dpparticle);
                }
            }
        }
        /// <summary>
        /// ForDistrbutionSortImage
        /// </summary>
        /// <param name="ls_list_cgriddataclr"></param>
        public void GetDistrbutionSortimage_ByQuery(List<CGridDataClr> ls_list_cgriddataclr)
        {
            // Rebuilds the grouped view. Every particle is reset, the columns of the first
            // CGridDataClr become groups, matching particles are cloned into their group, and then
            // the groups are stacked, sorted and backed up.
            if (ls_list_cgriddataclr == null)
            {
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceErrorLog("(OTSIncAReportFun.GetDistrbutionSortimage_ByQuery)从框架向组件传送CGridDataClr对象为空，请检查！");

                return;
            }
            #region 排序片散点图1 DParticle排序与颜色Color
            // All particles, including any marked "删除", are hidden and lose their group name, so
            // only this query decides membership.
            foreach (DParticle dd in m_Control_DrawdistrbutionsortImage.m_list_baseobject)
            {
                dd.Operator = "不显示";
                dd.ParticleFL = "";
            }
            // Both group lists are emptied and the zoom record reset before rebuilding, so the
            // backup list matches the new groups.
            m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution.Clear();
            m_Control_DrawdistrbutionsortImage.m_old_list_sortparticledistribution.Clear();
            m_Control_DrawdistrbutionsortImage.m_f_zoom_record = 1;
            // Only the first CGridDataClr is used; an empty list throws
            // ArgumentOutOfRangeException.
            List<CGridColumnClr> list_columnclr = ls_list_cgriddataclr[0].GetGridColumnList();
            
            if (list_columnclr == null)
            {
                m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceErrorLog("(OTSIncAReportFun.GetDistrbutionSortimage_ByQuery)从框架向组件传送CGridDataClr对象的GetGridColumnList，请检查！");

                return;
            }

            foreach (CGridColumnClr gci in list_columnclr)
            {
                string ItemName = gci.GetName();
                List<CGridRowClr> list_row = gci.GetRowList();
                // Each group starts at the client area's top-left, 800 wide and the client height
                // tall; its Y and height are replaced in the layout pass below.
                SortParticleDistribution sortparticledistribution = new SortParticleDistribution();
                sortparticledistribution.RectF = new RectangleF(
                    m_Control_DrawdistrbutionsortImage.ClientRectangle.X, m_Control_DrawdistrbutionsortImage.ClientRectangle.Y,800, m_Control_DrawdistrbutionsortImage.ClientRectangle.Height);
                sortparticledistribution.ShowStr = ItemName;
                m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution.Add(sortparticledistribution);

                // The group is added before this check, so returning leaves groups in the list
                // with no particles cloned into them and no layout or backup.
                if (list_row == null)
                {
                    m_Control_DrawdistrbutionsortImage.m_LogFunExport.TraceErrorLog("(OTSIncAReportFun.GetDistrbutionSortimage_ByQuery)从框架向组件传送CGridDataClr对象的GetRowList为空，请检查！");

                    return;

                }
                foreach (CGridRowClr gri in list_row)
                {
                    // Matching rows mark the particle "显示" and store the column name that decides
                    // its group; a later column overwrites an earlier one.
                    if (gri.GetDataType() == 1)
                    {
                        COTSParticleClr pp = gri.GetParticle();
                        foreach (DParticle dpp in m_Control_DrawdistrbutionsortImage.m_list_baseobject)
                        {
                            #region 不带改变颜色
                            if (dpp.CLRTagID == pp.GetTagId() && dpp.CLRFieldID == pp.GetFieldId())
                            {
                                dpp.ParticleFL = ItemName;
                                dpp.Operator = "显示";
                            }
                            #endregion
                        }
                    }

                }

            }
            // Grouping matches ParticleFL to ShowStr. A cloned particle goes into every group with
            // that name, and a column with an empty name would also collect every unmatched
            // particle.
            foreach(DParticle pp in m_Control_DrawdistrbutionsortImage.m_list_baseobject)
            {
                foreach(SortParticleDistribution ss in m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution)
                {
                    if (pp.ParticleFL == ss.ShowStr)
                    {
                        DParticle tmp_dpp = pp.Clone() as DParticle;
                        // The clone's Rect is recomputed from its segments before it is added to
                        // the group.
                        tmp_dpp.Rect = tmp_dpp.GetRectFromDSegment();//这步至关重要，确保显示正常
                        ss.List_DParticle.Add(tmp_dpp);

                    }
                }
            }
            #endregion
            #region 排序片散点图2图像局部初始化 1
            // Stacks groups top to bottom, each using the already updated previous one. Example:
            // with client Y 0 and the first group's grid height 200, group 0 gets Y 0 and height
            // 250, and group 1 gets Y 0 + 0 + 250 − 10 = 240, overlapping by 10.
            for (int i = 0; i < m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution.Count; i++)
            {
                float previous_bottom = 0;
                if (i == 0)
                {
                    previous_bottom = 0;
                }
                else
                {
                    previous_bottom = m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution[i - 1].RectF.Y + m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution[i - 1].RectF.Height - 10;

                }
                //用的是现在的一个SortPartictDistribution
                m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution[i].RectF = new RectangleF(
                    m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution[i].RectF.X, m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution[i].RectF.Y + previous_bottom, m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution[i].RectF.Width,
                    m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution[i].GetSortGridHeight() + 50);

            }
            #endregion

            #region 排序片散点图2：排序
            // Sorting runs after layout, so each group arranges its particles inside its final
            // rectangle using the control's current zoom record.
            foreach (SortParticleDistribution sss in m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution)
            {
                sss.SortDParticle(m_Control_DrawdistrbutionsortImage.FZOOMRecord);
            }
            #endregion
            #region 排序片散点图3生成备份图像
            // The cloned groups are stored as the backup set, with each particle's Rect recomputed
            // from its segments.
            foreach (SortParticleDistribution sss in m_Control_DrawdistrbutionsortImage.m_list_sortparticledistribution)
            {
                SortParticleDistribution old_sortparticledistribution = (SortParticleDistribution)sss.Clone();
                m_Control_DrawdistrbutionsortImage.m_old_list_sortparticledistribution.Add(old_sortparticledistribution);
                foreach (DParticle d in old_sortparticledistribution.List_DParticle)
                {
                    d.Rect = d.GetRectFromDSegment();
                }
            }
            #endregion
        }
        #endregion

    }
}
