using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The value as large text with its unit beside it, under the caption.
    /// </summary>
    public class DTGDigital : DTGGraphControl
    {
        /// <summary>
        /// The caption as shown; CaptionID is resolved through the parent when it is empty.
        /// </summary>
        public string DigitalCaption { get; set; }
        public string CaptionID { get; set; }
        public string FormatValue { get; set; }

        protected override string Caption
        {
            get { return string.IsNullOrEmpty(DigitalCaption) ? ResourceText(CaptionID) : DigitalCaption; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            using (Font large = new Font(Font.FontFamily, Math.Max(8, Height / 4f), FontStyle.Bold))
            using (Font unit = new Font(Font.FontFamily, Math.Max(8, Height / 8f)))
            {
                SizeF valueSize = graphics.MeasureString(ValueText, large), unitSize = graphics.MeasureString(UnitText, unit);
                float x = (Width - valueSize.Width - unitSize.Width) / 2, y = 10 + (Height - valueSize.Height) / 2;
                graphics.DrawString(ValueText, large, ValueBrush, x, y);
                graphics.DrawString(UnitText, unit, Brushes.Black, x + valueSize.Width, y + valueSize.Height - unitSize.Height - unit.Height / 4);
            }
        }
    }
}
