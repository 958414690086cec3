/*
 * Observe is a Windows Forms control with two areas: a top panel of parameter selectors (one
 * DtgObserveParam per observe object) and a lower panel where MonitorHelper draws graphs for the
 * chosen parameters. One of the Init overloads fills _observeObjects, either from the DD manager's
 * observe objects or from a passed array, and sizes the selection box; Init must run before
 * Register, which iterates that array. SetAppletItemManagRef registers two applet item handles,
 * and NotifyChanged uses them to read the use-defaults flag and the stored settings string.
 * Register builds the selectors, restores the saved check and combo states, and draws the first
 * graph. Check and selection events then redraw through ReInitialize, and UnRegister writes the
 * states back as a "#"/"%" delimited string and unregisters everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using DRAVEVIO.DTM500.Library;
using System.Drawing;

namespace LLTHART
{
    public sealed partial class Observe : System.Windows.Forms.UserControl, DRAVEVIO.DTM500.Library.IResource, IRegUnregister, IView
    {
        #region Private members
        /// <summary>
        /// Resource ids whose texts replace the designer captions of the two group boxes in Init.
        /// </summary>
        private const string ResObserveValueSelection = "OBSERVE_VALUE_SELECTION";
        private const string ResObserveValueMonitor = "OBSERVE_VALUE_MONITOR";

        /// <summary>
        /// Filled by Init and read by AdjustGroupBoxHeight and LoadObserveValuePanel; when read
        /// from the schema each entry sits at index Order - 1.
        /// </summary>
        private ObserveObject_struct[] _observeObjects = null;     
        private IAppletItemManager _objAppletItemManager = null;
        /// <summary>
        /// Both handles stay -1 until SetAppletItemManagRef registers them. The settings handle
        /// carries the use-defaults flag that NotifyChanged watches, and the data handle carries
        /// the stored settings string.
        /// </summary>
        private int _intViewSettingsHdl = -1;
        private int _intObserveDataHdl = -1;
        /// <summary>
        /// Set at the end of Register; ReInitialize ignores redraw requests until then.
        /// </summary>
        private bool _blnLoaded = false;
        private IResource _objResource = null;
        /// <summary>
        /// _objHelper draws the first graph in Register and is disposed in UnregisterControls;
        /// _objHelperReInit is replaced on every redraw.
        /// </summary>
        private MonitorHelper _objHelper = null;
        private MonitorHelper _objHelperReInit = null;
        private int _intStatusType = 0;
        /// <summary>
        /// Read from the applet item in NotifyChanged; while true, saved settings are neither
        /// restored in Register nor written in UnRegister.
        /// </summary>
        private bool _blnDefaultSettings = false;

        /// <summary>
        /// Chosen by AdjustGroupBoxHeight from the parameter count; selectors are placed two per
        /// row, so these cover one row, two rows, and more (the inner panel scrolls).
        /// </summary>
        private const int HeightMaxTwoParams = 52;
        private const int HeightMaxFourParams = 78;
        private const int HeightGtFourParams = 104;


        /// <summary>
        /// Set when ObjectNameObserve is given an empty value; it blocks both restoring and saving
        /// of settings.
        /// </summary>
        private bool _blnNoObserveObject = false;
        /// <summary>
        /// Raw settings string loaded in NotifyChanged and parsed by SetCurrentSettingsValues.
        /// </summary>
        private string _strObjectData = null;
        private string _strObjectNameObserve = null;
        private ObserveTankStruct _observeTankObjects = new ObserveTankStruct();
        /// <summary>
        /// Set only by the Init overload that takes an array, and it makes Register skip restoring
        /// stored settings.
        /// </summary>
        private bool _blnFilter = false;

        

        /// <summary>
        /// Separators of the stored settings string: '#' between parameters, '%' between the check
        /// flag and the combo index.
        /// </summary>
        private const char ParamSeperatorChar = '#';
        private const char ItemSeperatorChar = '%';
        private const string ParamSeperatorString = "#";
        private const string ItemSeperatorString = "%";


        private const string CheckedState = "1";
        private const string UncheckedState = "0";

        private GroupBox gbxMonitorControls;
        private GroupBox gbxParamSelect;
        private TableLayoutPanel tableLayoutPanel2;
        private DTGLblCmbUnit dtgLblCmbUnit2;
        private DTGLabel dtgLabel2;
        private Panel pnlParamSelect;
        private Panel pnlMonitorControls;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor
        public Observe()
        {
            InitializeComponent();
            // Hooked after InitializeComponent so the group boxes exist when the handler first
            // runs.
            this.Resize += new EventHandler(Observe_Resize);
            MethodHelper.ObjDictObservePanelLayoutVisibility.Clear();
        }
        void Observe_Resize(object sender, EventArgs e)
        {
            // The monitor box takes the remaining height; with the designer height 689 and a
            // selection box of 78 it becomes 689 - 78 - 20 = 591.
            gbxMonitorControls.Height = this.Height - gbxParamSelect.Height - 20; //20 is the gap between the 2 groupboxes
            // Setting Width here raises Resize again, but the second pass finds 626 and changes
            // nothing more.
            if (this.Width < 626) this.Width = 626;
        }
        #endregion

        #region Init
        /// <summary>
        /// Overloaded Init method, to be used when importing a flow for a view
        /// </summary>
        /// <param name="appManager"></param>
        /// <param name="alwaysView"></param>
        /// <param name="observeParams"></param>
        public void Init(IAppletItemManager appManager, IResource alwaysView,ObserveObject_struct[] observeParams)
        {
            // Only alwaysView is checked; appManager is stored as given, even if it is null.
            if (alwaysView == null) return;
            _blnFilter = true;
            _objAppletItemManager = appManager;
            _objResource = alwaysView;

            gbxParamSelect.Text = _objResource.GetTextFromResource(ResObserveValueSelection);
            gbxMonitorControls.Text = _objResource.GetTextFromResource(ResObserveValueMonitor);

            // Controls are removed while walking a snapshot, so the collection being changed is
            // not the one being enumerated.
            ArrayList arrPnlCtrls = new ArrayList(pnlParamSelect.Controls);
            if (arrPnlCtrls.Count != 0)
            {
                foreach (Control ctrl in arrPnlCtrls)
                {
                    pnlParamSelect.Controls.Remove(ctrl);
                }
            }
            // observeParams must not be null, because AdjustGroupBoxHeight reads its Length next.
            _observeObjects = observeParams;
            AdjustGroupBoxHeight();
        }
        /// <summary>
        /// This method initializes the view and reads the observe objects from the schema.
        /// </summary>
        /// <param name="appManager"></param>
        /// <param name="alwaysView"></param>
        public void Init(IAppletItemManager appManager, IResource alwaysView)
        {
            // With either argument null, nothing is initialised and _observeObjects stays null.
            if (appManager == null) return;
            if (alwaysView == null) return;
            _objAppletItemManager = appManager;
            _objResource = alwaysView;
            IDDManager objDD = appManager.DDManagInst;
            gbxParamSelect.Text = _objResource.GetTextFromResource(ResObserveValueSelection);
            gbxMonitorControls.Text = _objResource.GetTextFromResource(ResObserveValueMonitor);
            ArrayList arrPnlCtrls = new ArrayList(pnlParamSelect.Controls);
            if (arrPnlCtrls.Count != 0)
            {
                foreach (Control ctrl in arrPnlCtrls)
                {
                    pnlParamSelect.Controls.Remove(ctrl);
                }
            }
            // Must come before AdjustGroupBoxHeight, which needs the filled array.
            AssignSvdObjectValuesToControlProperties(objDD);
            AdjustGroupBoxHeight();
        }
        /// <summary>
        /// This method is used to get the schema values and store them in locally declared
        /// private variable of type ObserveObject_struct
        /// </summary>
        /// <param name="ddManager">An instance of IDDManager that references ABBDTMLLTDDL dll (the driver)</param>
        private void AssignSvdObjectValuesToControlProperties(IDDManager ddManager)
        {
            List<ObserveObjects> observeObjects;
            // Required keys are read with the indexer, so a missing one throws
            // KeyNotFoundException. Only ObjectEnable, ObjectNameDisplayValue, Precision and
            // IsOutputCurrent get defaults when absent.
            ddManager.GetObserveObjects(out observeObjects);
            // The tank settings are reset to a default struct, which LoadObserveValuePanel later
            // hands to each selector.
            _observeTankObjects = new ObserveTankStruct();
            // The array length equals the object count, so every shOrder must lie in 1..Count. A
            // duplicate order overwrites the earlier entry and leaves another slot as a default
            // struct.
            _observeObjects = new ObserveObject_struct[observeObjects.Count];
            foreach (ObserveObjects observeObject in observeObjects)
            {
                ObserveObject_struct objs = new ObserveObject_struct();
                objs.DisplaySVDObject = observeObject.objDictObserveObjects["ObjectNameDisplay"];
                if (observeObject.objDictObserveObjects.ContainsKey("ObjectEnable"))
                    objs.EnableObject = observeObject.objDictObserveObjects["ObjectEnable"];
                else
                    objs.EnableObject = string.Empty;
                objs.EnableSVDObject = observeObject.objDictObserveObjects["ObjectNameEnable"];
                objs.GraphTypeSVDObject = observeObject.objDictObserveObjects["ObjectNameGraphType"];
                objs.HiHiLimitSVDObject = observeObject.objDictObserveObjects["ObjectNameHiHiLimit"];
                objs.HiLimitSVDObject = observeObject.objDictObserveObjects["ObjectNameHiLimit"];
                objs.LoLimitSVDObject = observeObject.objDictObserveObjects["ObjectNameLoLimit"];
                objs.LoLoLimitSVDObject = observeObject.objDictObserveObjects["ObjectNameLoLoLimit"];
                objs.MaxSVDObject = observeObject.objDictObserveObjects["ObjectNameMax"];
                objs.MinSVDObject = observeObject.objDictObserveObjects["ObjectNameMin"];
                objs.Order = observeObject.shOrder;
                objs.StatusSVDObject = observeObject.objDictObserveObjects["ObjectNameStatus"];
                objs.UnitSVDObject = observeObject.objDictObserveObjects["ObjectNameUnit"];
                objs.ValueSVDObject = observeObject.objDictObserveObjects["ObjectNameValue"];
                if (observeObject.objDictObserveObjects.ContainsKey("ObjectNameDisplayValue"))
                    objs.DisplaySVDObjectValue = observeObject.objDictObserveObjects["ObjectNameDisplayValue"];
                else
                    objs.DisplaySVDObjectValue = string.Empty;

                //Added for HART 6.DEC.13. To get a decimal precision. 
                if (observeObject.objDictObserveObjects.ContainsKey("Precision"))
                    int.TryParse(observeObject.objDictObserveObjects["Precision"],out objs.Precision);
                else
                    objs.Precision = 0;

                // Method added to check if this is a Current parameter or not in case of Pressure , Analog, DerivedPress,LRV and URV values.
                //added Nov 19th 2013 , as per UCR requirements
                try
                {
                    // The text is parsed as an integer and then converted: "0" gives false and any
                    // other integer, such as "1" or "2", gives true. Text like "true" raises
                    // FormatException and is treated as false.
                    if (observeObject.objDictObserveObjects.ContainsKey("IsOutputCurrent"))
                        objs.IsOutputCurrent = Convert.ToBoolean(int.Parse(observeObject.objDictObserveObjects["IsOutputCurrent"], Helper.AlwaysView.CurrentFrameCulture), Helper.AlwaysView.CurrentFrameCulture);
                    else
                        objs.IsOutputCurrent = false;
                }
                catch (FormatException)
                {
                    objs.IsOutputCurrent = false;
                    //the exception is raised when the schema values do not exactly match.eg:whitespace issues, would be hard to find if it happens
                }
                // Placement by order, not by list position, fixes the display order of the
                // selectors.
                _observeObjects[observeObject.shOrder - 1] = objs;
            }
        }
        /// <summary>
        /// This method is used to used to Initialize the private variable _intStatusType which is used to show if the applet dll is 
        /// opened through LTDTM or through Observe.exe.Currently used only to enable Observe.exe specific features in the applet dll
        /// </summary>
        /// <param name="statusType">statusType variable that is passed from the LTDTM for Observe</param>
        public void SetStatusType(int statusType)
        {
            // Passed on to every MonitorHelper that ReInitialize creates.
            _intStatusType = statusType;
        }
        /// <summary>
        /// This method is used to adjust the height of the Param Selection groupbox to the number of parameters
        /// </summary>
        private void AdjustGroupBoxHeight()
        {
            // Example: three parameters give a height of 78, so the monitor box moves to y = 78 +
            // 15 = 93.
            int intParamCount = _observeObjects.Length;
            if (intParamCount <= 2)
                gbxParamSelect.Height = HeightMaxTwoParams;
            else if (intParamCount <= 4)
                gbxParamSelect.Height = HeightMaxFourParams;
            else
                gbxParamSelect.Height = HeightGtFourParams;
            gbxMonitorControls.Location = new Point(18, gbxParamSelect.Height + 15);
        }
        #endregion

        #region Unregister Controls
        /// <summary>
        /// This method is used to unregister all the controls that were displayed
        /// </summary>
        private void UnregisterControls()
        {
            // Every control in the selection panel is cast to DtgObserveParam. The order is:
            // selectors first, then the latest redraw helper's controls, then the view's
            // registration with the manager, and finally the first helper is disposed.
            if (pnlParamSelect.Controls.Count != 0)
            {
                DtgObserveParam param = null;

                foreach (Control ctrl in pnlParamSelect.Controls)
                {
                    param = (DtgObserveParam)ctrl;
                    param.Unregister();
                }
            }
            if (_objHelperReInit != null)
                _objHelperReInit.UnregisterControls();
            //Unregister with clsAppletItemMananger.
            _objAppletItemManager.fncUnRegisterView(this);
            if (_objHelper != null)
                _objHelper.Dispose();
        }
        #endregion

        #region Helper Methods
        #region SetCurrentSettings / GetCurrentSettings
        /// <summary>
        /// This method is used to set the appropriate dtgcheckbox and dtgintermediatetextbox properties to the values stored
        /// in the private variable which was previously read from the disk when View.exe was opened
        /// </summary>
        private void SetCurrentSettingsValues()
        {
            // With no stored string the selectors keep their defaults.
            if (string.IsNullOrEmpty(_strObjectData)) return;
            int j = 0;
            char[] paramSeperator = { ParamSeperatorChar };
            char[] itemSeperator = { ItemSeperatorChar };
            // RemoveEmptyEntries drops the leading "#" and the trailing "##" that
            // GetCurrentSettingsValues writes, so "#1%2#0%3##" becomes ["1%2", "0%3"].
            string[] arrSettings = _strObjectData.Split(paramSeperator, StringSplitOptions.RemoveEmptyEntries);
            // Entries that begin with two NUL characters are blanked; a blank entry splits into no
            // parts and is skipped below.
            for (int i = 0; i < arrSettings.Length; i++)
                if (arrSettings[i].StartsWith("\0\0", StringComparison.Ordinal)) arrSettings[i] = string.Empty;
            if (pnlParamSelect.Controls.Count != 0)
            {
                foreach (Control ctrl in pnlParamSelect.Controls)
                {
                    DtgObserveParam param = (DtgObserveParam)ctrl;
                    // Settings apply only when there are at least as many entries as selectors.
                    // With three selectors and two entries, the loop breaks on the first selector
                    // and nothing is restored.
                    if (arrSettings.Length >= pnlParamSelect.Controls.Count)
                    {
                        // Each entry is "checked%comboindex". An entry without both parts is
                        // skipped, but j still advances so later entries stay aligned with their
                        // controls by position.
                        string[] chkTxt = arrSettings[j].Split(itemSeperator, StringSplitOptions.RemoveEmptyEntries);
                        if (chkTxt.Length > 1)
                        {
                            string chk = chkTxt[0];
                            string txt = chkTxt[1];
                            // "1" becomes true and "0" becomes false through sbyte; the second
                            // part is the combo index given to the selector.
                            param.SetValues(Convert.ToBoolean(Convert.ToSByte(chk, Helper.AlwaysView.CurrentFrameCulture)), Convert.ToInt32(txt, Helper.AlwaysView.CurrentFrameCulture));
                        }
                        j++;
                    }
                    else
                        break;
                }
            }
        }
        /// <summary>
        /// This method is used to set the Complete State of the Checkbox / IntermediateTextbox to get stored in the User space
        /// To be used in InitFlow 
        /// </summary>
        private void GetCurrentSettingsValues()
        {
            // The format written here is the one SetCurrentSettingsValues parses: "#" then
            // "flag%comboindex#" per control in panel order, then one extra "#". Two controls give
            // "#1%2#0%3##".
            StringBuilder strSettings = new StringBuilder();
            // With an empty panel nothing is written, and the stored value stays as it was.
            if (pnlParamSelect.Controls.Count != 0)
            {
                strSettings.Append(ParamSeperatorString);
                bool blnValue;
                int intComboIndex;
                foreach (Control ctrl in pnlParamSelect.Controls)
                {
                    DtgObserveParam param = (DtgObserveParam)ctrl;
                    param.GetValues(out blnValue, out intComboIndex);
                    if (blnValue) strSettings.Append(CheckedState); else strSettings.Append(UncheckedState);
                    strSettings.Append(ItemSeperatorString);
                    strSettings.Append(intComboIndex);
                    strSettings.Append(ParamSeperatorString);
                }
                strSettings.Append(ParamSeperatorString);
                // The value is stored under the data handle and then saved to the database; this
                // needs SetAppletItemManagRef to have set the handle.
                _objAppletItemManager.fncPutStringValue(_intObserveDataHdl, strSettings.ToString());
                _objAppletItemManager.fncSaveParameterToDataBase(_intObserveDataHdl);
            }
        }
        #endregion
        /// <summary>
        /// Discards the Data corresponding to the Controls
        /// </summary>
        private void DiscardParamterChangesOfControls()
        {
            // UnRegister runs this after the settings string has been captured, so the saved
            // states reflect the selectors before discarding.
            if (pnlParamSelect.Controls.Count != 0)
            {
                DtgObserveParam param = null;
                foreach (Control ctrl in pnlParamSelect.Controls)
                {
                    param = (DtgObserveParam)(ctrl);
                    param.DiscardParameterChange();
                }
            }
        }
        /// <summary>
        /// This method is used to Load the Param Selection Panel
        /// </summary>
        /// <param name="appManager"></param>
        /// <param name="parent"></param>
        private void LoadObserveValuePanel(IAppletItemManager appManager, IResource parent)
        {
            int intModRow = 0;
            int intYPos = 2;
            bool blnIsEven = true;

            // The second column's x comes from the monitor panel width: 794 gives (794 - 25) / 2 +
            // 8 = 392.
            int intXPos = (pnlMonitorControls.Width - 25) / 2 + 8; ;

            foreach (ObserveObject_struct obs in _observeObjects)
            {
                MethodInvoker method = null;
                DtgObserveParam dtgObserveParam = new DtgObserveParam();
                dtgObserveParam.ParamName = GetTextFromResource(obs.DisplaySVDObject);
                dtgObserveParam.IsChecked = false;
                dtgObserveParam.LoadObserValue(obs, appManager, parent);
                dtgObserveParam.LoadTankProperties(_observeTankObjects);

                // Items alternate between columns and the row advances after each right-hand item;
                // the third item lands at (4, 2 + 28 * 1) = (4, 30).
                if (blnIsEven)
                {
                    intYPos = 2 + (28 * intModRow);
                    dtgObserveParam.Location = new Point(4, intYPos);
                    blnIsEven = false;
                }
                else
                {
                    dtgObserveParam.Location = new Point(intXPos, intYPos);
                    blnIsEven = true;
                    intModRow++;
                }
                // Off the UI thread the Add is queued with BeginInvoke, so the selector may not be
                // in the panel yet when Register goes on to restore settings and draw.
                if (InvokeRequired)
                {
                    method = new MethodInvoker(() =>
                    {
                        pnlParamSelect.Controls.Add(dtgObserveParam);
                    });
                    BeginInvoke(method);
                }
                else
                    pnlParamSelect.Controls.Add(dtgObserveParam);
                // Handlers are attached on both paths, and both events end in ReInitialize.
                dtgObserveParam.SelectionChanged += new EventHandler(dtgObserveParam_OnSelectionChanged);
                dtgObserveParam.CheckChanged += new EventHandler(dtgObserveParam_OnCheckChanged);
            }
        }

        private void dtgObserveParam_OnCheckChanged(object sender, EventArgs e)
        {
            DtgObserveParam objDtg = (DtgObserveParam)sender;
            //We need not refresh the Graph when the graph is a Tank Graph, because the Check event raises only when 
            //one selects the Tank checkbox , so there is no need to refresh the form , if the checkbox is not checked.
            // 4 is Graphenum.Tank
            if (objDtg.GetComboValue == 4)
            {
                //there is no need to Refresh the View if the checkbox is unchecked.
                if (!objDtg.IsChecked)
                    return;
            }

            // The redraw is marshalled to the UI thread when the event arrives from another
            // thread.
            MethodInvoker method = null;
            if (InvokeRequired)
            {
               
                    method = delegate { ReInitialize(); };
                BeginInvoke(method);
            }
            else
                ReInitialize();
        }

        void dtgObserveParam_OnSelectionChanged(object sender, EventArgs e)
        {
            DtgObserveParam objDtg = (DtgObserveParam)sender;
            // Changing the selection of an unchecked parameter does not redraw.
            if (!objDtg.IsChecked) return;
            MethodInvoker method = null;
            if (InvokeRequired)
            {
                method = delegate { ReInitialize(); };
                BeginInvoke(method);
            }
            else
                ReInitialize();
        }
        private void ReInitialize()
        {
            // Redraws are ignored until Register has drawn the first graph. A new helper is
            // created on every call and the one before it is disposed; the latest one unregisters
            // the charts later.
            if (_blnLoaded)
            {
                if (_objHelperReInit != null)
                    _objHelperReInit.Dispose();
                // The new helper reads the current selector states from pnlParamSelect and draws
                // into pnlMonitorControls.
                _objHelperReInit = new MonitorHelper(pnlMonitorControls, pnlParamSelect, _objResource, _objAppletItemManager, _objResource);
                _objHelperReInit.SetStatusType(_intStatusType);
                _objHelperReInit.DrawGraph();
            }
        }
        #endregion

        #region IResource members
        /// <summary>
        /// Icon and image lookups are forwarded to the parent resource and return null before one
        /// is set.
        /// </summary>
        System.Drawing.Icon IResource.GetIconFromResource(string resourceId)
        {
            if (_objResource != null)
                return _objResource.GetIconFromResource(resourceId);
            else return null;
        }
        Image IResource.GetImageFromResource(string resourceId)
        {
            if (_objResource != null)
                return _objResource.GetImageFromResource(resourceId);
            else return null;
        }
        /// <summary>
        /// Before a resource is set the id itself is returned, so selector names built in
        /// LoadObserveValuePanel show raw ids.
        /// </summary>
        public string GetTextFromResource(string resourceId)
        {
            if (_objResource != null)
                return _objResource.GetTextFromResource(resourceId);
            else return resourceId;
        }
        /// <summary>
        /// The remaining IResource members have no effect in this view.
        /// </summary>
        void IResource.IsLaunchedFromEasySetUp()
        {
        }
        bool IResource.IsLaunchedfromMDI
        {
            set
            {
            }
        }
        void IResource.PerformAuditTrailVariableEvent(string parameterName, string changedFrom, string changedTo)
        {
        }
        void IResource.UpdateParameterDataState(string objectName, DataState parameterState)
        {
        }
        void IResource.NextClickedinEasySetup(ref int nextControlIndex, ref bool isLastControl, ref bool isError)
        {
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Sets the ObjectNameObserve, the name of the object under which the observe settings are stored.
        /// </summary>
        public string ObjectNameObserve
        {
            set
            {
                // An empty or null value sets _blnNoObserveObject, and a later non-empty value
                // does not clear it; SetAppletItemManagRef also registers no handles in that case.
                _strObjectNameObserve = value;
                if (string.IsNullOrEmpty(_strObjectNameObserve)) { _blnNoObserveObject = true; }
            }
        }
        #endregion

        #region IRegUnregister members
        /// <summary>
        /// The view holds no editable data of its own, so commit, discard and refresh report
        /// success at once.
        /// </summary>
        bool IRegUnregister.CommitParameterChange()
        {
            return true;
        }
        DataState IRegUnregister.ControlDataChanged()
        {
            return DataState.NotApplicable;
        }
        bool IRegUnregister.DiscardParameterChange()
        {
            return true;
        }
        bool IRegUnregister.RefreshResourceString()
        {
            return true;
        }
        GeneralCodes IRegUnregister.Register(IAppletItemManager clsAppletItemManager, IResource Parent)
        {
            // These replace the references stored by Init.
            _objAppletItemManager = clsAppletItemManager;
            _objResource = Parent;

            //Register with clsAppletItemMananger.
            _objAppletItemManager.fncRegisterView(this);

            // This relies on _observeObjects from Init.
            LoadObserveValuePanel(_objAppletItemManager, _objResource);

            _objHelper = new MonitorHelper(pnlMonitorControls, pnlParamSelect, _objResource, _objAppletItemManager, _objResource);
            // Restoring happens only with an observe object name, no default-settings request and
            // no imported array. A cast or null failure while parsing leaves the selectors at
            // their defaults.
            if (!_blnNoObserveObject && !_blnDefaultSettings && !_blnFilter)
            {
                try
                {
                    SetCurrentSettingsValues();
                }
                catch (ArgumentNullException) { }
                catch (InvalidCastException) { }
            }
            // _blnLoaded is set only after the first graph, so events raised while restoring
            // settings do not trigger ReInitialize.
            _objHelper.DrawGraph();
            _blnLoaded = true;
            this.Refresh();
            return GeneralCodes.OK;
        }
        GeneralCodes IRegUnregister.UnRegister()
        {
            // _blnFilter is not checked here, so a view set up from an imported array still writes
            // its settings.
            if (!_blnDefaultSettings && !_blnNoObserveObject)
            {
                GetCurrentSettingsValues();
            }
            // Runs after the settings string has been captured, then UnregisterControls tears down
            // selectors, helpers and the view registration.
            DiscardParamterChangesOfControls();
            UnregisterControls();
            return GeneralCodes.OK;
        }
        #endregion

        #region IView members
        ViewResult IView.Destroy()
        {
            return ViewResult.OK;
        }
        ViewResult IView.Hide()
        {
            return ViewResult.OK;
        }
        ViewResult IView.NotifyChanged(int lAppletItemHandle, bool bShadowValue, int lStateInfo, int lUserlong)
        {
            try
            {
                // Only the settings handle is handled. A false flag loads the stored string, which
                // Register uses only if this notification came first.
                if (lAppletItemHandle == _intViewSettingsHdl)
                {
                    GeneralCodes result = _objAppletItemManager.fncGetBooleanValue(_intViewSettingsHdl, ref _blnDefaultSettings);
                    if (result == GeneralCodes.OK)
                    {
                        if (!_blnDefaultSettings)
                        {
                            // Get the Data From the Data Base.
                            _objAppletItemManager.fncGetAsString(_intObserveDataHdl, ref _strObjectData, false);
                        }
                    }
                }
                return ViewResult.OK;
            }
            catch (Exception)
            {
                // Any failure is swallowed and the view still reports OK.
                return ViewResult.OK;
            }
        }
        ViewResult IView.SetAppletItemManagRef(int lViewHandle, IAppletItemManager clsAppletItemManager)
        {
            // The manager from Init is used, not the clsAppletItemManager argument. The
            // settings-flag handle is registered only after the data handle succeeds.
            if (!string.IsNullOrEmpty(_strObjectNameObserve))
            {
                GeneralCodes result = _objAppletItemManager.fncRegisterViewAtAppletItem(_strObjectNameObserve, false, lViewHandle, ref _intObserveDataHdl, 0, 0);
                if (result == GeneralCodes.OK)
                    _objAppletItemManager.fncRegisterViewAtAppletItem("&&private&&UseDefaultSettings", false, lViewHandle, ref _intViewSettingsHdl, 0, 0);
            }
            return ViewResult.OK;
        }

        ViewResult IView.Show()
        {
            return ViewResult.OK;
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The captions set here are overwritten with resource text in Init, and the group box
        /// heights and positions are recomputed by AdjustGroupBoxHeight and Observe_Resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxMonitorControls = new GroupBox();
            this.pnlMonitorControls = new Panel();
            this.gbxParamSelect = new GroupBox();
            this.pnlParamSelect = new Panel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.dtgLblCmbUnit2 = new DTGLblCmbUnit();
            this.dtgLabel2 = new DTGLabel();
            this.gbxMonitorControls.SuspendLayout();
            this.gbxParamSelect.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxMonitorControls
            // 
            this.gbxMonitorControls.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxMonitorControls.BackColor = Color.FromArgb(240, 240, 240);
            this.gbxMonitorControls.Controls.Add(this.pnlMonitorControls);
            this.gbxMonitorControls.Location = new Point(17, 101);
            this.gbxMonitorControls.Margin = new Padding(0);
            this.gbxMonitorControls.Name = "gbxMonitorControls";
            this.gbxMonitorControls.Padding = new Padding(0);
            this.gbxMonitorControls.Size = new Size(800, 588);
            this.gbxMonitorControls.TabIndex = 1;
            this.gbxMonitorControls.TabStop = false;
            this.gbxMonitorControls.Text = "OBSERVE_MONITOR";
            // 
            // pnlMonitorControls
            // 
            this.pnlMonitorControls.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlMonitorControls.AutoScroll = true;
            this.pnlMonitorControls.Location = new Point(2, 15);
            this.pnlMonitorControls.Margin = new Padding(0);
            this.pnlMonitorControls.Name = "pnlMonitorControls";
            this.pnlMonitorControls.Size = new Size(794, 564);
            this.pnlMonitorControls.TabIndex = 1;
            // 
            // gbxParamSelect
            // 
            this.gbxParamSelect.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxParamSelect.BackColor = Color.FromArgb(240, 240, 240);
            this.gbxParamSelect.Controls.Add(this.pnlParamSelect);
            this.gbxParamSelect.Location = new Point(17, 11);
            this.gbxParamSelect.Margin = new Padding(0);
            this.gbxParamSelect.Name = "gbxParamSelect";
            this.gbxParamSelect.Size = new Size(800, 87);
            this.gbxParamSelect.TabIndex = 0;
            this.gbxParamSelect.TabStop = false;
            this.gbxParamSelect.Text = "OBSERVE_VALUES";
            // 
            // pnlParamSelect
            // 
            this.pnlParamSelect.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlParamSelect.AutoScroll = true;
            this.pnlParamSelect.Location = new Point(2, 15);
            this.pnlParamSelect.Margin = new Padding(0);
            this.pnlParamSelect.Name = "pnlParamSelect";
            this.pnlParamSelect.Size = new Size(794, 67);
            this.pnlParamSelect.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.dtgLblCmbUnit2, 2, 0);
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new Size(200, 100);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // dtgLblCmbUnit2
            // 
            this.dtgLblCmbUnit2.AlignmentLabel = ContentAlignment.MiddleLeft;
            this.dtgLblCmbUnit2.AlignmentUnit = ContentAlignment.MiddleLeft;
            this.dtgLblCmbUnit2.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.dtgLblCmbUnit2.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.dtgLblCmbUnit2.BackColorControl = SystemColors.Window;
            this.dtgLblCmbUnit2.CaptionLabel = null;
            this.dtgLblCmbUnit2.CaptionUnit = null;
            this.dtgLblCmbUnit2.ComboWidth = 55;
            this.dtgLblCmbUnit2.CycleTimeCombo = 0;
            this.dtgLblCmbUnit2.DataSource = null;
            this.dtgLblCmbUnit2.Dock = DockStyle.Fill;
            this.dtgLblCmbUnit2.DrawMode = DrawMode.Normal;
            this.dtgLblCmbUnit2.DropDownHeight = 106;
            this.dtgLblCmbUnit2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.dtgLblCmbUnit2.DropDownWidth = 95;
            this.dtgLblCmbUnit2.Editable = true;
            this.dtgLblCmbUnit2.FlatStyle = FlatStyle.Standard;
            this.dtgLblCmbUnit2.FormatInfo = null;
            this.dtgLblCmbUnit2.FormattingEnabled = true;
            this.dtgLblCmbUnit2.IntegralHeight = true;
            this.dtgLblCmbUnit2.ItemHeight = 13;
            this.dtgLblCmbUnit2.LabelTextId = "";
            this.dtgLblCmbUnit2.LeftCombo = 24;
            this.dtgLblCmbUnit2.LeftLabel = 0;
            this.dtgLblCmbUnit2.LeftUnit = 85;
            this.dtgLblCmbUnit2.Location = new Point(103, 3);
            this.dtgLblCmbUnit2.MaxDropDownItems = 8;
            this.dtgLblCmbUnit2.MaxLength = 0;
            this.dtgLblCmbUnit2.Name = "dtgLblCmbUnit2";
            this.dtgLblCmbUnit2.ObjectNameCombo = "";
            this.dtgLblCmbUnit2.ObjectNameUnit = "";
            this.dtgLblCmbUnit2.RegisterStatusCombo = false;
            this.dtgLblCmbUnit2.RegisterStatusUnit = false;
            this.dtgLblCmbUnit2.SelectedIndex = -1;
            this.dtgLblCmbUnit2.SelectedItem = null;
            this.dtgLblCmbUnit2.SelectedValue = null;
            this.dtgLblCmbUnit2.SetIcon = ComboParameterIcon.Default;
            this.dtgLblCmbUnit2.ShowIcon = true;
            this.dtgLblCmbUnit2.Size = new Size(94, 21);
            this.dtgLblCmbUnit2.Sorted = false;
            this.dtgLblCmbUnit2.SuppressResize = false;
            this.dtgLblCmbUnit2.TabIndex = 2;
            this.dtgLblCmbUnit2.ToolTipIcon = null;
            this.dtgLblCmbUnit2.ToolTipText = "";
            this.dtgLblCmbUnit2.UnitTextId = "";
            this.dtgLblCmbUnit2.VisibleLabel = false;
            this.dtgLblCmbUnit2.VisibleUnit = true;
            this.dtgLblCmbUnit2.WidthLabel = 18;
            this.dtgLblCmbUnit2.WidthUnit = 10;
            // 
            // dtgLabel2
            // 
            this.dtgLabel2.AutoSize = true;
            this.dtgLabel2.Caption = "dtgLabel2";
            this.dtgLabel2.Dock = DockStyle.Fill;
            this.dtgLabel2.LabelTextID = "";
            this.dtgLabel2.Location = new Point(11, 0);
            this.dtgLabel2.Name = "dtgLabel2";
            this.dtgLabel2.ObjectNameLabel = "";
            this.dtgLabel2.SetPrecision = 0;
            this.dtgLabel2.Size = new Size(6, 14);
            this.dtgLabel2.TabIndex = 2;
            this.dtgLabel2.Text = "dtgLabel2";
            this.dtgLabel2.ToolTipTextID = "";
            // 
            // Observe
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.gbxParamSelect);
            this.Controls.Add(this.gbxMonitorControls);
            this.Margin = new Padding(0);
            this.Name = "Observe";
            this.Size = new Size(834, 689);
            this.gbxMonitorControls.ResumeLayout(false);
            this.gbxParamSelect.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
