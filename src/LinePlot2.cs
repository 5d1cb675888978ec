/*
 * Draws one value column of a loaded file as an NPlot line, limited to the main form's date range,
 * and runs analyses on the points it currently holds. SetData cuts the range out of the file into
 * xData and yData and hands them to the plot. The statistics, Hurst estimate, DFT and FFT read
 * yData and show their results in a Form4 dialog. MovingAverage replaces both arrays, so later
 * analyses and the plot see the smoothed series until SetData runs again.
 */
using System;
using NPlot;
using System.Drawing;
using Exocortex.DSP;

namespace TimeSeriesViewer
{
    public class LinePlot2 : LinePlot
    {
        public int dataFileIndex;
        public int columnIndex;
        internal DateTime[] xData;
        internal double[] yData;

        public LinePlot2(int dataFileIndex, int columnIndex, Color plotColor)
        {
            this.dataFileIndex = dataFileIndex;
            this.columnIndex = columnIndex;

            Pen.Width = 1f;
            Color = plotColor;
            Shadow = false;

            Label = Program.form1.dataFiles[dataFileIndex].labelNodes[columnIndex].Text;
            ShowInLegend = true;

            SetData();
        }

        /// <summary>
        /// Sets x, ydata within the selected period
        /// </summary>
        public void SetData()
        {
            // The bounds are the first time at or after the start picker and the last at or before
            // the end picker. With hourly times 0:00 to 9:00 and a range of 2:30 to 6:00, they are
            // indexes 3 and 6, so length is 4. The slice is the wanted range only when the file's
            // times ascend.
            int startIndex = Array.FindIndex(Program.form1.dataFiles[dataFileIndex].DateTimes, delegate(DateTime dateTime) { return dateTime >= Program.form1.dateTimePicker1.Value; });
            int endIndex = Array.FindLastIndex(Program.form1.dataFiles[dataFileIndex].DateTimes, delegate(DateTime dateTime) { return dateTime <= Program.form1.dateTimePicker2.Value; });

            int length = endIndex - startIndex + 1;
            // When no time falls inside the range, or the start picker is after the end picker,
            // both arrays are left empty instead of the copy failing.
            if (startIndex == -1 | endIndex == -1 | length < 0)//Limitが範囲外
            {
                length = 0;
                startIndex = 0;
            }


            xData = new DateTime[length];
            yData = new double[length];

            //Copy Constrainedは一次元配列用なので二次元配列のあるDataは使用できない
            Array.ConstrainedCopy(Program.form1.dataFiles[dataFileIndex].DateTimes, startIndex, xData, 0, length);
            Array.ConstrainedCopy(Program.form1.dataFiles[dataFileIndex].GetDataColumn(columnIndex), startIndex, yData, 0, length);

            AbscissaData = xData;
            OrdinateData = yData;
        }

        #region 解析メソッド

        internal string GetBasicInfo()
        {
            string result = "<Basic Information of Original Data> \r\n" +
                            "Number : " + yData.Length + "\r\n" +
                            "Sum : " + Common.GetSum(yData) + "\r\n" +
                            "Average : " + Common.GetAverage(yData) + "\r\n" +
                            "Standard Deviation : " + Common.GetStandardDeviation(yData) + "\r\n" +
                            "Average of Absolute Values : " + Common.GetAverageOfAbsolute(yData) + "\r\n" +
                            "RMS : " + Common.GetRMS(yData) + "\r\n";

            return result;
        }

        internal void SelfAffineFractalAnalysis()
        {
            int iterationTimes = 1000;
            double[] X = new double[iterationTimes];
            double[] RS = new double[iterationTimes];
            Random random = new Random();

            // With no spread in the data, every window would be redrawn below without end.
            if (Common.GetStandardDeviation(yData) == 0)
            {
                System.Windows.Forms.MessageBox.Show("All values are the same.");
                return;
            }

            for (int i = 0; i < iterationTimes; i++)
            {
                // T is spread evenly on a log scale from 1 up to the data length, since exp(ln n ·
                // u) with u in [0, 1) spans that range. startIndex then picks any window of size T
                // that fits.
                int T = Common.round(Math.Exp(Math.Log(yData.Length) * random.NextDouble()));
                int startIndex = random.Next(yData.Length - T + 1);
                double[] subdata = new double[T];
                Array.ConstrainedCopy(yData, startIndex, subdata, 0, T);

                X[i] = Math.Log(T);

                RS[i] = Math.Log(Common.GetStandardDeviation(subdata));

                // A window with no spread, or one shorter than a fiftieth of the data, is drawn
                // again by repeating i, and the retry overwrites its values. Integer division
                // makes that limit 0 below 50 points.
                if (Common.GetStandardDeviation(subdata) == 0 | T < (yData.Length / 50))
                { i--; }

            }

            using (Form4 plotwindow = new Form4())
            {
                // The value returned by fitting ln(std) against ln(T) is what is shown as the
                // Hurst exponent.
                double result = plotwindow.AddRegressionLine(X, RS);
                plotwindow.AddPointPlot(X, RS, "logT", "logX");
                plotwindow.AddText("Hurst Exponent : " + result.ToString());
                plotwindow.ShowDialog();
            }
        }

