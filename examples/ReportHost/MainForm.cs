/*
 * Hosts the distribution view and the sort view in two tiled MDI child windows and drives both
 * from one menu bar. Each view reports through its own SendEventClass, and OnSendCall turns those
 * reports into status-bar text. It also hands a particle selection made in one view to the other
 * view. Menu actions target a fixed view, both views, or, through OnActive, whichever view sits in
 * the active child window, and every action ends by repainting the active child.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OTSIncAReportGraph.Controls;
using OTSIncAReportMailInterface;
using OTSINTERFACE;

namespace ReportHost
{
    /// <summary>
    /// 报告框架的替代:MDI主窗体,两个子窗体分别承载分布图和排序图
    /// </summary>
    public class MainForm : Form
    {
        public Control_DrawDistrbutionImageAndBSE m_bse;
        public Control_DrawDistrbutionSortImage m_sort;
        public ToolStripStatusLabel m_label_bse = new ToolStripStatusLabel();
        public ToolStripStatusLabel m_label_sort = new ToolStripStatusLabel();
        public ToolStripStatusLabel m_label_select = new ToolStripStatusLabel();
        private COTSReportProjFileMgrClr m_proj;
        private bool m_showmode = false;

        /// <summary>
        /// The menu lambdas read m_bse and m_sort only when clicked, so they can be built before
        /// the views are created further down; the child windows themselves are only created in the
        /// Load handler.
        /// </summary>
        public MainForm(COTSReportProjFileMgrClr in_proj)
        {
            m_proj = in_proj;
            Text = "OTS报告";
            IsMdiContainer = true;
            Size = new System.Drawing.Size(1100, 900);
            MenuStrip menu = new MenuStrip();
            // One grid list is built from the project and the same list is passed to both views.
            AddMenu(menu, "查询", () => { List<CGridDataClr> grid = SampleResult.BuildGridData(m_proj); m_bse.SetCGridDataClr(grid); m_sort.SetCGridDataClr(grid); });
            AddMenu(menu, "从大到小", () => m_sort.SortApolygonBySize_FromBigToSmall());
            AddMenu(menu, "从小到大", () => m_sort.SortApolygonBySize_FromSmallToBig());
            AddMenu(menu, "网格", () => m_bse.ShowGridLine());
            AddMenu(menu, "标尺", () => OnActive(b => b.ShowRulerControl(), s => s.ShowRulerControl()));
            // m_showmode is kept here and toggled once per click, so both views always receive the
            // same mode.
            AddMenu(menu, "显示模式", () => { m_showmode = !m_showmode; m_bse.ShowMode(m_showmode); m_sort.ShowMode(m_showmode); });
            AddMenu(menu, "矩形框选", () => OnActive(b => b.MultiSelect_Rectangle(), s => s.MultiSelect_Rectangle()));
            AddMenu(menu, "椭圆框选", () => OnActive(b => b.MultiSelect_Ellipse(), s => s.MultiSelect_Ellipse()));
            AddMenu(menu, "禁用框选", () => OnActive(b => b.MultiSelect_Ban(), s => s.MultiSelect_Ban()));
            AddMenu(menu, "反选", () => OnActive(b => b.ReverSeSelection(), s => s.ReverSeSelection()));
            AddMenu(menu, "撤销", () => OnActive(b => b.UnDo(), s => s.UnDo()));
            AddMenu(menu, "恢复", () => OnActive(b => b.ReDo(), s => s.ReDo()));
            AddMenu(menu, "适应宽", () => m_bse.WidthMate());
            AddMenu(menu, "适应高", () => m_bse.HeightMate());
            AddMenu(menu, "整图", () => m_bse.FullGraphMate());
            AddMenu(menu, "复制", () => OnActive(b => b.CopyToBitmap(), s => s.CopyToBitmap()));
            MainMenuStrip = menu;
            Controls.Add(menu);
            StatusStrip status = new StatusStrip();
            status.Items.AddRange(new ToolStripItem[] { m_label_bse, m_label_sort, m_label_select });
            Controls.Add(status);

            SendEventClass sec_bse = new SendEventClass();
            SendEventClass sec_sort = new SendEventClass();
            m_bse = new Control_DrawDistrbutionImageAndBSE(sec_bse, m_proj);
            m_sort = new Control_DrawDistrbutionSortImage(sec_sort, m_proj);
            // Each view's events are routed with the other view's SetSelectParticle, which is how
            // a selection in the distribution view reaches the sort view and the reverse.
            sec_bse.OnSendCall += (type, name, value, list) => OnSendCall(type, value, list, m_sort.SetSelectParticle);
            sec_sort.OnSendCall += (type, name, value, list) => OnSendCall(type, value, list, m_bse.SetSelectParticle);
            Load += (sender, e) =>
            {
                ShowChild("分布图", m_bse);
                ShowChild("排序图", m_sort);
                LayoutMdi(MdiLayout.TileHorizontal);
            };
        }
        /// <summary>
        /// Invalidate(true) also repaints child controls, so the view docked inside the active
        /// child window redraws after the action.
        /// </summary>
        private void AddMenu(MenuStrip in_menu, string in_text, Action in_action)
        {
            in_menu.Items.Add(new ToolStripMenuItem(in_text, null, (sender, e) => { in_action(); ActiveMdiChild?.Invalidate(true); }));
        }
        private void OnActive(Action<Control_DrawDistrbutionImageAndBSE> in_bse, Action<Control_DrawDistrbutionSortImage> in_sort)
        {
            // The target view is found by checking whether it is docked in the active child; if no
            // child is active, or the distribution child is, the distribution view gets the
            // action.
            if (ActiveMdiChild != null && ActiveMdiChild.Controls.Contains(m_sort))
                in_sort(m_sort);
            else
                in_bse(m_bse);
        }
        private void ShowChild(string in_text, UserControl in_view)
        {
            Form child = new Form();
            child.Text = in_text;
            child.MdiParent = this;
            in_view.Dock = DockStyle.Fill;
            child.Controls.Add(in_view);
            child.Show();
        }
        /// <summary>
        /// 接收组件发给框架的消息
        /// </summary>
        private void OnSendCall(string in_type, string in_value, List<COTSParticleClr> in_list, Action<List<COTSParticleClr>> in_to_otherview)
        {
            // Messages whose type matches no case are ignored; for the two view types the value is
            // shown as-is in that view's status label.
            switch (in_type)
            {
                case "分布图":
                    m_label_bse.Text = in_value;
                    break;
                case "排序图":
                    m_label_sort.Text = in_value;
                    break;
                case "选择颗粒":
                    // For a selection message in_list must not be null, since its Count is read
                    // before it is forwarded.
                    m_label_select.Text = "选择颗粒:" + in_list.Count;
                    in_to_otherview(in_list);
                    break;
                case "设置鼠标样式":
                    // Only the exact string "WaitCursor" turns on the wait cursor; any other value
                    // restores the default.
                    Cursor = in_value == "WaitCursor" ? Cursors.WaitCursor : Cursors.Default;
                    break;
            }
        }
    }
}
