using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The label and unit beside the field of a DTG control.
    /// </summary>
    public abstract class DTGLabelUnitControl : DTGItemControl
    {
        protected readonly Label _label = new Label { Height = 21 };
        protected readonly Label _unit = new Label { Height = 21 };

        public string CaptionLabel
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string CaptionUnit
        {
            get { return _unit.Text; }
            set { _unit.Text = value; }
        }

        public ContentAlignment AlignmentLabel
        {
            get { return _label.TextAlign; }
            set { _label.TextAlign = value; }
        }

        public ContentAlignment AlignmentUnit
        {
            get { return _unit.TextAlign; }
            set { _unit.TextAlign = value; }
        }

        public int LeftLabel
        {
            get { return _label.Left; }
            set { _label.Left = value; }
        }

        public int WidthLabel
        {
            get { return _label.Width; }
            set { _label.Width = value; }
        }

        public bool VisibleLabel
        {
            get { return _label.Visible; }
            set { _label.Visible = value; }
        }

        public int LeftUnit
        {
            get { return _unit.Left; }
            set { _unit.Left = value; }
        }

        public int WidthUnit
        {
            get { return _unit.Width; }
            set { _unit.Width = value; }
        }

        public bool VisibleUnit
        {
            get { return _unit.Visible; }
            set { _unit.Visible = value; }
        }
    }
}
