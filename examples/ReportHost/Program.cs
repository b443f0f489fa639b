/*
 * Starts the report host with a generated sample result of 3 columns by 2 rows of fields, 9
 * particles in each.
 */
using System;
using System.Windows.Forms;

namespace ReportHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(SampleResult.Build(3, 2, 9)));
        }
    }
}
