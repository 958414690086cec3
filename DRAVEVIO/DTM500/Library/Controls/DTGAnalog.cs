using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A gauge: a half circle from min (left) to max (right) with a needle at the value, the
    /// limit marks when VisibleLimit is set, and the value with its unit below the needle.
    /// </summary>
    public class DTGAnalog : DTGGraphControl
    {
        /// <summary>
        /// Resource id of the caption, resolved through the parent.
        /// </summary>
        public string CaptionId { get; set; }
        public bool VisibleLimit { get; set; }

        protected override string Caption
        {
            get { return ResourceText(CaptionId); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF centre = new PointF(Width / 2f, Height - 35);
            float radius = Math.Min(Width / 2f - 15, Height - 60);
            if (radius <= 10)
                return;
            using (Pen arc = new Pen(Color.Black, 3))
                graphics.DrawArc(arc, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius, 180, 180);
            for (int i = 0; VisibleLimit && i < Limits.Length; i++)
                DrawRay(graphics, LimitPen(i), centre, Fraction(Limits[i]), radius - 10, radius + 4);
            using (Pen needle = new Pen(Color.DarkBlue, 2))
                DrawRay(graphics, needle, centre, Fraction(Value), 0, radius - 15);
            graphics.FillEllipse(Brushes.DarkBlue, centre.X - 4, centre.Y - 4, 8, 8);
            graphics.DrawString(ScaleText(Min), Font, Brushes.Black, centre.X - radius - 10, centre.Y + 4);
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far })
                graphics.DrawString(ScaleText(Max), Font, Brushes.Black, centre.X + radius + 10, centre.Y + 4, right);
            using (Font bold = new Font(Font, FontStyle.Bold))
                DrawCentred(graphics, ValueText + " " + UnitText, bold, ValueBrush, new RectangleF(0, centre.Y + 8, Width, 25));
        }

        /// <summary>
        /// Draws the part of the ray at a scale fraction between two distances from the centre;
        /// nothing for NaN.
        /// </summary>
        private static void DrawRay(Graphics graphics, Pen pen, PointF centre, double fraction, float from, float to)
        {
            if (double.IsNaN(fraction))
                return;
            double angle = Math.PI * (1 + fraction);
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            graphics.DrawLine(pen, centre.X + from * cos, centre.Y + from * sin, centre.X + to * cos, centre.Y + to * sin);
        }
    }
}
