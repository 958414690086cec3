using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A check box bound to an item (ObjectNameCheck): it shows the item's value at Register (and
    /// every CycleTimeCheck seconds when that is set) and writes "1" or "0" to it when it changes.
    /// Left of the box lies the icon area (22 pixels), which shows the SetIcon image while
    /// ShowIcon is set; the DTM ships no such image, so it is a blank placeholder.
    /// </summary>
    public class DTGCheckBox : DTGItemControl
    {
        private readonly CheckBox _objCheck = new CheckBox { Dock = DockStyle.Fill };
        private readonly PictureBox _objIcon = new PictureBox { Dock = DockStyle.Left, Width = 22 };
        private bool _blnLoading;

        public event EventHandler CheckedChanged;

        public DTGCheckBox()
        {
            Controls.Add(_objCheck);
            Controls.Add(_objIcon);
            _objCheck.CheckedChanged += CheckBox_CheckedChanged;
        }

        #region Public properties
        public bool Checked
        {
            get { return _objCheck.Checked; }
            set { _objCheck.Checked = value; }
        }

        public CheckState CheckState
        {
            get { return _objCheck.CheckState; }
            set { _objCheck.CheckState = value; }
        }

        public Appearance Appearance
        {
            get { return _objCheck.Appearance; }
            set { _objCheck.Appearance = value; }
        }

        public ContentAlignment CheckAlign
        {
            get { return _objCheck.CheckAlign; }
            set { _objCheck.CheckAlign = value; }
        }

        public ContentAlignment TextAlign
        {
            get { return _objCheck.TextAlign; }
            set { _objCheck.TextAlign = value; }
        }

        public string CheckBoxText
        {
            get { return _objCheck.Text; }
            set { _objCheck.Text = value; }
        }

        public Image Image
        {
            get { return _objCheck.Image; }
            set { _objCheck.Image = value; }
        }

        public ContentAlignment ImageAlign
        {
            get { return _objCheck.ImageAlign; }
            set { _objCheck.ImageAlign = value; }
        }

        public ImageList ImageList
        {
            get { return _objCheck.ImageList; }
            set { _objCheck.ImageList = value; }
        }

        public string ObjectNameCheck { get; set; }

        /// <summary>
        /// Seconds between two readings of the item; 0 reads it only at Register.
        /// </summary>
        public int CycleTimeCheck { get; set; }
        public string CaptionTextID { get; set; }
        public bool RegisterStatus { get; set; }
        public ChkParameterIcon SetIcon { get; set; }
        public bool ShowIcon
        {
            get { return _objIcon.Image != null; }
            set { _objIcon.Image = value ? new Bitmap(16, 16) : null; }
        }
        public Image ToolTipIcon { get; set; }
        public string ToolTipText { get; set; }
        #endregion

        protected override string[] ItemNames
        {
            get { return new[] { ObjectNameCheck }; }
        }

        protected override int CycleSeconds
        {
            get { return CycleTimeCheck; }
        }

        /// <summary>
        /// Checked is the item's value: True or a number other than 0.
        /// </summary>
        protected override void ShowValues()
        {
            string text = Read(ObjectNameCheck);
            if (text == null)
                return;
            bool value;
            _blnLoading = true;
            _objCheck.Checked = bool.TryParse(text, out value) ? value : Parse(text) > 0;
            _blnLoading = false;
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_blnLoading)
                Write(ObjectNameCheck, _objCheck.Checked ? "1" : "0");
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }
    }
}
