/*
 * Provides the caption label and unit label that every derived DTG control places beside its own
 * field. The two labels are protected so subclasses can add them to Controls in their own order.
 * The public properties pass text, alignment, left edge, width and visibility straight through to
 * the labels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The label and unit beside the field of a DTG control.
    /// </summary>
    public abstract class DTGLabelUnitControl : DTGItemControl
    {
        /// <summary>
        /// Both labels start 21 pixels high, and only their horizontal place is exposed, so their
        /// Top stays as created unless a subclass moves them.
        /// </summary>
        protected readonly Label _objLabel = new Label { Height = 21 };
        protected readonly Label _objUnit = new Label { Height = 21 };

        /// <summary>
        /// Reads and writes the label text directly, with no translation step.
        /// </summary>
        public string CaptionLabel
        {
            get { return _objLabel.Text; }
            set { _objLabel.Text = value; }
        }

        /// <summary>
        /// A subclass's ShowValues may overwrite a unit set here whenever it gets a non-null unit
        /// text.
        /// </summary>
        public string CaptionUnit
        {
            get { return _objUnit.Text; }
            set { _objUnit.Text = value; }
        }

        public ContentAlignment AlignmentLabel
        {
            get { return _objLabel.TextAlign; }
            set { _objLabel.TextAlign = value; }
        }

        public ContentAlignment AlignmentUnit
        {
            get { return _objUnit.TextAlign; }
            set { _objUnit.TextAlign = value; }
        }

        public int LeftLabel
        {
            get { return _objLabel.Left; }
            set { _objLabel.Left = value; }
        }

        public int WidthLabel
        {
            get { return _objLabel.Width; }
            set { _objLabel.Width = value; }
        }

        public bool VisibleLabel
        {
            get { return _objLabel.Visible; }
            set { _objLabel.Visible = value; }
        }

        public int LeftUnit
        {
            get { return _objUnit.Left; }
            set { _objUnit.Left = value; }
        }

        public int WidthUnit
        {
            get { return _objUnit.Width; }
            set { _objUnit.Width = value; }
        }

        public bool VisibleUnit
        {
            get { return _objUnit.Visible; }
            set { _objUnit.Visible = value; }
        }
    }
}
