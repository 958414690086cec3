using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A check box bound to an item (ObjectNameCheck): it shows the item's value at Register (and
    /// every CycleTimeCheck seconds when that is set) and writes "1" or "0" to it when it changes.
    /// </summary>
    public class DTGCheckBox : DTGItemControl
    {
        private readonly CheckBox _check = new CheckBox { Dock = DockStyle.Fill };
        private bool _blnLoading;

        public event EventHandler CheckedChanged;

        public DTGCheckBox()
        {
            Controls.Add(_check);
            _check.CheckedChanged += CheckBox_CheckedChanged;
        }

        #region Public properties
        public bool Checked
        {
            get { return _check.Checked; }
            set { _check.Checked = value; }
        }

        public CheckState CheckState
        {
            get { return _check.CheckState; }
            set { _check.CheckState = value; }
        }

        public Appearance Appearance
        {
            get { return _check.Appearance; }
            set { _check.Appearance = value; }
        }

        public ContentAlignment CheckAlign
        {
            get { return _check.CheckAlign; }
            set { _check.CheckAlign = value; }
        }

        public ContentAlignment TextAlign
        {
            get { return _check.TextAlign; }
            set { _check.TextAlign = value; }
        }

        public string CheckBoxText
        {
            get { return _check.Text; }
            set { _check.Text = value; }
        }

        public Image Image
        {
            get { return _check.Image; }
            set { _check.Image = value; }
        }

        public ContentAlignment ImageAlign
        {
            get { return _check.ImageAlign; }
            set { _check.ImageAlign = value; }
        }

        public ImageList ImageList
        {
            get { return _check.ImageList; }
            set { _check.ImageList = value; }
        }

        public string ObjectNameCheck { get; set; }

        /// <summary>
        /// Seconds between two readings of the item; 0 reads it only at Register.
        /// </summary>
        public int CycleTimeCheck { get; set; }
        public string CaptionTextID { get; set; }
        public bool RegisterStatus { get; set; }
        public ChkParameterIcon SetIcon { get; set; }
        public bool ShowIcon { get; set; }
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
            _check.Checked = bool.TryParse(text, out value) ? value : Parse(text) > 0;
            _blnLoading = false;
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_blnLoading)
                Write(ObjectNameCheck, _check.Checked ? "1" : "0");
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }
    }
}
