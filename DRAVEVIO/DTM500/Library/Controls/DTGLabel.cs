/*
 * Wraps one Label, docked to fill, whose text is the Caption; the ID, name, precision and tooltip
 * properties are only stored here.
 */
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A label showing its caption.
    /// </summary>
    public class DTGLabel : UserControl
    {
        /// <summary>
        /// Dock.Fill sizes the label with the control, so the caption uses all of its area.
        /// </summary>
        private readonly Label _objLabel = new Label { Dock = DockStyle.Fill };

        public DTGLabel()
        {
            Controls.Add(_objLabel);
        }

        public string Caption
        {
            get { return _objLabel.Text; }
            set { _objLabel.Text = value; }
        }

        public string LabelTextID { get; set; }
        public string ObjectNameLabel { get; set; }
        public int SetPrecision { get; set; }
        public string ToolTipTextID { get; set; }
    }
}
