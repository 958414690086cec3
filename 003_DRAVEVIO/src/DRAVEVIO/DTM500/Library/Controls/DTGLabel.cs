using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A label showing its caption.
    /// </summary>
    public class DTGLabel : UserControl
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill };

        public DTGLabel()
        {
            Controls.Add(_label);
        }

        public string Caption
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string LabelTextID { get; set; }
        public string ObjectNameLabel { get; set; }
        public int SetPrecision { get; set; }
        public string ToolTipTextID { get; set; }
    }
}
