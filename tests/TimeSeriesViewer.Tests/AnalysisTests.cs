/*
 * Exercises the analysis commands of a plot area and of the result window Form4. Each test starts
 * the main window on an hourly file from App, plots a column, and runs a menu handler through
 * App.Answer, whose callbacks fill in each option window and capture the result before closing it.
 * Results are read back from Form4's text box or its first drawable, or from the plot area's line
 * plots and axes. The last test calls Common directly. App.Start replaces the shared
 * Program.form1, so these tests rely on App's assembly attribute to run one at a time.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NPlot;
using Xunit;

namespace TimeSeriesViewer.Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Sixty-four samples holding exactly eight sine cycles, so all of the signal falls in
        /// frequency bin 8 and its mirror bin 56, with no leakage into other bins.
        /// </summary>
        static readonly double[] sine = Enumerable.Range(0, 64).Select(i => Math.Sin(2 * Math.PI * 8 * i / 64)).ToArray();

        /// <summary>
        /// Throws InvalidCastException if the window is not a Form4 or its first drawable is not a
        /// point plot, which fails the calling test.
        /// </summary>
        static PointPlot Points(Form form)
        {
            return (PointPlot)((Form4)form).plotSurface2D1.Drawables[0];
        }

        [Fact]
        public void BasicInfoListsTheStatisticsOfThePlottedRange()
        {
            PlotArea area = App.Plot(App.Start(App.Series(-4, 0, 0, 0)), 0);
            string text = null;
            App.Answer(() => area.basicInfoToolStripMenuItem_Click(null, null), form => { text = ((Form4)form).textBox1.Text; return DialogResult.OK; });
            // For -4, 0, 0, 0: the sum is -4 and the mean is -1; the squared deviations 9, 1, 1, 1
            // total 12, and dividing by the count 4 gives a variance of 3. Mean absolute value 4/4
            // = 1, RMS sqrt(16/4) = 2. Math.Sqrt(3) is formatted with the default ToString, so the
            // window must format it the same way.
            Assert.Contains("Number : 4\r\nSum : -4\r\nAverage : -1\r\nStandard Deviation : " + Math.Sqrt(3) + "\r\nAverage of Absolute Values : 1\r\nRMS : 2\r\n", text);
        }

        [Fact]
        public void MovingAverageSmoothsThePlotOrSaysTheDataAreTooFew()
        {
            PlotArea area = App.Plot(App.Start(App.Series(1, 2, 6, 1, 2, 6)), 0);
            // A value of 1 averages each point with one neighbour on each side, a window of three:
            // (1+2+6)/3, (2+6+1)/3 and so on all give 3, and six points yield four.
            App.Answer(() => area.movingAverageToolStripMenuItem_Click(null, null), form => { ((Form5)form).numericUpDown1.Value = 1; return DialogResult.OK; });
            Assert.Equal(new double[] { 3, 3, 3, 3 }, App.Line(area, 0).yData);
            // The first average is centred on the second row, so its time is 01:00, not the file's
            // first timestamp.
            Assert.Equal(new DateTime(2024, 1, 1, 1, 0, 0), App.Line(area, 0).xData[0]);

            // A half-width of 3 needs seven points, more than the line holds, so the run ends in
            // one message box and the plotted line keeps its four values.
            App.Answer(() => area.movingAverageToolStripMenuItem_Click(null, null),
                form => { ((Form5)form).numericUpDown1.Value = 3; return DialogResult.OK; },
                message => DialogResult.OK);
            Assert.Equal(4, App.Line(area, 0).yData.Length);
        }

        [Fact]
        public void DftPeaksAtTheFrequencyOfASine()
        {
            PlotArea area = App.Plot(App.Start(App.Series(sine)), 0);
            PointPlot spectrum = null;
            App.Answer(() => area.dFTToolStripMenuItem_Click(null, null), form => { spectrum = Points(form); return DialogResult.OK; });
            // Only the first half of the 64 bins is searched, because bins 33 to 63 mirror bins 31
            // to 1 for real input.
            double[] amplitude = ((double[])spectrum.OrdinateData).Take(32).ToArray();
            // The abscissa is in bins, that is cycles per record, so the peak sits at 8.
            Assert.Equal(8, ((double[])spectrum.AbscissaData)[Array.IndexOf(amplitude, amplitude.Max())]);
            // The amplitude is |X(8)| divided by the sample count: 32 / 64 = 0.5.
            Assert.Equal(0.5, amplitude[8], 9);
        }

        [Fact]
        public void FftDrawsThePowerSpectrumSmoothedAtTheRightFrequencies()
        {
            PlotArea area = App.Plot(App.Start(App.Series(sine)), 0);
            PointPlot spectrum = null;
            string title = null;
            // Two windows open in turn: Form6 takes the options and the title, then Form4 shows
            // the spectrum, which is captured before it closes.
            App.Answer(() => area.fFTToolStripMenuItem_Click(null, null),
                form =>
                {
                    Form6 options = (Form6)form;
                    options.checkBox1.Checked = true;
                    options.listBox2.SelectedIndex = 1;
                    options.numericUpDown1.Value = 1;
                    options.textBox1.Text = "Spectrum";
                    return DialogResult.OK;
                },
                form => { spectrum = Points(form); title = ((Form4)form).plotSurface2D1.Title; return DialogResult.OK; });
            double[] frequency = (double[])spectrum.AbscissaData, power = (double[])spectrum.OrdinateData;
            Assert.Equal("Spectrum", title);
            // Thirty frequencies from 2 to 31, so power entry i belongs to frequency i + 2.
            Assert.Equal(Enumerable.Range(2, 30).Select(f => (double)f), frequency);
            // |X(8)| is 32 and every other bin 0, so each window holding bin 8 averages to 1024/3.
            Assert.Equal(new[] { 0, 341.333333, 341.333333, 341.333333, 0 }, power.Skip(4).Take(5).Select(p => Math.Round(p, 6)));
        }

        [Fact]
        public void SelfAffineAnalysisFindsTheHurstExponentOfARandomWalk()
        {
            // A fixed seed keeps the walk and the estimated exponent the same on every run.
            Random random = new Random(1);
            double[] walk = new double[2000];
            // Steps are uniform in [-0.5, 0.5), giving an uncorrelated walk whose Hurst exponent
            // is near 0.5; the range allows for the estimate's spread over 2000 points.
            for (int i = 1; i < walk.Length; i++) { walk[i] = walk[i - 1] + random.NextDouble() - 0.5; }
            PlotArea area = App.Plot(App.Start(App.Series(walk)), 0);
            string text = null;
            App.Answer(() => area.selfAffineFractalToolStripMenuItem_Click(null, null), form => { text = ((Form4)form).textBox1.Text; return DialogResult.OK; });
            // Takes the text after the label up to the next carriage return; double.Parse uses the
            // current culture, as the window's formatting does.
            double hurst = double.Parse(text.Split(new[] { "Hurst Exponent : " }, StringSplitOptions.None)[1].Split('\r')[0]);
            Assert.InRange(hurst, 0.35, 0.65);

            // Constant data have no spread in any window: reported instead of redrawing forever.
            area = App.Plot(App.Start(App.Series(5, 5, 5)), 0);
            // The only answer is the message box; App.Answer fails the test if any further window
            // opens.
            App.Answer(() => area.selfAffineFractalToolStripMenuItem_Click(null, null), message => DialogResult.OK);
        }

        [Fact]
        public void SetYRangeTakesTheTypedLimits()
        {
            PlotArea area = App.Plot(App.Start(App.Series(1, 2)), 0);
            // textBox1 holds the upper limit and textBox2 the lower one.
            App.Answer(() => area.setYRangeToolStripMenuItem_Click(null, null), form => { ((Form2)form).textBox1.Text = "50"; ((Form2)form).textBox2.Text = "-5"; return DialogResult.OK; });
            Assert.Equal(50, area.YAxis1.WorldMax);
            Assert.Equal(-5, area.YAxis1.WorldMin);

            // Text that is not a number is reported, and neither limit changes.
            App.Answer(() => area.setYRangeToolStripMenuItem_Click(null, null), form => { ((Form2)form).textBox1.Text = "60"; ((Form2)form).textBox2.Text = "abc"; return DialogResult.OK; }, message => DialogResult.OK);
            // Both limits keep their earlier values even though the upper text, 60, was a valid
            // number.
            Assert.Equal(50, area.YAxis1.WorldMax);
            Assert.Equal(-5, area.YAxis1.WorldMin);
        }

        [Fact]
        public void PlotAsVectorJoinsTwoColumnsIntoArrows()
        {
            Form1 form1 = App.Start(App.Series(1, 2));
            App.Plot(form1, 0);
            PlotArea area = App.Plot(form1, 1);
            // Both plotted columns go into one vector plot, leaving a single line plot in the
            // area.
            area.plotAsVectorToolStripMenuItem_Click(null, null);
            LinePlot2 vectors = Assert.Single(area.linePlots.Values.Cast<LinePlot2>());
            // Each row becomes three points; for the second row the ordinates run 0, 2, 0, where 2
            // is that row's 湿度 value, and the first row gives 0, 0, 0.
            Assert.Equal(new double[] { 0, 0, 0, 0, 2, 0 }, (double[])vectors.OrdinateData);
            DateTime[] x = (DateTime[])vectors.AbscissaData;
            // The second point of the second row lies later in time than its first, so the vector
            // has a horizontal extent.
            Assert.True(x[4] > x[3]);
        }

        [Fact]
        public void ExportCopiesThePlottedDataAsText()
        {
            PlotArea area = App.Plot(App.Start(App.Series(1, 2)), 0);
            // The handler writes to the clipboard, which the next line reads back.
            area.asDataToolStripMenuItem_Click(null, null);
            string text = Clipboard.GetText();
            Assert.StartsWith("気温", text);
            // The row is the timestamp in DateTime's default format, a tab, then the value; the
            // line starts with the column header.
            Assert.Contains(new DateTime(2024, 1, 1, 1, 0, 0) + "\t2", text);
        }

        [Fact]
        public void LogAxesShiftZeroDataByATenthOfTheSecondSmallest()
        {
            using (Form4 form4 = new Form4())
            {
                // The abscissa holds a zero, which a log axis cannot place, while the ordinate has
                // none.
                form4.AddPointPlot(new double[] { 0, 2, 10 }, new double[] { 1, 10, 100 }, "x", "y");
                App.Answer(() => form4.useLogAxisToolStripMenuItem_Click(null, null), message => DialogResult.OK);
                // The second smallest abscissa is 2, a tenth of it is 0.2, and adding that to
                // every value gives 0.2, 2.2, 10.2; one message box reports the shift.
                Assert.Equal(new[] { 0.2, 2.2, 10.2 }, ((double[])Points(form4).AbscissaData).Select(x => Math.Round(x, 9)));
                Assert.IsType<LogAxis>(form4.plotSurface2D1.XAxis1);
            }
        }

        [Fact]
        public void TheRegressionLineIsTheLeastSquaresFit()
        {
            double angle, intercept, mse;
            Common.LeastSquaresMethod(new double[] { 0, 1, 2 }, new double[] { 0, 2, 1 }, out angle, out intercept, out mse);
            // For (0,0), (1,2), (2,1) both means are 1, Sxy = 1 and Sxx = 2, so the slope is 0.5
            // and the intercept 1 - 0.5 = 0.5. The fitted values 0.5, 1, 1.5 leave residuals -0.5,
            // 1, -0.5, whose squares sum to 1.5, and 1.5 / 3 = 0.5, so the mean squared error
            // divides by n.
            Assert.Equal(new[] { 0.5, 0.5, 0.5 }, new[] { angle, intercept, mse }.Select(v => Math.Round(v, 9)));
        }
    }
}
