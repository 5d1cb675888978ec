using System;

namespace TimeSeriesViewer
{
    /// <summary>
    /// Statistics shared by the analyses, and the value that stands for a missing sample. Every
    /// value is used as given, the missing-value marker included.
    /// </summary>
    internal static class Common
    {
        /// <summary>Stored by DataFile for a cell that is not a number.</summary>
        internal const double 欠損代表値 = -9999;

        internal static double GetSum(double[] data)
        {
            double sum = 0;
            foreach (double value in data) { sum += value; }
            return sum;
        }

        internal static double GetAverage(double[] data)
        {
            return GetSum(data) / data.Length;
        }

        /// <summary>The average of data[start] to data[end], both ends included.</summary>
        internal static double GetAverage(double[] data, int start, int end)
        {
            double sum = 0;
            for (int i = start; i <= end; i++) { sum += data[i]; }
            return sum / (end - start + 1);
        }

        /// <summary>The population standard deviation (divided by N).</summary>
        internal static double GetStandardDeviation(double[] data)
        {
            double average = GetAverage(data);
            double sum = 0;
            foreach (double value in data) { sum += (value - average) * (value - average); }
            return Math.Sqrt(sum / data.Length);
        }

        internal static double GetAverageOfAbsolute(double[] data)
        {
            double sum = 0;
            foreach (double value in data) { sum += Math.Abs(value); }
            return sum / data.Length;
        }

        internal static double GetRMS(double[] data)
        {
            double sum = 0;
            foreach (double value in data) { sum += value * value; }
            return Math.Sqrt(sum / data.Length);
        }

        internal static double GetSmallest(double[] data)
        {
            double smallest = double.MaxValue;
            foreach (double value in data) { smallest = Math.Min(smallest, value); }
            return smallest;
        }

        internal static double GetLargest(double[] data)
        {
            double largest = double.MinValue;
            foreach (double value in data) { largest = Math.Max(largest, value); }
            return largest;
        }

        /// <summary>The smallest value above the smallest.</summary>
        internal static double Get2ndSmallest(double[] data)
        {
            double smallest = GetSmallest(data);
            double second = double.MaxValue;
            foreach (double value in data)
            {
                if (value > smallest) { second = Math.Min(second, value); }
            }
            return second;
        }

        /// <summary>Replaces each x in data with a*x+b.</summary>
        internal static void LinearTransform(double[] data, double a, double b)
        {
            for (int i = 0; i < data.Length; i++) { data[i] = a * data[i] + b; }
        }

        /// <summary>The line y = angle*x + intercept fitted to the points, and its mean square error.</summary>
        internal static void LeastSquaresMethod(double[] x, double[] y, out double angle, out double intercept, out double mse)
        {
            double xAverage = GetAverage(x);
            double yAverage = GetAverage(y);
            double sxy = 0, sxx = 0;
            for (int i = 0; i < x.Length; i++)
            {
                sxy += (x[i] - xAverage) * (y[i] - yAverage);
                sxx += (x[i] - xAverage) * (x[i] - xAverage);
            }
            angle = sxy / sxx;
            intercept = yAverage - angle * xAverage;
            mse = 0;
            for (int i = 0; i < x.Length; i++)
            {
                double error = y[i] - (angle * x[i] + intercept);
                mse += error * error / x.Length;
            }
        }

        internal static int round(double value)
        {
            return (int)Math.Round(value);
        }

        /// <summary>
        /// Replaces x and y with their centred moving averages over 2*radius+1 points: each x is
        /// the window centre and each y the window average, 2*radius fewer points in all.
        /// </summary>
        internal static void GetMovingAverage(ref double[] x, ref double[] y, int radius)
        {
            if (y.Length < radius * 2 + 1)
            {
                throw new Exception("Not enough data number.");
            }
            double[] newx = new double[y.Length - radius * 2];
            double[] newy = new double[y.Length - radius * 2];
            for (int i = radius; i < y.Length - radius; i++)
            {
                newx[i - radius] = x[i];
                newy[i - radius] = GetAverage(y, i - radius, i + radius);
            }
            x = newx; y = newy;
        }
    }
}
