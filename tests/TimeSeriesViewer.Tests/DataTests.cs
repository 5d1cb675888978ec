/*
 * Checks file parsing by DataFile and the statistics helpers in Common directly, with no window
 * open.
 */
using System;
using Xunit;

namespace TimeSeriesViewer.Tests
{
    public class DataTests
    {
        [Fact]
        public void AFileWithoutAHeaderIsRefused()
        {
            // The rows have a date and a value but no header line, so the constructor throws a
            // plain Exception.
            Exception refused = Assert.Throws<Exception>(() => new DataFile(App.File("2024/01/01,1\n2024/01/02,2\n")));
            Assert.Equal("見出し行が検出されませんでした", refused.Message);
        }

        [Fact]
        public void ACellThatIsNotANumberIsStoredAsMissing()
        {
            DataFile file = new DataFile(App.File("日時,a\n2024/01/01,1\n2024/01/02,x\n"));
            // The unparsable x is kept in its row as Common.欠損代表値 rather than dropped.
            Assert.Equal(new[] { 1, Common.欠損代表値 }, file.GetDataColumn(0));
        }

        [Fact]
        public void StatisticsUseInclusiveWindowsAndThePopulation()
        {
            // The end index is inclusive: indices 1 to 3 give (2+3+4)/3 = 3, and 100 is left out.
            Assert.Equal(3, Common.GetAverage(new double[] { 1, 2, 3, 4, 100 }, 1, 3));
            // Population form: {1, 3} has a mean of 2 and squared deviations of 1 and 1, so the
            // variance is 2/2 = 1; dividing by n-1 would give sqrt 2.
            Assert.Equal(1, Common.GetStandardDeviation(new double[] { 1, 3 }));
            Assert.Equal(0, Common.GetStandardDeviation(new double[] { 5 }));
        }

        [Fact]
        public void MovingAverageNeedsOneFullWindow()
        {
            double[] x = { 1, 2, 3 }, y = { 2, 4, 9 };
            // Both arrays are replaced through ref: a half-width of 1 turns three points into one,
            // at the centre x 2 with mean (2+4+9)/3 = 5.
            Common.GetMovingAverage(ref x, ref y, 1);
            Assert.Equal(new double[] { 2 }, x);
            Assert.Equal(new double[] { 5 }, y);
            // The arrays now hold one point, fewer than the three that one window needs.
            Exception tooFew = Assert.Throws<Exception>(() => Common.GetMovingAverage(ref x, ref y, 1));
            Assert.Equal("Not enough data number.", tooFew.Message);
        }
    }
}
