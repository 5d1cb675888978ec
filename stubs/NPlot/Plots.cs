// Stands in for the NPlot charting library, which is not available here: the sequence plots that
// TimeSeriesViewer draws (lines, point markers and histogram bars).
using System;
using System.Collections;
using System.Drawing;

namespace NPlot
{
    public abstract class BaseSequencePlot
    {
        /// <summary>An array of double or DateTime values; it is handed back as it was set.</summary>
        public object AbscissaData { get; set; }
        public object OrdinateData { get; set; }
        public string Label { get; set; } = "";
        public bool ShowInLegend { get; set; } = true;

        internal abstract Color LegendColor { get; }

        /// <summary>Draws the plot; map turns a world (x, y) into a pixel.</summary>
        internal abstract void Draw(Graphics g, Func<double, double, PointF> map);

        /// <summary>The values of data as doubles, DateTime values as their Ticks.</summary>
        internal static double[] Values(object data)
        {
            IList list = data as IList ?? new double[0];
            double[] values = new double[list.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = list[i] is DateTime ? ((DateTime)list[i]).Ticks : Convert.ToDouble(list[i]);
            }
            return values;
        }

        internal PointF[] Points(Func<double, double, PointF> map)
        {
            double[] x = Values(AbscissaData);
            double[] y = Values(OrdinateData);
            PointF[] points = new PointF[Math.Min(x.Length, y.Length)];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = map(x[i], y[i]);
            }
            return points;
        }
    }

    public class LinePlot : BaseSequencePlot
    {
        public Pen Pen { get; set; } = new Pen(Color.Black);
        public bool Shadow { get; set; }

        public Color Color
        {
            get { return Pen.Color; }
            set { Pen.Color = value; }
        }

        internal override Color LegendColor
        {
            get { return Color; }
        }

        internal override void Draw(Graphics g, Func<double, double, PointF> map)
        {
            PointF[] points = Points(map);
            if (points.Length > 1)
            {
                g.DrawLines(Pen, points);
            }
        }
    }

    public class Marker
    {
        public enum MarkerType
        {
            Cross2
        }

        public Color Color { get; set; } = Color.Black;
        public int Size { get; set; } = 4;
        public MarkerType Type { get; set; }
    }

    public class PointPlot : BaseSequencePlot
    {
        public Marker Marker { get; set; } = new Marker();

        internal override Color LegendColor
        {
            get { return Marker.Color; }
        }

        /// <summary>A diagonal cross of Marker.Size pixels at each point.</summary>
        internal override void Draw(Graphics g, Func<double, double, PointF> map)
        {
            float half = Marker.Size / 2f;
            using (Pen pen = new Pen(Marker.Color))
            {
                foreach (PointF p in Points(map))
                {
                    g.DrawLine(pen, p.X - half, p.Y - half, p.X + half, p.Y + half);
                    g.DrawLine(pen, p.X - half, p.Y + half, p.X + half, p.Y - half);
                }
            }
        }
    }

    public class HistogramPlot : BaseSequencePlot
    {
        public Color Color { get; set; } = Color.Black;
        public bool Filled { get; set; }
        /// <summary>Bars are centred on their abscissa rather than starting at it.</summary>
        public bool Center { get; set; }

        internal override Color LegendColor
        {
            get { return Color; }
        }

        /// <summary>A bar from zero to each ordinate, as wide as the closest spacing of the abscissae.</summary>
        internal override void Draw(Graphics g, Func<double, double, PointF> map)
        {
            double[] x = Values(AbscissaData);
            double[] y = Values(OrdinateData);
            double width = 1;
            for (int i = 1; i < x.Length; i++)
            {
                width = i == 1 ? Math.Abs(x[1] - x[0]) : Math.Min(width, Math.Abs(x[i] - x[i - 1]));
            }
            using (Brush brush = new SolidBrush(Color))
            using (Pen pen = new Pen(Color))
            {
                for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                {
                    double left = Center ? x[i] - width / 2 : x[i];
                    PointF a = map(left, 0), b = map(left + width, y[i]);
                    RectangleF bar = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
                    if (Filled) { g.FillRectangle(brush, bar); }
                    g.DrawRectangle(pen, bar.X, bar.Y, bar.Width, bar.Height);
                }
            }
        }
    }
}
