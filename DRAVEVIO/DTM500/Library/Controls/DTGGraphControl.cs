using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Base of the monitor graphs (bar graph, analog gauge, digital readout): the items of one
    /// observed value, read every CycleTimeValue seconds while EnableCycleValue is set, and the
    /// caption drawn at the top. A status item other than 0 draws the value red.
    /// </summary>
    public abstract class DTGGraphControl : DTGItemControl
    {
        /// <summary>
        /// Value, min and max; the limits in the order LoLo, Lo, Hi, HiHi. NaN when unknown.
        /// </summary>
        protected double Value = double.NaN, Min = double.NaN, Max = double.NaN;
        protected double[] Limits = { double.NaN, double.NaN, double.NaN, double.NaN };
        protected string ValueText = string.Empty, UnitText = string.Empty;
        protected Brush ValueBrush = Brushes.Black;

        protected DTGGraphControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        #region Public properties
        public string ObjectNameValue { get; set; }
        public string ObjectNameStatus { get; set; }
        public string ObjectNameMin { get; set; }
        public string ObjectNameMax { get; set; }
        public string ObjectNameHiLim { get; set; }
        public string ObjectNameHiHiLim { get; set; }
        public string ObjectNameLoLim { get; set; }
        public string ObjectNameLoLoLim { get; set; }
        public string ObjectNameUnit { get; set; }

        /// <summary>
        /// An item whose text is shown in place of the formatted value.
        /// </summary>
        public string ObjectNameDisplay { get; set; }

        /// <summary>
        /// Decimals of the value.
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// The value is the output current: without a unit it is shown in mA.
        /// </summary>
        public bool OutputCurrent { get; set; }

        /// <summary>
        /// Seconds between two readings.
        /// </summary>
        public int CycleTimeValue { get; set; }
        public bool EnableCycleValue { get; set; }
        public enmStatusType StatusType { get; set; }
        #endregion

        /// <summary>
        /// The caption drawn at the top.
        /// </summary>
        protected abstract string Caption { get; }

        /// <summary>
        /// Where a value lies between min and max, from 0 to 1; NaN when it can't be placed.
        /// </summary>
        protected double Fraction(double value)
        {
            return Max > Min ? Math.Max(0, Math.Min(1, (value - Min) / (Max - Min))) : double.NaN;
        }

        /// <summary>
        /// Min or max as the label of a scale end.
        /// </summary>
        protected string ScaleText(double value)
        {
            return double.IsNaN(value) ? string.Empty : value.ToString("F" + Math.Max(0, Precision), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The pen of a limit mark: red for LoLo and HiHi, orange for Lo and Hi.
        /// </summary>
        protected static Pen LimitPen(int index)
        {
            return index == 0 || index == 3 ? Pens.Red : Pens.Orange;
        }

        /// <summary>
        /// Draws text centred in an area.
        /// </summary>
        protected static void DrawCentred(Graphics graphics, string text, Font font, Brush brush, RectangleF area)
        {
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                graphics.DrawString(text, font, brush, area, format);
        }

        protected override string[] ItemNames
        {
            get { return new[] { ObjectNameValue, ObjectNameStatus, ObjectNameMin, ObjectNameMax, ObjectNameLoLoLim, ObjectNameLoLim, ObjectNameHiLim, ObjectNameHiHiLim, ObjectNameUnit, ObjectNameDisplay }; }
        }

        protected override int CycleSeconds
        {
            get { return EnableCycleValue ? CycleTimeValue : 0; }
        }

        protected override void ShowValues()
        {
            Value = Number(ObjectNameValue);
            Min = Number(ObjectNameMin);
            Max = Number(ObjectNameMax);
            Limits = new[] { Number(ObjectNameLoLoLim), Number(ObjectNameLoLim), Number(ObjectNameHiLim), Number(ObjectNameHiHiLim) };
            ValueText = Read(ObjectNameDisplay) ?? Format(Read(ObjectNameValue), Precision);
            UnitText = UnitOf(ObjectNameUnit) ?? string.Empty;
            if (UnitText.Length == 0 && OutputCurrent)
                UnitText = "mA";
            ValueBrush = Math.Abs(Number(ObjectNameStatus)) > 0 ? Brushes.Red : Brushes.Black;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(Caption, Font, SystemBrushes.ControlText, 4, 4);
        }
    }
}
