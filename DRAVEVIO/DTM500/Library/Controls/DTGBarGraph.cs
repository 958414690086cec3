using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A horizontal bar from min to max filled up to the value, with the limit marks, the scale
    /// ends and the value with its unit below.
    /// </summary>
    public class DTGBarGraph : DTGGraphControl
    {
        /// <summary>
        /// The caption as shown; CaptionID is resolved through the parent when it is empty.
        /// </summary>
        public string BarGraphCaption { get; set; }
        public string CaptionID { get; set; }

        protected override string Caption
        {
            get { return string.IsNullOrEmpty(BarGraphCaption) ? ResourceText(CaptionID) : BarGraphCaption; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            Rectangle bar = new Rectangle(10, 30, Width - 20, 40);
            double fraction = Fraction(Value);
            if (!double.IsNaN(fraction))
                graphics.FillRectangle(Brushes.SteelBlue, bar.Left, bar.Top, (float)(fraction * bar.Width), bar.Height);
            graphics.DrawRectangle(Pens.Black, bar);
            for (int i = 0; i < Limits.Length; i++)
            {
                double limit = Fraction(Limits[i]);
                if (!double.IsNaN(limit))
                {
                    float x = bar.Left + (float)(limit * bar.Width);
                    graphics.DrawLine(LimitPen(i), x, bar.Top - 5, x, bar.Bottom + 5);
                }
            }
            graphics.DrawString(ScaleText(Min), Font, Brushes.Black, bar.Left, bar.Bottom + 6);
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far })
                graphics.DrawString(ScaleText(Max), Font, Brushes.Black, bar.Right, bar.Bottom + 6, right);
            using (Font bold = new Font(Font, FontStyle.Bold))
                DrawCentred(graphics, ValueText + " " + UnitText, bold, ValueBrush, new RectangleF(0, bar.Bottom + 20, Width, 30));
        }
    }
}
