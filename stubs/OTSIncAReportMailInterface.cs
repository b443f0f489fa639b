// Stand-in for the outside assembly OTSIncAReportMailInterface: the controls' channel to the report frame
// (SendEventClass hands each call on to the host's handler) and the progress window.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OTSINTERFACE;

namespace OTSIncAReportMailInterface
{
    public delegate void SendCallHandler(string in_type, string in_name, string in_value, List<COTSParticleClr> in_list_particle);

    public class SendEventClass
    {
        /// <summary>
        /// 报告框架订阅此事件来接收组件发来的消息
        /// </summary>
        public event SendCallHandler OnSendCall;

        public void SendCall(string in_type, string in_name, string in_value)
        {
            SendCall(in_type, in_name, in_value, null);
        }
        public void SendCall(string in_type, string in_name, string in_value, List<COTSParticleClr> in_list_particle)
        {
            if (OnSendCall != null)
                OnSendCall(in_type, in_name, in_value, in_list_particle);
        }
    }

    /// <summary>
    /// 进度窗体:进度条和一行文字
    /// </summary>
    public class Frm_UserProgress : Form
    {
        private ProgressBar m_progressbar;
        private Label m_label;

        public Frm_UserProgress()
        {
            m_label = new Label();
            m_label.Dock = DockStyle.Top;
            m_progressbar = new ProgressBar();
            m_progressbar.Dock = DockStyle.Bottom;
            Controls.Add(m_progressbar);
            Controls.Add(m_label);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 50);
        }
        public void SetProgressValueAndText(int in_value, string in_text)
        {
            m_progressbar.Value = in_value;
            m_label.Text = in_text;
            Refresh();
        }
    }
}
