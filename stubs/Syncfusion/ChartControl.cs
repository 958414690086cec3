// Stand-in for the third-party chart control (paid licence, not served): only what BralaNor calls.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Chart
{
    /// <summary>
    /// Draws one curve: the axes and a line through the points in their order. The Y axis spans
    /// YMin to YMax, the X axis the range of the X values.
    /// </summary>
    public class ChartControl : Control
    {
        /// <summary>
        /// Points[0] holds the X values, Points[1] the Y values of the same points.
        /// </summary>
        public double[][] Points = { new double[0], new double[0] };
        public float YMin, YMax = 100;

        public ChartControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle area = new Rectangle(50, 10, Width - 60, Height - 40);
            if (area.Width <= 0 || area.Height <= 0)
                return;
            Graphics graphics = e.Graphics;
            graphics.DrawLines(Pens.Black, new Point[] { new Point(area.Left, area.Top), new Point(area.Left, area.Bottom), new Point(area.Right, area.Bottom) });
            graphics.DrawString(YMax.ToString(), Font, Brushes.Black, 0, area.Top);
            graphics.DrawString(YMin.ToString(), Font, Brushes.Black, 0, area.Bottom - Font.Height);
            double[] x = Points[0], y = Points[1];
            if (x.Length == 0)
                return;
            // NaN as in Enumerable.Min and Max: the minimum is NaN when any value is, the
            // maximum only when all are.
            double xMin = x[0], xMax = x[0];
            for (int i = 1; i < x.Length; i++)
            {
                if (x[i] < xMin || double.IsNaN(x[i]))
                    xMin = x[i];
                if (x[i] > xMax || double.IsNaN(xMax))
                    xMax = x[i];
            }
            double xSpan = xMax - xMin, ySpan = YMax - YMin;
            graphics.DrawString(xMin.ToString(), Font, Brushes.Black, area.Left, area.Bottom + 5);
            graphics.DrawString((xMin + xSpan).ToString(), Font, Brushes.Black, area.Right - 40, area.Bottom + 5);
            PointF[] line = new PointF[x.Length];
            for (int i = 0; i < x.Length; i++)
                line[i] = new PointF(area.Left + (float)(xSpan > 0 ? (x[i] - xMin) / xSpan : 0) * area.Width,
                    area.Bottom - (float)(ySpan > 0 ? (y[i] - YMin) / ySpan : 0) * area.Height);
            graphics.SetClip(Rectangle.Inflate(area, 3, 3));
            foreach (PointF point in line)
                graphics.FillRectangle(Brushes.Blue, point.X - 2, point.Y - 2, 5, 5);
            if (line.Length > 1)
                using (Pen pen = new Pen(Color.Blue, 2))
                    graphics.DrawLines(pen, line);
        }
    }
}
