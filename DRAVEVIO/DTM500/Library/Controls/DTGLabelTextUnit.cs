/*
 * Shows one numeric item as text between a caption label and a unit label, built on the shared
 * label and unit parts of DTGLabelUnitControl. It tells the base class which two items it reads
 * (ItemNames) and how often (CycleSeconds). When its ShowValues override is called, it formats the
 * value item and refreshes the unit. Most of the public properties are plain stored values; only
 * TextAlign, LeftText, TextWidth and BackColorControl reach the text box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// A label, a text field and a unit, side by side. The field shows the value of an item
    /// (ObjectNameText) with SetPrecision decimals and the unit the text of the unit item
    /// (ObjectNameUnit), read at Register and every CycleTimeText seconds while enabled.
    /// </summary>
    public class DTGLabelTextUnit : DTGLabelUnitControl
    {
        /// <summary>
        /// ReadOnly, so the box only shows what ShowValues writes into it.
        /// </summary>
        private readonly TextBox _objText = new TextBox { ReadOnly = true };

        public DTGLabelTextUnit()
        {
            // Added in this order beside the base class's two labels, with the text box in the
            // middle.
            Controls.AddRange(new Control[] { _objLabel, _objText, _objUnit });
        }

        #region Public properties
        public HorizontalAlignment TextAlign
        {
            get { return _objText.TextAlign; }
            set { _objText.TextAlign = value; }
        }

        public int LeftText
        {
            get { return _objText.Left; }
            set { _objText.Left = value; }
        }

        public int TextWidth
        {
            get { return _objText.Width; }
            set { _objText.Width = value; }
        }

        public Color BackColorControl
        {
            get { return _objText.BackColor; }
            set { _objText.BackColor = value; }
        }

        public string ObjectNameText { get; set; }
        public string ObjectNameUnit { get; set; }

        /// <summary>
        /// Seconds between two readings of the items.
        /// </summary>
        public short CycleTimeText { get; set; }
        public short SetPrecision { get; set; }
        public short CycleTimeUnit { get; set; }
        public bool AcceptsReturn { get; set; }
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public AutoCompleteSource AutoCompleteSource { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public bool HideSelection { get; set; }
        public string LabelTextId { get; set; }
        public string[] Lines { get; set; }
        public int MaxLength { get; set; }
        public string MaxLimt { get; set; }
        public string MinLimt { get; set; }
        public bool Multiline { get; set; }
        public string ObjectNameDispVal { get; set; }
        public char PasswordChar { get; set; }
        public bool ReadOnly { get; set; }
        public bool RegisterStatusText { get; set; }
        public bool RegisterStatusUnit { get; set; }
        public ScrollBars ScrollBars { get; set; }
        public ParameterIcon SetIcon { get; set; }
        public bool ShowIcon { get; set; }
        public bool SuppressResize { get; set; }
        public Image ToolTipIcon { get; set; }
        public string ToolTipText { get; set; }
        public string UnitTextId { get; set; }
        public bool UseSystemPasswordChar { get; set; }
        public bool WordWrap { get; set; }
        #endregion

        /// <summary>
        /// Index 0 is the value item and index 1 the unit item; either entry is null while its name
        /// is unset.
        /// </summary>
        protected override string[] ItemNames
        {
            get { return new[] { ObjectNameText, ObjectNameUnit }; }
        }

        /// <summary>
        /// One period serves both items: CycleTimeText is the one returned, so it also governs how
        /// often the unit is re-read.
        /// </summary>
        protected override int CycleSeconds
        {
            get { return CycleTimeText; }
        }

        protected override void ShowValues()
        {
            // The value is read and rounded to SetPrecision decimals in one step, replacing
            // whatever the box held.
            _objText.Text = Format(Read(ObjectNameText), SetPrecision);
            // A null from UnitOf keeps the current unit text, for example one set through
            // CaptionUnit, instead of clearing it.
            _objUnit.Text = UnitOf(ObjectNameUnit) ?? _objUnit.Text;
        }
    }
}
