namespace OTSIncAReportGraph.Controls
{
    partial class Control_DrawDistrbutionSortImage
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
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
            this.control_XRayTable1 = new OTSIncAReportGraph.Controls.Control_XRayTable();
            this.control_Ruler1 = new OTSIncAReportGraph.Controls.Control_Ruler();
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
            this.ToolStripMenuItem_selected.Image = global::OTSIncAReportGraph.Properties.Resources.选择颗粒;
            this.ToolStripMenuItem_selected.Name = "ToolStripMenuItem_selected";
            this.ToolStripMenuItem_selected.Size = new System.Drawing.Size(288, 30);
            this.ToolStripMenuItem_selected.Text = "选择颗粒";
            this.ToolStripMenuItem_selected.Click += new System.EventHandler(this.ToolStripMenuItem_selected_Click);
            // 
            // ToolStripMenuItem_delete
            // 
            this.ToolStripMenuItem_delete.Image = global::OTSIncAReportGraph.Properties.Resources.删除颗粒;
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
            this.ToolStripMenuItem_movesempoint.Image = global::OTSIncAReportGraph.Properties.Resources.移动SEM到当前位置;
            this.ToolStripMenuItem_movesempoint.Name = "ToolStripMenuItem_movesempoint";
            this.ToolStripMenuItem_movesempoint.Size = new System.Drawing.Size(288, 30);
            this.ToolStripMenuItem_movesempoint.Text = "移动SEM至鼠标所在位置";
            this.ToolStripMenuItem_movesempoint.Click += new System.EventHandler(this.ToolStripMenuItem_movesempoint_Click);
            // 
            // control_XRayTable1
            // 
            this.control_XRayTable1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.control_XRayTable1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.control_XRayTable1.GoodName = "";
            this.control_XRayTable1.Location = new System.Drawing.Point(0, 400);
            this.control_XRayTable1.Name = "control_XRayTable1";
            this.control_XRayTable1.ShowAnalysisXray = true;
            this.control_XRayTable1.ShowSearchXray = false;
            this.control_XRayTable1.Size = new System.Drawing.Size(1004, 200);
            this.control_XRayTable1.STDName = "";
            this.control_XRayTable1.TabIndex = 5;
            // 
            // control_Ruler1
            // 
            this.control_Ruler1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.control_Ruler1.Location = new System.Drawing.Point(3, 400);
            this.control_Ruler1.Name = "control_Ruler1";
            this.control_Ruler1.RulerWidth = 100;
            this.control_Ruler1.ShowString = "100um";
            this.control_Ruler1.Size = new System.Drawing.Size(120, 40);
            this.control_Ruler1.TabIndex = 1;
            this.control_Ruler1.Value = 0D;
            // 
            // Control_DrawDistrbutionSortImage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ContextMenuStrip = this.CMenuStrip;
            this.Controls.Add(this.control_XRayTable1);
            this.Controls.Add(this.control_Ruler1);
            this.Name = "Control_DrawDistrbutionSortImage";
            this.Size = new System.Drawing.Size(1004, 600);
            this.Load += new System.EventHandler(this.Control_DrawDistrbutionSortImage_Load);
            this.CMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip CMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_id;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_selected;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_delete;
        private System.Windows.Forms.ToolStripMenuItem 另存选择颗粒ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_movesempoint;
        private Control_XRayTable control_XRayTable1;
        private Control_Ruler control_Ruler1;
    }
}