        internal void DFT()
        {
            int N = yData.Length;
            Complex[] DFTresult = new Complex[N];
            double[] amplitude = new double[N];
            double[] frequency = new double[N];

            // Each bin i adds up y_j times this N-th root of unity raised to i·j, a loop of N²
            // steps. Amplitude is the modulus divided by N, and the x value is the bin number, not
            // a frequency in hertz.
            Complex mee = new Complex(Math.Cos(-2.0 * Math.PI / N), Math.Sin(-2.0 * Math.PI / N));
            for (int i = 0; i < N; i++)
            {
                DFTresult[i] = Complex.Zero;
                for (int j = 0; j < N; j++)
                {
                    DFTresult[i] = DFTresult[i] + yData[j] * ComplexMath.Pow(mee, (double)i * j);
                }
                amplitude[i] = (DFTresult[i].GetModulus()) / N;
                frequency[i] = i;
            }

            using (Form4 plotwindow = new Form4())
            {
                plotwindow.AddPointPlot(frequency, amplitude, "Frequency", "Amplitude");
                plotwindow.AddText(GetBasicInfo());
                plotwindow.AddNote("DFT assumes data with equal interval");
                plotwindow.ShowDialog();
            }
        }

        internal void FFT(bool パワースペクトルを求めるか, bool 両対数軸を用いるか, bool 回帰直線を追加するか, string データ窓, string スペクトル窓, int スペクトル窓半径, string タイトル)
        {
            int N = yData.Length;

            int p = 0;
            // N becomes the largest power of two not above the length. For example, 1000 points
            // give p 9 and N 512, and the remaining points are ignored.
            while (N >= Math.Pow(2, p + 1)) { p++; }//Nは2^p以下の最大の整数
            N = (int)Math.Pow(2, p);

            //読み込んだデータを使って、複素数alpha[]に格納する。虚部には0を設定する。
            Complex[] alpha = new Complex[N];
            for (int k = 0; k < N; k++)
            { alpha[k] = new Complex(yData[k], 0.0); }

            switch (データ窓)
            {
                case "Hanning":
                    for (int k = 0; k < N; k++)
                    { alpha[k].Re *= Math.Pow(Math.Cos(Math.PI * (k - N / 2.0) / N), 2); }
                    break;

                case "None":
                default:
                    break;
            }

            //フーリエ変換
            Fourier.FFT(alpha, N, FourierDirection.Forward);


            //フーリエ変換の処理
            double[] X = new double[N / 2];//フーリエ変換結果※配列の要素数はN/2であることに注意！！
            double[] Y_spec = new double[N / 2];//フーリエ変換結果※配列の要素数はN/2であることに注意！！

            //結果を配列alpha[].Re と alpha[].Im にいれる

            //フーリエ変換：計算とスペクトル窓
            //横軸
            for (int k = 0; k < N / 2; k++)
            { X[k] = k + 1; }//値の小さい方から表示させる。直流成分は表示しない。

            //縦軸
            for (int k = 0; k < X.Length; k++)
            {
                // Reading bin k + 1 skips alpha[0], the DC term, so the N/2 values cover bins 1
                // through N/2. The log-log option takes natural logs of both axes.
                Y_spec[k] = alpha[k + 1].GetModulus();

                if (パワースペクトルを求めるか) { Y_spec[k] = Math.Pow(Y_spec[k], 2); }


                if (両対数軸を用いるか)
                {
                    X[k] = Math.Log(X[k]);
                    Y_spec[k] = Math.Log(Y_spec[k]);
                }
            }

            //スペクトル窓は縦軸を求めた後に掛ける
            switch (スペクトル窓)
            {
                case "None":
                    break;

                case "Moving Average":
                    // Smoothing runs after squaring and taking logs. The arrays are passed by
                    // reference, so the plot shows whatever GetMovingAverage leaves in X and
                    // Y_spec.
                    Common.GetMovingAverage(ref X, ref Y_spec, スペクトル窓半径);
                    break;

                default:
                    break;
            }

            using (Form4 superviewer = new Form4())
            {
                superviewer.AddPointPlot(X, Y_spec, "Frequency", パワースペクトルを求めるか ? "Power" : "Amplitude");
                superviewer.AddGraphTitle(タイトル);
                superviewer.AddText(GetBasicInfo());
                superviewer.AddNote("FFT assumes data with equal interval");
                superviewer.AddNote("FFT used only first " + N.ToString() + " values");
                superviewer.AddNote("DC component is not plotted");

                if (両対数軸を用いるか)
                { superviewer.AddNote("This is already a log-log plot."); }

                if (回帰直線を追加するか)
                { superviewer.AddRegressionLine(X, Y_spec); }

                superviewer.ShowDialog();
            }
        }

        internal void MovingAverage(int radius)
        {
            int length = yData.Length;
            int newLength = yData.Length - radius * 2;

            // The window needs 2·radius + 1 points. With 10 points and radius 2, the result has 6
            // points; the first is Common.GetAverage over indexes 0 to 4, placed at the time of
            // point 2.
            if (length < radius * 2 + 1)
            {
                throw new Exception("Not enough data number.");
            }

            DateTime[] newx = new DateTime[newLength];
            double[] newy = new double[newLength];

            for (int i = radius; i < length - radius; i++)
            {
                newx[i - radius] = xData[i];
                newy[i - radius] = Common.GetAverage(yData, i - radius, i + radius);
            }

            xData = newx; yData = newy;

            AbscissaData = xData;
            OrdinateData = yData;
        }

        #endregion
    }
}
