using System;
using System.Windows.Forms;

namespace TimeSeriesViewer
{
    static class Program
    {
        /// <summary>The main window, which the plot areas and plots reach for the loaded files and the date range.</summary>
        internal static Form1 form1;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            form1 = new Form1();
            Application.Run(form1);
        }
    }
}
