using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeSeriesViewer.Tests
{
    /// <summary>Starts the main window as Program.Main does, and answers the modal windows that jobs open.</summary>
    static class App
    {
        /// <summary>A new main window, shown (its Load makes the first plot area), with the files opened.</summary>
        internal static Form1 Start(params string[] files)
        {
            if (Program.form1 != null) { Program.form1.Dispose(); }
            Program.form1 = new Form1();
            Program.form1.Show();
            Program.form1.OpenFiles(files);
            return Program.form1;
        }

        /// <summary>A data file written in code page 932.</summary>
        internal static string File(string text)
        {
            string path = Path.GetTempFileName();
            System.IO.File.WriteAllBytes(path, Encoding.GetEncoding(932).GetBytes(text));
            return path;
        }

        /// <summary>An hourly file from 2024/01/01 00:00: 気温 holds the values, 湿度 twice the row number.</summary>
        internal static string Series(params double[] values)
        {
            StringBuilder text = new StringBuilder("日時,気温,湿度\n");
            for (int i = 0; i < values.Length; i++)
            {
                text.Append(new DateTime(2024, 1, 1).AddHours(i).ToString("yyyy/MM/dd HH:mm:ss") + "," + values[i].ToString("R") + "," + (i * 2) + "\n");
            }
            return File(text.ToString());
        }

        /// <summary>Plots a column of the first file in the selected plot area and targets it for the tree's menu.</summary>
        internal static PlotArea Plot(Form1 form1, int column)
        {
            PlotArea area = form1.selectedPlotArea;
            area.treeView.SelectedNode = area.treeView.Nodes[0].Nodes[column];
            area.targetNode = area.treeView.Nodes[0].Nodes[column];
            return area;
        }

        internal static LinePlot2 Line(PlotArea area, int index)
        {
            return (LinePlot2)area.linePlots.GetByIndex(index);
        }

        /// <summary>
        /// Runs job; each modal window it opens goes to the next answer, and closes with the result
        /// that gives. A window beyond the answers is aborted, and fails the test.
        /// </summary>
        internal static void Answer(Action job, params Func<Form, DialogResult>[] answers)
        {
            int next = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.DialogResult == DialogResult.None);
                    if (form != null) { form.DialogResult = next < answers.Length ? answers[next](form) : DialogResult.Abort; next++; }
                };
                timer.Start();
                job();
            }
            Assert.Equal(answers.Length, next);
        }
    }
}
