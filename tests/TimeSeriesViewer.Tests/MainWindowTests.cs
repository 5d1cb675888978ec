/*
 * Drives the main window Form1 through its public members: opening files into every plot area,
 * plotting and unplotting columns from the tree, reslicing by the two date pickers, inserting,
 * moving and removing plot areas, and printing the panel snapshot. Each test starts a fresh main
 * window on an hourly file from App. Modal message boxes are answered through App.Answer, which
 * also fails a test if more windows open than expected.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TimeSeriesViewer.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void OpenLoadsFilesIntoEveryPlotAreaAndSpansTheirDates()
        {
            Form1 form1 = App.Start(App.Series(1, 2, 3));
            form1.InsertPlotArea();
            string later = App.File("date value\n2024/02/01 5\n2024/02/02 6\n");
            string headerless = App.File("2024/01/01,1\n2024/01/02,2\n");
            // Of the two files, only the headerless one is refused, with a single message box, so
            // the first file and the later one remain loaded.
            App.Answer(() => form1.OpenFiles(new[] { later, headerless }), message => DialogResult.OK);
            Assert.Equal(2, form1.dataFiles.Count);
            Assert.All(form1.plotAreas, area => Assert.Equal(2, area.treeView.Nodes.Count));
            // The pickers span from the earliest start of any loaded file, 00:00 on 1 January, to
            // the latest end, 2 February.
            Assert.Equal(new DateTime(2024, 1, 1), form1.dateTimePicker1.Value);
            Assert.Equal(new DateTime(2024, 2, 2), form1.dateTimePicker2.Value);
        }

        [Fact]
        public void ClickingALeafPlotsAndUnplotsItsColumn()
        {
            Form1 form1 = App.Start(App.Series(1, 2, 3));
            PlotArea area = form1.plotAreas[0];
            TreeNode temperature = area.treeView.Nodes[0].Nodes[0], humidity = area.treeView.Nodes[0].Nodes[1];
            area.treeView.SelectedNode = temperature;
            area.treeView.SelectedNode = humidity;
            Assert.Equal(2, area.Drawables.Count);
            // A plotted leaf is coloured green.
            Assert.Equal(Color.Green, humidity.BackColor);

            // A right click, released, only opens the menu.
            form1.treeView_NodeMouseClick(null, new TreeNodeMouseClickEventArgs(temperature, MouseButtons.Right, 1, 0, 0));
            TreeViewCancelEventArgs select = new TreeViewCancelEventArgs(temperature, false, TreeViewAction.ByMouse);
            // After the right click, the next selection change on that node is cancelled, so the
            // menu opens without toggling the plot.
            form1.treeView_BeforeSelect(null, select);
            Assert.True(select.Cancel);

            area.treeView.SelectedNode = temperature;
            area.treeView.SelectedNode = humidity;  // the last plot stays
            Assert.Equal(new[] { "湿度" }, area.Drawables.Select(plot => plot.Label));
        }

        [Fact]
        public void ThePickersResliceThePlotsAndSetTheTickFormat()
        {
            Form1 form1 = App.Start(App.Series(1, 2, 3, 4, 5));
            PlotArea area = App.Plot(form1, 0);
            form1.dateTimePicker1.Value = new DateTime(2024, 1, 1, 1, 0, 0);
            form1.dateTimePicker2.Value = new DateTime(2024, 1, 1, 3, 0, 0);
            // The pickers cut the five hourly values to 01:00 through 03:00 inclusive, leaving 2,
            // 3, 4.
            Assert.Equal(new double[] { 2, 3, 4 }, App.Line(area, 0).yData);
            // The x range starts exactly at the first picker's time, with no margin.
            Assert.Equal(new DateTime(2024, 1, 1, 1, 0, 0).Ticks, area.XAxis1.WorldMin);
            Assert.Equal("HH:mm", area.XAxis1.NumberFormat);
            // The top value 4 plus a twentieth of the 2-to-4 span gives 4.1.
            Assert.Equal(4.1, area.YAxis1.WorldMax, 9);
        }

        [Fact]
        public void PlotAreasAreInsertedMovedAndRemoved()
        {
            Form1 form1 = App.Start(App.Series(1, 2));
            PlotArea first = form1.plotAreas[0];
            form1.InsertPlotArea();
            PlotArea inserted = form1.selectedPlotArea;
            // The new area goes above the selected one and becomes the selection; positions step
            // down by 100.
            Assert.Equal(new[] { inserted, first }, form1.plotAreas);
            Assert.Equal(new[] { 0, 100 }, form1.plotAreas.Select(area => area.Yposition));
            // The inserted area's tree already lists the loaded file.
            Assert.Single(inserted.treeView.Nodes);

            form1.MoveUpPlotArea();  // already at the top
            form1.MoveDownPlotArea();
            Assert.Equal(new[] { first, inserted }, form1.plotAreas);
            // Moving down swaps the two areas and their positions.
            Assert.Equal(100, inserted.Yposition);

            form1.RemovePlotArea();
            form1.RemovePlotArea();  // the last one stays
            Assert.Equal(new[] { first }, form1.plotAreas);
            Assert.Equal(0, first.Yposition);
            // Removing acts on the selected area and disposes it; the first area moves up to
            // position 0.
            Assert.True(inserted.IsDisposed);
        }

        [Fact]
        public void ThePanelSnapshotForPrintingHoldsThePlots()
        {
            Form1 form1 = App.Start(App.Series(1, 5, 1, 5));
            App.Plot(form1, 0);
            Bitmap bitmap = new Bitmap(form1.panel1.Width, form1.panel1.Height);
            form1.panel1.DrawToBitmap(bitmap, form1.panel1.ClientRectangle);
            // Looks for a pure blue pixel in the top 100 rows of the snapshot, which is where the
            // plotted line is drawn.
            Assert.Contains(Enumerable.Range(0, bitmap.Width * 100), i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() == Color.Blue.ToArgb());

            // Printing from the preview window draws the same snapshot a second time, with no error shown.
            MethodInfo printPage = typeof(BitmapPrinter).GetMethod("pd_PrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
            Rectangle margins = new Rectangle(0, 0, 850, 1100);
            for (int time = 0; time < 2; time++)
            {
                // No answers are given, so App.Answer fails if printing opens any window, such as
                // an error message, on either pass.
                App.Answer(() => printPage.Invoke(form1.bitmapPrinter, new object[] { null, new PrintPageEventArgs(Graphics.FromImage(new Bitmap(850, 1100)), margins, margins, null) }));
            }
        }
    }
}
