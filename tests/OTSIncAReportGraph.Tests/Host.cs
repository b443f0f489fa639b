/*
 * Builds a sample result project, opens it in a shown MainForm and exposes the frame's two views,
 * so that tests can drive them directly. Ui reaches public and non-public members by reflection.
 * Mouse, Drag, Menu and Render use it to raise the controls' protected On* handlers without real
 * input. Log returns only the text appended to the application log while an action runs: it
 * remembers the file length first, then reads from that offset. The assembly attribute turns off
 * test parallelization, so no two tests share the frame, clipboard or log file at once.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OTSIncAReportGraph.Class;
using OTSIncAReportGraph.Controls;
using OTSINTERFACE;
using ReportHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OTSIncAReportGraph.Tests
{
    /// <summary>
    /// The example's frame, shown, so that both views are hosted in MDI children and their Load has run.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        /// <summary>
        /// The project built by SampleResult.Build; tests read fields, particles and x-ray data
        /// from it to compare with what the views hold.
        /// </summary>
        public readonly COTSReportProjFileMgrClr Proj;
        public readonly MainForm Frame;
        /// <summary>
        /// Bse and Sort read the frame's fields on every access, so they always follow whatever
        /// view the frame currently holds.
        /// </summary>
        public Control_DrawDistrbutionImageAndBSE Bse { get { return Frame.m_bse; } }
        public Control_DrawDistrbutionSortImage Sort { get { return Frame.m_sort; } }

        /// <summary>
        /// The defaults give 2 x 2 fields of 9 particles each, 36 particles in all; Host(0, 0, 0)
        /// gives a result with no fields.
        /// </summary>
        public Host(int columns = 2, int rows = 2, int particles = 9)
        {
            Proj = SampleResult.Build(columns, rows, particles);
            Frame = new MainForm(Proj);
            Frame.Show();
            // Processes the messages that Show queued before any test starts reading the views.
            Application.DoEvents();
        }
        public void Query()
        {
            // Clicks the first top-level menu item, which runs the query; the sort view holds its
            // query grids only after this.
            Frame.MainMenuStrip.Items[0].PerformClick();
        }
        public void Dispose()
        {
            Frame.Close();
            Frame.Dispose();
        }
    }

    internal static class Ui
    {
        public static object Call(object target, string method, params object[] args)
        {
            // Looks up public and non-public instance methods by name and by the runtime type of
            // each argument. A null argument fails in GetType, and when nothing matches, GetMethod
            // returns null, so Invoke throws NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }
        public static T Field<T>(object target, string name)
        {
            // Searches only the target's runtime type, so a private field declared on a base class
            // is not found.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
        public static void Mouse(Control c, string evt, MouseButtons button, PointF p, int delta = 0)
        {
            // Builds the event with one click and the point truncated to whole pixels, then calls
            // the named handler; for example, "OnMouseWheel" with delta 120 is one notch forward.
            Call(c, evt, new MouseEventArgs(button, 1, (int)p.X, (int)p.Y, delta));
        }
        public static void Drag(Control c, PointF from, PointF to)
        {
            // The control sees a single move from 'from' to 'to', so a drag of (+30, -20) arrives
            // as one step of that size.
            Mouse(c, "OnMouseDown", MouseButtons.Left, from);
            Mouse(c, "OnMouseMove", MouseButtons.Left, to);
            Mouse(c, "OnMouseUp", MouseButtons.Left, to);
        }
        /// <summary>
        /// Right click on a point, then the context menu's item.
        /// </summary>
        public static void Menu(Control c, PointF p, int item)
        {
            // Only the right-button up is sent, with no down. The item at that index of the
            // control's ContextMenuStrip is then clicked without the menu being shown; the tests
            // use indices 1, 2 and 4.
            Mouse(c, "OnMouseUp", MouseButtons.Right, p);
            c.ContextMenuStrip.Items[item].PerformClick();
        }
        public static PointF Centre(DParticle dp)
        {
            // The centre of the particle's bounding rectangle; for a particle that is not convex,
            // this point may fall outside its outline.
            return new PointF(dp.Rect.X + dp.Rect.Width / 2, dp.Rect.Y + dp.Rect.Height / 2);
        }
        public static Bitmap Render(Control c)
        {
            // Paints into an off-screen bitmap the size of the control, using the client rectangle
            // as the clip, so that tests can read pixel colours back with GetPixel.
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Call(c, "OnPaint", new PaintEventArgs(g, c.ClientRectangle));
            }
            return bmp;
        }
        public static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "OTSReportAppLog.txt");
        /// <summary>
        /// What the log gets while the action runs, waiting up to 10 s for the text that the action should log.
        /// </summary>
        public static string Log(Action action, string awaited = "")
        {
            // Starts at the file's current byte length, or 0 if no file exists yet, so that text
            // logged earlier is not returned.
            long start = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
            action();
            // The awaited text may be written after the action returns, so the log is re-read
            // every 100 ms for up to 10 s. After that, whatever has been read is returned and the
            // caller's assertion decides.
            DateTime end = DateTime.Now.AddSeconds(10);
            string log = ReadLog(start);
            while (!log.Contains(awaited) && DateTime.Now < end)
            {
                System.Threading.Thread.Sleep(100);
                log = ReadLog(start);
            }
            return log;
        }
        private static string ReadLog(long start)
        {
            if (!File.Exists(LogFile))
                return "";
            // FileShare.ReadWrite lets this reader open the file while it is still open for
            // writing elsewhere.
            using (FileStream fs = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Start is a byte offset taken at the file's end, so UTF-8 decoding begins on a
                // character boundary.
                fs.Seek(start, SeekOrigin.Begin);
                return new StreamReader(fs, System.Text.Encoding.UTF8).ReadToEnd();
            }
        }
    }
}
