/*
 * Presents one observe parameter as a row of three child controls: a check box, a captioned combo
 * box and a value text box with a unit. LoadObserValue binds each child to an object name taken
 * from the given ObserveObject_struct and then registers all three with the applet item manager.
 * After that, Unregister and DiscardParameterChange pass the same call to each child in turn.
 * Combo selections and check changes are relayed to owners through SelectionChanged and
 * CheckChanged. SelectionChanged is only raised when the combo value actually differs from the
 * last one reported.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DRAVEVIO.DTM500.Library;


namespace LLTHART
{
    public class DtgObserveParam : System.Windows.Forms.UserControl
    {
        private double _dblComboValue;
        /// <summary>
        /// Last combo value reported through SelectionChanged. It starts at 0, so a first selection
        /// whose value is 0 raises no event.
        /// </summary>
        private double _dblOldComboValue;
        /// <summary>
        /// Scratch reference that is pointed at each child in turn so the register, unregister and
        /// discard calls go through the shared interface.
        /// </summary>
        private IRegUnregister _objRegUnreg;
        private DTGLblCmbUnit dtgLblCmbUnit1;
        private DTGCheckBox dtgCheckBox1;
        private DTGLabelTextUnit dtgLabelTextUnit1;
        /// <summary>
        /// Struct handed to LoadObserValue, kept so owners can read it back through ObserveParam.
        /// </summary>
        private ObserveObject_struct _observeParam;
        private Observe.ObserveTankStruct _observeTankParam;
        public event System.EventHandler SelectionChanged;           // Selection changed event
        public event System.EventHandler CheckChanged;               // Check changed event

        #region Constructor
        public DtgObserveParam()
        {
            InitializeComponent();

            // The widths set here run after InitializeComponent, so they replace the designer
            // values (combo 182 becomes 75, text 140 becomes 75).
            dtgLblCmbUnit1.SelectedIndexChanged += new System.EventHandler(this.dtgLblCmbUnit1_SelectedIndexChanged);
            dtgLblCmbUnit1.ComboWidth = 75;
            dtgLblCmbUnit1.DropDownWidth = 90;

            dtgLabelTextUnit1.TextWidth = 75;

        }

        #endregion

        #region OnSelectionChanged
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // With no subscribers the delegate is null, so invoking it without this check would
            // throw.
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }
        #endregion

        #region OnCheckChanged
        protected virtual void OnCheckChanged(EventArgs e)
        {
            if (CheckChanged != null)
                CheckChanged(this, e);
        }
        #endregion

        #region dtgLblCmbUnit1_SelectedIndexChanged
        private void dtgLblCmbUnit1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Compares values, not indexes. For example, with an old value of 0, picking value 2
            // raises the event and stores 2; picking value 2 again raises nothing.
            _dblComboValue = dtgLblCmbUnit1.ComboValue;
            if (_dblOldComboValue != _dblComboValue)
            {
                _dblOldComboValue = _dblComboValue;
                OnSelectionChanged(e);
            }
        }
        #endregion

        #region GetComboValue
        internal int GetComboValue
        {
            get
            {
                // Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
                // even one, so 2.5 gives 2 and 3.5 gives 4.
                return Convert.ToInt32(dtgLblCmbUnit1.ComboValue);
            }
        }
        #endregion

        #region ObserveParam
        internal ObserveObject_struct ObserveParam
        {
            get
            {
                return _observeParam;
            }
        }
        #endregion

        #region IsChecked
        internal bool IsChecked
        {
            get
            {
                return dtgCheckBox1.Checked;
            }
            set
            {
                dtgCheckBox1.Checked = value;
            }
        }
        #endregion

        #region ParamName
        internal string ParamName
        {
            get
            {
                return dtgLblCmbUnit1.CaptionLabel;
            }
            set
            {
                dtgLblCmbUnit1.CaptionLabel = value;
            }
        }
        #endregion

        #region GraphType
        internal int GraphType
        {
            get
            {
                // Returns the same rounded combo value as GetComboValue.
                return Convert.ToInt32(dtgLblCmbUnit1.ComboValue);
            }
        }
        #endregion

        #region LoadObserValue
        /// <summary>
        /// To display Observe Parameter
        /// </summary>
        /// <param name="observeObject"></param>
        /// <param name="myAppletItemManager"></param>
        /// <param name="parent"></param>
        internal void LoadObserValue(
            ObserveObject_struct observeObject,
            IAppletItemManager myAppletItemManager,
            IResource parent
            )
        {
            _observeParam = observeObject;
            this.dtgCheckBox1.ObjectNameCheck = observeObject.EnableSVDObject;
            dtgCheckBox1.ShowIcon = false;
            // Each call attaches another handler, so calling this method twice makes CheckChanged
            // fire twice for one click.
            dtgCheckBox1.CheckedChanged += new EventHandler(dtgCheckBox1_CheckedChanged);

            this.dtgLblCmbUnit1.ObjectNameCombo = observeObject.GraphTypeSVDObject;
            dtgLblCmbUnit1.ShowIcon = false;

            this.dtgLabelTextUnit1.ObjectNameText = observeObject.ValueSVDObject;
            dtgLabelTextUnit1.ShowIcon = false;
            this.dtgLabelTextUnit1.ObjectNameUnit = observeObject.UnitSVDObject;
            // Sets the text cycle time to 5, the same value the designer already gives it.
            this.dtgLabelTextUnit1.CycleTimeText = 5;

            dtgLabelTextUnit1.ShowIcon = true;
            dtgLabelTextUnit1.TextAlign=HorizontalAlignment.Center;

            _objRegUnreg = this.dtgCheckBox1;
            // The children are registered in a fixed order (check box, combo, text). Unregister
            // and DiscardParameterChange follow the same order.
            _objRegUnreg.Register(myAppletItemManager, parent);

            _objRegUnreg = this.dtgLblCmbUnit1;
            _objRegUnreg.Register(myAppletItemManager, parent);

            _objRegUnreg = this.dtgLabelTextUnit1;
            _objRegUnreg.Register(myAppletItemManager, parent);
        }
        #endregion

        #region SetValues
        internal void SetValues(
            bool checkState,
            int comboIndex
            )
        {
            _objRegUnreg = this.dtgCheckBox1;
            dtgCheckBox1.Checked = checkState;
            _objRegUnreg = this.dtgLblCmbUnit1;
            // Works with the list index, while GetComboValue returns the item value. GetValues
            // reads back the same pair of values.
            dtgLblCmbUnit1.SelectedIndex = comboIndex;
        }
        #endregion

        #region GetValues
        internal void GetValues(
            out bool checkState,
            out int comboIndex    
            )
        {
            checkState = dtgCheckBox1.Checked;
            comboIndex = dtgLblCmbUnit1.SelectedIndex;
        }
        #endregion

        #region Unregister
        internal void Unregister()
        {
            // Undoes the registrations made in LoadObserValue, one child at a time and in the same
            // order.
            _objRegUnreg = this.dtgCheckBox1;
            _objRegUnreg.UnRegister();

            _objRegUnreg = this.dtgLblCmbUnit1;
            _objRegUnreg.UnRegister();

            _objRegUnreg = this.dtgLabelTextUnit1;
            _objRegUnreg.UnRegister();
        }
        #endregion

        #region DiscardParameterChange
        internal void DiscardParameterChange()
        {
            _objRegUnreg = this.dtgCheckBox1;
            // Each child reverts its own pending edit; this control holds no copy of the values.
            _objRegUnreg.DiscardParameterChange();

            _objRegUnreg = this.dtgLblCmbUnit1;
            _objRegUnreg.DiscardParameterChange();

            _objRegUnreg = this.dtgLabelTextUnit1;
            _objRegUnreg.DiscardParameterChange();
        }
        #endregion

        internal void LoadTankProperties(Observe.ObserveTankStruct observeTankStruct)
        {
            _observeTankParam = observeTankStruct;
        }


        #region dtgCheckBox1_CheckedChanged
        private void dtgCheckBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            OnCheckChanged(e);
        }
        #endregion

        #region dispose
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when it exists and disposal was requested
            // explicitly. Child controls are then released through base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtgLblCmbUnit1 = new DRAVEVIO.DTM500.Library.DTGLblCmbUnit();
            this.dtgCheckBox1 = new DRAVEVIO.DTM500.Library.DTGCheckBox();
            this.dtgLabelTextUnit1 = new DRAVEVIO.DTM500.Library.DTGLabelTextUnit();
            this.SuspendLayout();
            // 
            // dtgLblCmbUnit1
            // 
            this.dtgLblCmbUnit1.AlignmentLabel = System.Drawing.ContentAlignment.MiddleLeft;
            this.dtgLblCmbUnit1.AlignmentUnit = System.Drawing.ContentAlignment.MiddleLeft;
            this.dtgLblCmbUnit1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.dtgLblCmbUnit1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.dtgLblCmbUnit1.BackColorControl = System.Drawing.SystemColors.Window;
            this.dtgLblCmbUnit1.CaptionLabel = null;
            this.dtgLblCmbUnit1.CaptionUnit = null;
            this.dtgLblCmbUnit1.ComboWidth = 182;
            this.dtgLblCmbUnit1.CycleTimeCombo = 0;
            this.dtgLblCmbUnit1.DataSource = null;
            this.dtgLblCmbUnit1.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.dtgLblCmbUnit1.DropDownHeight = 106;
            this.dtgLblCmbUnit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dtgLblCmbUnit1.DropDownWidth = 90;
            this.dtgLblCmbUnit1.Editable = true;
            this.dtgLblCmbUnit1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.dtgLblCmbUnit1.FormatInfo = null;
            this.dtgLblCmbUnit1.FormattingEnabled = true;
            this.dtgLblCmbUnit1.IntegralHeight = true;
            this.dtgLblCmbUnit1.ItemHeight = 13;
            this.dtgLblCmbUnit1.LabelTextId = "";
            this.dtgLblCmbUnit1.LeftCombo = 140;
            this.dtgLblCmbUnit1.LeftLabel = 0;
            this.dtgLblCmbUnit1.LeftUnit = 328;
            this.dtgLblCmbUnit1.Location = new System.Drawing.Point(20, 0);
            this.dtgLblCmbUnit1.Margin = new System.Windows.Forms.Padding(0);
            this.dtgLblCmbUnit1.MaxDropDownItems = 8;
            this.dtgLblCmbUnit1.MaxLength = 0;
            this.dtgLblCmbUnit1.Name = "dtgLblCmbUnit1";
            this.dtgLblCmbUnit1.ObjectNameCombo = "";
            this.dtgLblCmbUnit1.ObjectNameUnit = "";
            this.dtgLblCmbUnit1.RegisterStatusCombo = false;
            this.dtgLblCmbUnit1.RegisterStatusUnit = false;
            this.dtgLblCmbUnit1.SelectedIndex = -1;
            this.dtgLblCmbUnit1.SelectedItem = null;
            this.dtgLblCmbUnit1.SelectedValue = null;
            this.dtgLblCmbUnit1.SetIcon = DRAVEVIO.DTM500.Library.ComboParameterIcon.Halo;
            this.dtgLblCmbUnit1.ShowIcon = true;
            this.dtgLblCmbUnit1.Size = new System.Drawing.Size(322, 21);
            this.dtgLblCmbUnit1.Sorted = false;
            this.dtgLblCmbUnit1.SuppressResize = true;
            this.dtgLblCmbUnit1.TabIndex = 2;
            this.dtgLblCmbUnit1.ToolTipIcon = null;
            this.dtgLblCmbUnit1.ToolTipText = "";
            this.dtgLblCmbUnit1.UnitTextId = "";
            this.dtgLblCmbUnit1.VisibleLabel = true;
            this.dtgLblCmbUnit1.VisibleUnit = false;
            this.dtgLblCmbUnit1.WidthLabel = 110;
            this.dtgLblCmbUnit1.WidthUnit = 26;
            // 
            // dtgCheckBox1
            // 
            this.dtgCheckBox1.Appearance = System.Windows.Forms.Appearance.Normal;
            this.dtgCheckBox1.CaptionTextID = "";
            this.dtgCheckBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dtgCheckBox1.CheckBoxText = "";
            this.dtgCheckBox1.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.dtgCheckBox1.CycleTimeCheck = 0;
            this.dtgCheckBox1.Image = null;
            this.dtgCheckBox1.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dtgCheckBox1.ImageList = null;
            this.dtgCheckBox1.Location = new System.Drawing.Point(-22, 4);
            this.dtgCheckBox1.Margin = new System.Windows.Forms.Padding(0);
            this.dtgCheckBox1.Name = "dtgCheckBox1";
            this.dtgCheckBox1.ObjectNameCheck = "";
            this.dtgCheckBox1.RegisterStatus = false;
            this.dtgCheckBox1.SetIcon = DRAVEVIO.DTM500.Library.ChkParameterIcon.Halo;
            this.dtgCheckBox1.ShowIcon = true;
            this.dtgCheckBox1.Size = new System.Drawing.Size(38, 14);
            this.dtgCheckBox1.TabIndex = 0;
            this.dtgCheckBox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dtgCheckBox1.ToolTipIcon = null;
            this.dtgCheckBox1.ToolTipText = "";
            // 
            // dtgLabelTextUnit1
            // 
            this.dtgLabelTextUnit1.AcceptsReturn = false;
            this.dtgLabelTextUnit1.AlignmentLabel = System.Drawing.ContentAlignment.MiddleLeft;
            this.dtgLabelTextUnit1.AlignmentUnit = System.Drawing.ContentAlignment.MiddleLeft;
            this.dtgLabelTextUnit1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.dtgLabelTextUnit1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.dtgLabelTextUnit1.AutoSize = true;
            this.dtgLabelTextUnit1.BackColorControl = System.Drawing.SystemColors.Window;
            this.dtgLabelTextUnit1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dtgLabelTextUnit1.CaptionLabel = null;
            this.dtgLabelTextUnit1.CaptionUnit = null;
            this.dtgLabelTextUnit1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.dtgLabelTextUnit1.CycleTimeText = ((short)(5));
            this.dtgLabelTextUnit1.CycleTimeUnit = ((short)(5));
            this.dtgLabelTextUnit1.HideSelection = true;
            this.dtgLabelTextUnit1.LabelTextId = "";
            this.dtgLabelTextUnit1.LeftLabel = 0;
            this.dtgLabelTextUnit1.LeftText = 24;
            this.dtgLabelTextUnit1.LeftUnit = 170;
            this.dtgLabelTextUnit1.Lines = new string[0];
            this.dtgLabelTextUnit1.Location = new System.Drawing.Point(252, 0);
            this.dtgLabelTextUnit1.MaxLength = 32767;
            this.dtgLabelTextUnit1.MaxLimt = "";
            this.dtgLabelTextUnit1.MinLimt = "";
            this.dtgLabelTextUnit1.Multiline = false;
            this.dtgLabelTextUnit1.Name = "dtgLabelTextUnit1";
            this.dtgLabelTextUnit1.ObjectNameDispVal = "";
            this.dtgLabelTextUnit1.ObjectNameText = "";
            this.dtgLabelTextUnit1.ObjectNameUnit = "";
            this.dtgLabelTextUnit1.PasswordChar = '\0';
            this.dtgLabelTextUnit1.ReadOnly = false;
            this.dtgLabelTextUnit1.RegisterStatusText = false;
            this.dtgLabelTextUnit1.RegisterStatusUnit = false;
            this.dtgLabelTextUnit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dtgLabelTextUnit1.SetIcon = DRAVEVIO.DTM500.Library.ParameterIcon.Halo;
            this.dtgLabelTextUnit1.SetPrecision = ((short)(3));
            this.dtgLabelTextUnit1.ShowIcon = true;
            this.dtgLabelTextUnit1.Size = new System.Drawing.Size(245, 20);
            this.dtgLabelTextUnit1.SuppressResize = true;
            this.dtgLabelTextUnit1.TabIndex = 3;
            this.dtgLabelTextUnit1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.dtgLabelTextUnit1.TextWidth = 140;
            this.dtgLabelTextUnit1.ToolTipIcon = null;
            this.dtgLabelTextUnit1.ToolTipText = "";
            this.dtgLabelTextUnit1.UnitTextId = "";
            this.dtgLabelTextUnit1.UseSystemPasswordChar = false;
            this.dtgLabelTextUnit1.VisibleLabel = false;
            this.dtgLabelTextUnit1.VisibleUnit = true;
            this.dtgLabelTextUnit1.WidthLabel = 59;
            this.dtgLabelTextUnit1.WidthUnit = 74;
            this.dtgLabelTextUnit1.WordWrap = false;
            // 
            // DtgObserveParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtgLabelTextUnit1);
            this.Controls.Add(this.dtgLblCmbUnit1);
            this.Controls.Add(this.dtgCheckBox1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DtgObserveParam";
            this.Size = new System.Drawing.Size(440, 22);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
