// Stands in for the NPlot charting library, which is not available here: the axes that
// TimeSeriesViewer sets, with world ranges, tick positions and tick labels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace NPlot
{
    public abstract class Axis
    {
        public double WorldMin { get; set; }
        public double WorldMax { get; set; }
        public string Label { get; set; } = "";
        public Color Color { get; set; } = Color.Black;
        public Color TickTextColor { get; set; } = Color.Black;
        public bool TickTextNextToAxis { get; set; } = true;
        public bool HideTickText { get; set; }
        public string NumberFormat { get; set; }

        protected Axis()
        {
        }

        protected Axis(Axis a)
        {
            WorldMin = a.WorldMin;
            WorldMax = a.WorldMax;
            Label = a.Label;
            Color = a.Color;
            TickTextColor = a.TickTextColor;
            TickTextNextToAxis = a.TickTextNextToAxis;
            HideTickText = a.HideTickText;
            NumberFormat = a.NumberFormat;
        }

        public double WorldLength
        {
            get { return WorldMax - WorldMin; }
        }

        /// <summary>Widens each end of the range by fraction times its length.</summary>
        public void IncreaseRange(double fraction)
        {
            double margin = WorldLength * fraction;
            WorldMin -= margin;
            WorldMax += margin;
        }

        /// <summary>Where a world value lies along the axis: 0 at WorldMin, 1 at WorldMax.</summary>
        internal virtual double Fraction(double value)
        {
            return WorldLength == 0 ? 0.5 : (value - WorldMin) / WorldLength;
        }

        internal virtual double TickStep()
        {
            return NiceStep(WorldLength / 5);
        }

        /// <summary>The world values of the ticks: whole multiples of the step inside the range.</summary>
        internal virtual double[] TickValues()
        {
            List<double> ticks = new List<double>();
            double step = TickStep();
            if (step > 0 && !double.IsInfinity(WorldLength))
            {
                double first = Math.Ceiling(WorldMin / step) * step;
                for (int i = 0; i < 50 && first + i * step <= WorldMax; i++)
                {
                    ticks.Add(first + i * step);
                }
            }
            return ticks.ToArray();
        }

        internal virtual string TickText(double value)
        {
            return value.ToString("G5");
        }

        /// <summary>The smallest of 1, 2 and 5 times a power of ten that is not below rough.</summary>
        internal static double NiceStep(double rough)
        {
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double mantissa = rough / power;
            return (mantissa <= 1 ? 1 : mantissa <= 2 ? 2 : mantissa <= 5 ? 5 : 10) * power;
        }
    }

    public class LinearAxis : Axis
    {
        public double LargeTickStep { get; set; }

        public LinearAxis()
        {
        }

        public LinearAxis(Axis a) : base(a)
        {
        }

        internal override double TickStep()
        {
            return LargeTickStep > 0 ? LargeTickStep : base.TickStep();
        }
    }

    /// <summary>Places values and ticks on a log10 scale; LargeTickStep counts decades.</summary>
    public class LogAxis : LinearAxis
    {
        public LogAxis(Axis a) : base(a)
        {
        }

        internal override double Fraction(double value)
        {
            return Exponents().Fraction(Math.Log10(value));
        }

        internal override double[] TickValues()
        {
            return Exponents().TickValues().Select(exponent => Math.Pow(10, exponent)).ToArray();
        }

        LinearAxis Exponents()
        {
            return new LinearAxis { WorldMin = Math.Log10(WorldMin), WorldMax = Math.Log10(WorldMax), LargeTickStep = LargeTickStep };
        }
    }

    /// <summary>An axis whose world values are DateTime.Ticks; NumberFormat is a DateTime format.</summary>
    public class DateTimeAxis : Axis
    {
        static readonly double[] seconds = { 1, 2, 5, 10, 30, 60, 300, 900, 1800, 3600, 10800, 21600, 43200, 86400, 172800, 604800, 2592000, 7776000, 31536000 };

        internal override double TickStep()
        {
            double rough = WorldLength / TimeSpan.TicksPerSecond / 5;
            if (rough < 1)
            {
                return base.TickStep();
            }
            foreach (double step in seconds)
            {
                if (step >= rough) { return step * TimeSpan.TicksPerSecond; }
            }
            return NiceStep(rough / 31536000) * 31536000 * TimeSpan.TicksPerSecond;
        }

        internal override string TickText(double value)
        {
            return new DateTime((long)value).ToString(NumberFormat);
        }
    }
}
