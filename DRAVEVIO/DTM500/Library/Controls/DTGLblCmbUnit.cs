using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A label, a combo of the graph types and a unit, side by side. The combo is bound to an
    /// item (ObjectNameCombo) holding the selected entry's value: it shows the item at Register
    /// (and every CycleTimeCombo seconds when that is set) and writes it when the selection
    /// changes. The unit shows the unit item (ObjectNameUnit), when one is given.
    /// </summary>
    public class DTGLblCmbUnit : DTGLabelUnitControl
    {
        /// <summary>
        /// Resource ids of the entries after the first, empty one (none): values 1, 2 and 3.
        /// </summary>
        private static readonly string[] GraphTypes = { "BARGRAPH", "ANALOG", "DIGITAL" };

        private readonly ComboBox _objCombo = new ComboBox();
        private bool _blnLoading;

        public event EventHandler SelectedIndexChanged;

        public DTGLblCmbUnit()
        {
            Controls.AddRange(new Control[] { _objLabel, _objCombo, _objUnit });
            _objCombo.SelectedIndexChanged += Combo_SelectedIndexChanged;
        }

        #region Public properties
        /// <summary>
        /// The value of the selected entry: its index, 0 (none) when nothing is selected.
        /// </summary>
        public double ComboValue
        {
            get { return Math.Max(0, _objCombo.SelectedIndex); }
        }

        public int SelectedIndex
        {
            get { return _objCombo.SelectedIndex; }
            set { _objCombo.SelectedIndex = value; }
        }

        public int LeftCombo
        {
            get { return _objCombo.Left; }
            set { _objCombo.Left = value; }
        }

        public int ComboWidth
        {
            get { return _objCombo.Width; }
            set { _objCombo.Width = value; }
        }

        public int DropDownWidth
        {
            get { return _objCombo.DropDownWidth; }
            set { _objCombo.DropDownWidth = value; }
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return _objCombo.DropDownStyle; }
            set { _objCombo.DropDownStyle = value; }
        }

        public Color BackColorControl
        {
            get { return _objCombo.BackColor; }
            set { _objCombo.BackColor = value; }
        }

        public string ObjectNameCombo { get; set; }
        public string ObjectNameUnit { get; set; }

        /// <summary>
        /// Seconds between two readings of the items; 0 reads them only at Register.
        /// </summary>
        public int CycleTimeCombo { get; set; }
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public AutoCompleteSource AutoCompleteSource { get; set; }
        public object DataSource { get; set; }
        public DrawMode DrawMode { get; set; }
        public int DropDownHeight { get; set; }
        public bool Editable { get; set; }
        public FlatStyle FlatStyle { get; set; }
        public IFormatProvider FormatInfo { get; set; }
        public bool FormattingEnabled { get; set; }
        public bool IntegralHeight { get; set; }
        public int ItemHeight { get; set; }
        public string LabelTextId { get; set; }
        public int MaxDropDownItems { get; set; }
        public int MaxLength { get; set; }
        public bool RegisterStatusCombo { get; set; }
        public bool RegisterStatusUnit { get; set; }
        public object SelectedItem { get; set; }
        public object SelectedValue { get; set; }
        public ComboParameterIcon SetIcon { get; set; }
        public bool ShowIcon { get; set; }
        public bool Sorted { get; set; }
        public bool SuppressResize { get; set; }
        public Image ToolTipIcon { get; set; }
        public string ToolTipText { get; set; }
        public string UnitTextId { get; set; }
        #endregion

        protected override string[] ItemNames
        {
            get { return new[] { ObjectNameCombo, ObjectNameUnit }; }
        }

        protected override int CycleSeconds
        {
            get { return CycleTimeCombo; }
        }

        /// <summary>
        /// Fills the list on first use (the texts come from the parent), then selects the entry
        /// whose value the item holds and shows the unit.
        /// </summary>
        protected override void ShowValues()
        {
            _blnLoading = true;
            if (_objCombo.Items.Count == 0)
            {
                _objCombo.Items.Add(string.Empty);
                foreach (string id in GraphTypes)
                    _objCombo.Items.Add(ResourceText(id));
            }
            double value = Parse(Read(ObjectNameCombo));
            if (!double.IsNaN(value))
                _objCombo.SelectedIndex = value >= 0 && value < _objCombo.Items.Count ? (int)value : -1;
            _blnLoading = false;
            _objUnit.Text = UnitOf(ObjectNameUnit) ?? _objUnit.Text;
        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_blnLoading)
                Write(ObjectNameCombo, ComboValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }
    }
}
