// Stands in for the NPlot charting library, which is not available here: the legend box and the
// settings that TimeSeriesViewer gives it.
using System.Collections;
using System.Drawing;

namespace NPlot
{
    public class LegendBase
    {
        public enum BorderType
        {
            Line
        }
    }

    public class Legend : LegendBase
    {
        public enum Placement
        {
            Inside
        }

        public bool AutoScaleText { get; set; }
        public BorderType BorderStyle { get; set; }
        public Color BorderColor { get; set; } = Color.Black;
        public Color BackgroundColor { get; set; } = Color.White;
        public Placement VerticalEdgePlacement { get; set; }
        public Placement HorizontalEdgePlacement { get; set; }
        public bool NeverShiftAxes { get; set; }
        public int NumberItemsHorizontally { get; set; } = 1;
        public int XOffset { get; set; }
        public int YOffset { get; set; }
        /// <summary>The legend is drawn at the top left of the plot area, the one place offered here.</summary>
        public void AttachTo(PlotSurface2D.XAxisPosition xAxis, PlotSurface2D.YAxisPosition yAxis)
        {
        }

        /// <summary>
        /// Draws a box at position listing each item of plots that is a plot shown in the legend:
        /// a short line and the label, both in the plot's colour. Other items are passed over.
        /// margin is the space in pixels around the items.
        /// </summary>
        public void Draw(Graphics g, Point position, ArrayList plots, int margin)
        {
            ArrayList items = new ArrayList();
            float width = 0;
            foreach (object item in plots)
            {
                BaseSequencePlot plot = item as BaseSequencePlot;
                if (plot != null && plot.ShowInLegend)
                {
                    items.Add(plot);
                    width = System.Math.Max(width, g.MeasureString(plot.Label, SystemFonts.DefaultFont).Width);
                }
            }
            if (items.Count == 0)
            {
                return;
            }
            float lineHeight = SystemFonts.DefaultFont.GetHeight(g);
            RectangleF box = new RectangleF(position.X, position.Y, width + 24 + 2 * margin, lineHeight * items.Count + 2 * margin);
            using (Brush background = new SolidBrush(BackgroundColor))
            using (Pen border = new Pen(BorderColor))
            {
                g.FillRectangle(background, box);
                g.DrawRectangle(border, box.X, box.Y, box.Width, box.Height);
            }
            for (int i = 0; i < items.Count; i++)
            {
                BaseSequencePlot plot = (BaseSequencePlot)items[i];
                float y = box.Y + margin + lineHeight * i;
                using (Pen pen = new Pen(plot.LegendColor, 2))
                using (Brush text = new SolidBrush(plot.LegendColor))
                {
                    g.DrawLine(pen, box.X + margin + 2, y + lineHeight / 2, box.X + margin + 20, y + lineHeight / 2);
                    g.DrawString(plot.Label, SystemFonts.DefaultFont, text, box.X + margin + 22, y);
                }
            }
        }
    }
}
