// Stand-in for the outside assembly NSLogFunExport: appends time-stamped lines to
// Log/<name>.txt beside the running program (AppDomain base directory).
using System;
using System.IO;

namespace NSLogFunExport
{
    public class CFunExportClass
    {
        private static readonly object m_lock = new object();
        private string m_logfile = null;

        public void InitLog(string in_name)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(dir);
            m_logfile = Path.Combine(dir, in_name + ".txt");
        }
        public void TraceLog(string in_text)
        {
            WriteLine("INFO", in_text);
        }
        public void TraceErrorLog(string in_text)
        {
            WriteLine("ERROR", in_text);
        }
        private void WriteLine(string in_level, string in_text)
        {
            lock (m_lock)
            {
                File.AppendAllText(m_logfile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + in_level + "] " + in_text + Environment.NewLine);
            }
        }
    }
}
