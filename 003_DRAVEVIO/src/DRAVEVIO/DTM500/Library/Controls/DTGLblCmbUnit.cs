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

        private readonly ComboBox _combo = new ComboBox();
        private bool _blnLoading;

        public event EventHandler SelectedIndexChanged;

        public DTGLblCmbUnit()
        {
            Controls.AddRange(new Control[] { _label, _combo, _unit });
            _combo.SelectedIndexChanged += Combo_SelectedIndexChanged;
        }

        #region Public properties
        /// <summary>
        /// The value of the selected entry: its index, 0 (none) when nothing is selected.
        /// </summary>
        public double ComboValue
        {
            get { return Math.Max(0, _combo.SelectedIndex); }
        }

        public int SelectedIndex
        {
            get { return _combo.SelectedIndex; }
            set { _combo.SelectedIndex = value; }
        }

        public int LeftCombo
        {
            get { return _combo.Left; }
            set { _combo.Left = value; }
        }

        public int ComboWidth
        {
            get { return _combo.Width; }
            set { _combo.Width = value; }
        }

        public int DropDownWidth
        {
            get { return _combo.DropDownWidth; }
            set { _combo.DropDownWidth = value; }
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return _combo.DropDownStyle; }
            set { _combo.DropDownStyle = value; }
        }

        public Color BackColorControl
        {
            get { return _combo.BackColor; }
            set { _combo.BackColor = value; }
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
            if (_combo.Items.Count == 0)
            {
                _combo.Items.Add(string.Empty);
                foreach (string id in GraphTypes)
                    _combo.Items.Add(ResourceText(id));
            }
            double value = Parse(Read(ObjectNameCombo));
            if (!double.IsNaN(value))
                _combo.SelectedIndex = value >= 0 && value < _combo.Items.Count ? (int)value : -1;
            _blnLoading = false;
            _unit.Text = UnitOf(ObjectNameUnit) ?? _unit.Text;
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
