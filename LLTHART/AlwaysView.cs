/*
 * Acts as the always-present view for a level measuring device that talks HART. It takes every
 * item change from the applet item manager and keeps the other pieces in step: mirrored dummy
 * items, unit codes, firmware and lock flags, and the culture. It also drives the device
 * sequences. SetAppletItemManagRef must run first, because it builds _dtgItems and the menu,
 * record and sequence managers that every other path uses. NotifyChanged stores the active
 * sequence name in Helper, and the shared read and write state handlers use that name to find the
 * sequence to adjust or restart. Upload and download requests from the frame arrive through Do,
 * and SendCallBack releases their completion callback once.
 */
using System;
using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    public sealed class AlwaysView : IView, IDTMStartAlwaysCallback, IAlwaysView, IResource, IDisposable, IUploadDownloadHandlingByDriver
    {
        /// <summary>
        /// Offset used only in the Unit32 branches of CalculateUnitConversion. It is added when a
        /// value enters the common base and subtracted when a value leaves it, so 25 in Unit32
        /// becomes 298.15 in the base and 298.15 becomes 25 again on the way out.
        /// </summary>
        private const double CelciusCoefficnet = 273.15;
        /// <summary>
        /// Source tag for most log and debug messages written by this view, including ErrorMessage
        /// and the dataset, sequence and status callbacks.
        /// </summary>
        private const string ComponentName = "ABBDTM LLT HART DTMStartAlways View";

        /// <summary>
        /// Singleton taken from DTGDebuggerHelper.GetInstance in the constructor. The item helpers,
        /// registration failures and sequence handler catch blocks all report through it, so these
        /// messages go to the shared debugger and not to DebugTrace.
        /// </summary>
        private readonly DTGDebuggerHelper _objDebugger;
        private IResourceServer _objResourseServer;
        private DTGMenuManager _objMenuManager;
        /// <summary>
        /// Sequence most recently named in a sequence notification in NotifyChanged's default
        /// branch. StartSequence cancels it when a start fails, and the read handler's catch block
        /// restarts it.
        /// </summary>
        private DTGSequence _currentSequence;
        /// <summary>
        /// Write sequence that OnWriteSequenceStateChanged last adjusted. It stays set after the
        /// first Inactive, so the second Inactive can still switch on its identifier even though
        /// Helper.CurrentSequenceName has been cleared by then.
        /// </summary>
        private DTGSequence _currWriteSequence = null;
        /// <summary>
        /// Record most recently named in a record notification. StartSequence sends it STOP_REQUEST
        /// before retrying a failed start.
        /// </summary>
        private DTGRecord _currentRecord;
        /// <summary>
        /// Value handed to OnItemListChanged. It starts as NormalSequence in the constructor, and
        /// the single data access callbacks switch it to OtherSequence or back depending on the
        /// request type.
        /// </summary>
        private ItemListtype _enmItemListType;
        /// <summary>
        /// Culture used to parse every value read from items. The constructor replaces it with
        /// en-US, and UpdateCountryCode replaces it again when a different country code arrives, so
        /// parsing follows the frame's language from then on.
        /// </summary>
        private System.Globalization.CultureInfo _objCurrentCulture = new System.Globalization.CultureInfo(1033);
        /// <summary>
        /// Host callback stored by Initialize. Without it, StartSequenceUsingQueue refuses to queue
        /// and the handle-5 item list notification in NotifyChanged is skipped. DisposeInternal
        /// releases the reference the host holds.
        /// </summary>
        private IFDTManagerCallback _objFdtManagerCallback;
        /// <summary>
        /// Set by NotifyChanged when handle 5 changes with state bit 16 set. CallFDTItemListChanged
        /// then delivers that deferred notification once and clears the flag.
        /// </summary>
        private bool _blnFdtItemListCall;
        /// <summary>
        /// Set by SetAppletItemManagRef and cleared on dispose. GetUIntObjectValue,
        /// GetFloatObjectValue and UpdateFloatSVDObject reach the items only through it, so before
        /// the set and after dispose they log a NullReferenceException and return their -1
        /// defaults.
        /// </summary>
        internal IAppletItemManager ObjAppletItemManager;
        private DTGRecordManager _objRecordManager;
        private DTGSequenceManager _objSequenceManager;
        private DTGSVItems _dtgItems;
        private DTGSVItem _objSvItem;
        private int _intMfrType;
        /// <summary>
        /// Last classification seen in NotifyChanged. OnClassificationChanged is raised only when a
        /// notification differs from it, and UpdateReadPVParameters reads it to decide whether slot
        /// 4 stays in the read sequence.
        /// </summary>
        private int _intClassificationType;
        private int _intAccessType;
        private float _fltLevelValue;
        private int linClassi;
        private static bool _blnRead;
        /// <summary>
        /// Starts at 0, so the first nonzero country code notification always counts as a change
        /// and switches culture and resources.
        /// </summary>
        private int _intCountrycode;
        /// <summary>
        /// User level parsed from the &amp;&amp;private&amp;&amp;UserLevel item.
        /// SetConnectionStateMenus reads it to decide whether the firmware update menu must lose
        /// its active bit.
        /// </summary>
        private SV4USER _objUserLevel;


        // Units codes
        private int _intPvUnitOldSavedCode = 0;
        /// <summary>
        /// Each unit item has a pair of fields. The handler copies the current code into the
        /// OldSaved field before reading the new one, so the pair detects a change. The seeds here
        /// set what the first notification for each unit is compared against.
        /// </summary>
        private int _intPvUnitCode = 47;
        private int _intLevelOldSavedCode = 0;
        private int _intLevelUnitCode = 47;
        private int _intTemperatureOldSavedCode = 0;
        private int _intTemperatureUnitCode = 0;
        private int _intLinOldSavedCode = 0;
        private int _intLinUnitCode = 49;
        private int _intRangeOldSavedCode = 0;
        private int _intRangeUnitCode = 49;
        private int _intFlowOldSavedCode = 47;
        private int _intFlowUnitCode = 47;
        /// <summary>
        /// Backing field of IAlwaysView.CommunicationActive. The second Inactive of a write
        /// sequence clears it through Helper.AlwaysView.
        /// </summary>
        private bool _blnCommunicationActive;
        private bool _blnTempSensor;
        private bool _blnCalibrationActive;
        private bool _blnSimulationActive;
        /// <summary>
        /// Built in SetAppletItemManagRef from the installation root plus the help file name, and
        /// exposed through IAlwaysView.ResCodeReader.
        /// </summary>
        private ResponseCodesReader _objResCodeReader;
        private DTGSVItem _objLinClassification;

        private bool _pvUnitUpdate;
        /// <summary>
        /// Both flags are set only from outside, through the MapperPvUpdate and
        /// MapperPvLevelUnitUpdate properties. They choose which item supplies the new PV unit code
        /// in the Mapper_PV_Unit case of NotifyChanged.
        /// </summary>
        private bool _isMapperPvUpdate;
        private bool _isMapperPvLevelUnitUpdate;
        private bool _blnStartConnectSeq = true;

        /// <summary>
        /// Default of 7 until a Hart_univCmdRev notification replaces it with the item's shadow
        /// value.
        /// </summary>
        public int CurrentDeviceRevision = 7;
        /// <summary>
        /// Shadow value of LVLMeasurement_Lin_Classification, refreshed on each notification for
        /// that item. _intClassificationType holds the copy used for change detection.
        /// </summary>
        public int CurrentLinClassification;

        private object _levelvalue;
        /// <summary>
        /// Follows LVLMeasurement_LIN_Table_Enabled_State. After a parameterize, classification or
        /// unit write it chooses the read-back sequence: SeqReadPVandLinParameters when true,
        /// SeqReadPVParameters when false.
        /// </summary>
        private bool LinearizationState = false;
        /// <summary>
        /// Set on Active by OnReadSequenceStateChanged and consumed by its first Inactive. It is
        /// also readable and writable through IAlwaysView.IsReadSeqActive, so outside code can arm
        /// or disarm the adjust step.
        /// </summary>
        public bool _blnReadActive;
        /// <summary>
        /// Shared by the read and write state handlers. It is true between the first Inactive,
        /// which runs Adjust, and the second Inactive, which completes the sequence, so it records
        /// which of the two an Inactive is.
        /// </summary>
        private bool _blnAdjustComplete;
        /// <summary>
        /// True only while Adjust runs inside a first-Inactive branch. A state change reported
        /// during Adjust therefore is not taken as a new first Inactive.
        /// </summary>
        private bool _blnAdjustActive;
        /// <summary>
        /// Read sequence being adjusted. It is reused across notifications as long as its
        /// identifier matches Helper.CurrentSequenceName, which saves a lookup.
        /// </summary>
        private DTGSequence _currReadSequence;

        private bool _blnReadActiveIdentifyUpload;
        private bool _blnDoAdjustIdentifyUpload;

        private bool _blnReadActiveParUpload;
        private bool _blnAdjustInReadActiveParUpload;
        /// <summary>
        /// Last lock state seen. FdtLockUpdate compares against it, so FdtLockStatus fires only on
        /// a transition.
        /// </summary>
        private bool _blnFdtLock;
        private bool _blnIsDisposed;

        /// <summary>
        /// Connection flag written by MethodHelper through ref, both at setup and on every
        /// &amp;&amp;private&amp;&amp;Connect notification. IAlwaysView.StartSequence refuses to
        /// start anything while it is false.
        /// </summary>
        private bool _blnIsConnected;

        private bool _blnParameterizeDownloadFinish;
        /// <summary>
        /// Shared by the calibration, set range and user curve handlers. Each of them sets it on
        /// NoMessage and clears it on the following Inactive.
        /// </summary>
        private bool _blnWriteEasySetup;

        private DTGSequence _seqProAlarmUpload;
        private DTGSequence _seqCalibrationUpload;
        /// <summary>
        /// Assigned inside RegisterSequences. NotifyChanged treats it being non-null as proof that
        /// registration has already run.
        /// </summary>
        private DTGSequence _objParameterizeDownload;
        private DTGSequence _objDownloadSeq;
        private DTGSequence _seqSetRange;
        private DTGSequence _calibFixedDownload;
        private DTGSequence _seqUserCurveDownload;
        private DTGSequence _seqUserCurveTableAction;
        private DTGSequence _objSelfTestDownload;

        /// <summary>
        /// Prepares resources and culture for en-US before any country code is known, so resource
        /// lookups made before the first country code notification already work. Item access stays
        /// unavailable until SetAppletItemManagRef.
        /// </summary>
        public AlwaysView()
        {
            _enmItemListType = ItemListtype.NormalSequence;
            _objResourseServer = new ResourceServer();
            _objResourseServer.SetCulture("en-US");
            _objCurrentCulture = new System.Globalization.CultureInfo("en-US");
            _objDebugger = DTGDebuggerHelper.GetInstance;
            _blnSimulationActive = false;
            _blnCalibrationActive = false;
        }

        /// <summary>
        /// Raised by UpdateCountryCode with the new country code after culture and resources have
        /// switched. The IAlwaysView event of the same name adds and removes handlers on this one.
        /// </summary>
        public event System.EventHandler<CultureArgsEventArgs> OnCultureChanged;

        public event System.EventHandler<CustomEventArgs> OnCalibrationReadSequenceComplete;

        public event System.EventHandler<CustomEventArgs> OnSelfTestSequenceComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation1ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation2ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation3ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation4ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation5ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation6ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation7ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation8ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation9ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation10ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation11ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnSimulation12ReadComplete;

        public event System.EventHandler<CustomEventArgs> OnServiceLevelUploadReadComplete;

        public event System.EventHandler<CustomEventArgs> OnReadAccessLevelUploadReadComplete;

        public event System.EventHandler<CustomEventArgs> OnCalibrationReadComplete;

        /// <summary>
        /// Raised with empty arguments when a LVLMeasurement_Lin_Classification notification
        /// differs from the cached classification.
        /// </summary>
        public event System.EventHandler<System.EventArgs> OnClassificationChanged;

        /// <summary>
        /// Raised on every Dummy_Hart_HartAccessLevel notification, after _intAccessType has been
        /// updated, including when the level is 0.
        /// </summary>
        public event System.EventHandler<System.EventArgs> OnHartAccessLevelChanged;

        public event System.EventHandler<System.EventArgs> OnLinPointsRead;

        public event System.EventHandler<CustomEventArgs> OnDataRead;

        /// <summary>
        /// Carries 1 when the lock turns on and 0 when it turns off. It is raised only on
        /// transitions.
        /// </summary>
        public event System.EventHandler<CustomEventArgs> FdtLockStatus;

        /// <summary>
        /// Forwarded from the RecordMgr created in CreateComponents, keeping that manager as the
        /// sender.
        /// </summary>
        public event System.EventHandler<AbortSeqEventArgs> OnAbortSequence;

        public event System.EventHandler<System.EventArgs> OnParameterizeUploadCompleted;

        public event System.EventHandler<System.EventArgs> OnReadLinPoints;

        public event System.EventHandler<CustomEventArgs> OnDiagnosisReadSequenceComplete;
        /// <summary>
        /// Raised after parameter or unit reads and writes finish, so listeners can refresh the
        /// device setup they show.
        /// </summary>
        public event System.EventHandler<System.EventArgs> DeviceSetupCommit;
        /// <summary>
        /// Raised from the lin classification item's ValueChanged event with the new value as an
        /// int.
        /// </summary>
        public event System.EventHandler<LinClassificationEventArgs> OnLinClassificationChanged;

        public event System.EventHandler<CustomEventArgs> SeqComplete;

        public event System.EventHandler<UnitsChangeEventArgs> OnValuesUpdatedAfterUnitIsChanged;
        public event System.EventHandler<CustomEventArgs> OnSimulationReadSequenceComplete;
        public event System.EventHandler<CustomEventArgs> OnServiceLevelUploadReadSequenceComplete;

        /// <summary>
        /// Set by the firmware revision case in NotifyChanged from the revision string. It can also
        /// be overridden through IAlwaysView.IsFirmware_01_00_03_Plus.
        /// </summary>
        private bool _isFirmware_01_00_03_Plus;
        /// <summary>
        /// While true, StartSequence refuses every start and force request at once. The
        /// &amp;&amp;private&amp;&amp;ImportActive item and the IsDataImport property both write
        /// it.
        /// </summary>
        private bool _isDataImport;
        /// <summary>
        /// Set by NoMessage or Active in the write handler and consumed by its first Inactive. It
        /// is the write-side counterpart of _blnReadActive.
        /// </summary>
        private bool blnWriteActive;
        /// <summary>
        /// Dialog singleton taken in SetAppletItemManagRef. It supplies the installation root for
        /// the help file, and DisposeInternal calls its CleanUp.
        /// </summary>
        private IDlg objDlg;
        private bool _activeProAlarmReadStateExecuted;
        private bool _activePCalibrationReadState;
        private bool paraUploadAdjustActive;
        private bool blnSequenceCancelRequest;
        private bool blnFullDownloadRequest;

        /// <summary>
        /// Delivers an item list notification that NotifyChanged deferred because handle 5 changed
        /// with state bit 16 set. Nothing happens without a host callback or a pending flag. The
        /// flag is cleared after the call, so a second call does nothing until another deferral.
        /// </summary>
        public void CallFDTItemListChanged()
        {
            if (_objFdtManagerCallback != null)
            {
                if (_blnFdtItemListCall)
                {
                    _objFdtManagerCallback.OnItemListChanged(_enmItemListType);
                    _blnFdtItemListCall = false;
                }
            }
        }

        /// <summary>
        /// Runs the same teardown as Dispose. Because DisposeInternal is guarded by _blnIsDisposed,
        /// calling both Destroy and Dispose tears down only once.
        /// </summary>
        ViewResult IView.Destroy()
        {
            DisposeInternal();
            return ViewResult.VIEW_SUCCESS;
        }

        ViewResult IView.Hide()
        {
            return ViewResult.VIEW_SUCCESS;
        }

        /// <summary>
        /// Called by the applet item manager for every item change. It resolves the handle to an
        /// item, reads the current value, then branches on the item name: some names update cached
        /// state, some mirror values into companion items, and the rest route to the sequence,
        /// record or item that owns them. Handle 5 then gets item list handling. Unknown handles
        /// and a missing _dtgItems still return VIEW_SUCCESS, and every listed exception becomes
        /// VIEW_ERROR.
        /// </summary>
        ViewResult IView.NotifyChanged(int lAppletItemHandle, bool bShadowValue, int lStateInfo, int lUserlong)
        {
            try
            {
                // Notifications that arrive before SetAppletItemManagRef has built _dtgItems are
                // ignored and reported as success.
                if (_dtgItems != null)
                {
                    // The result is stored in a field, so each notification overwrites the item
                    // seen by the previous one.
                    _objSvItem = _dtgItems.GetItemByHandle(lAppletItemHandle);
                    if (_objSvItem != null)
                    {
                        //update applet Item
                        object objValue;
                        // Read without an explicit shadow choice. Several cases below read the
                        // item again with shadow set to true when they need that value.
                        objValue = _dtgItems.GetItemCurrentValue(_objSvItem.ItemName);

                        GeneralCodes errorCode = 0;
                        switch (_objSvItem.ItemName)
                        {
                            case "&&private_Fdt&&Locked":
                                FdtLockUpdate(objValue);
                                break;
                            case "&&private&&ImportActive":
                                // Direct cast: a value that is not a boxed bool throws
                                // InvalidCastException, which the catch below turns into
                                // VIEW_ERROR while the flag keeps its old value.
                                _isDataImport = (bool)objValue;
                                break;
                            case "TAG":
                                MethodHelper.UpdateSVD_TAG(lStateInfo, _dtgItems, _objCurrentCulture, ObjAppletItemManager);
                                break;
                            case "longTag":
                                MethodHelper.UpdateSVD_LONGTAG(lStateInfo, _dtgItems, _objCurrentCulture, ObjAppletItemManager);
                                break;
                            case "&&private_PM&&TagName":
                                MethodHelper.UpdateAppletItemTagName(lStateInfo, _dtgItems, _objCurrentCulture, ObjAppletItemManager);
                                break;
                            case "&&private_PM&&LongTagName":
                                MethodHelper.UpdateAppletItemLongTagName(lStateInfo, _dtgItems, _objCurrentCulture, ObjAppletItemManager);
                               break;
                            case "descriptor":
                                MethodHelper.UpdateDescriptor(lStateInfo, _dtgItems, _objCurrentCulture, ObjAppletItemManager);
                                break;
                            case "&&private_PM&&Descriptor":
                                MethodHelper.UpdateAppletItemDescriptor(lStateInfo, _dtgItems, _objCurrentCulture, ObjAppletItemManager);
                                break;
                            case "&&private&&UserLevel":
                                // Parsed as a double and truncated to int before the enum cast, so
                                // a value of 3.0 becomes SV4USER value 3.
                                double accesslvlVal = Convert.ToDouble(objValue, _objCurrentCulture);
                                _objUserLevel = (SV4USER)(int)accesslvlVal;
                                break;

                            case "mfrId":
                            case "mfrDeviceType":
                                // The displayed device id combines both parts, so a change to
                                // either one rebuilds it.
                                UpdateDeviceId();
                                break;

                            case "ElectronicServices_softwareRevision_ASCII":
                                // Reads digits at positions 0-1, 3-4 and 6-7. For example,
                                // "01.00.04" gives 1, 0, 4, and since 4 > 3 the flag is true.
                                // "01.00.03" gives false, "00.09.99" false and "02.00.00" true. A
                                // string shorter than the positions reached throws
                                // ArgumentOutOfRangeException, and non-digits throw
                                // FormatException. Both are caught below, and the flag keeps its
                                // previous value.
                                string firmwareStr = objValue.ToString();
                                if (Convert.ToInt32(firmwareStr.Substring(0, 2)) < 1)
                                {
                                    _isFirmware_01_00_03_Plus = false;
                                }
                                else if (Convert.ToInt32(firmwareStr.Substring(0, 2)) == 1)
                                {

                                    if (Convert.ToInt32(firmwareStr.Substring(3, 2)) > 0)
                                    {
                                        _isFirmware_01_00_03_Plus = true;
                                    }
                                    else if (Convert.ToInt32(firmwareStr.Substring(3, 2)) == 0)
                                    {
                                        if (Convert.ToInt32(firmwareStr.Substring(6, 2)) > 3)
                                        {
                                            _isFirmware_01_00_03_Plus = true;
                                        }
                                        else
                                        {
                                            _isFirmware_01_00_03_Plus = false;
                                        }
                                    }
                                }
                                else
                                    _isFirmware_01_00_03_Plus = true;
                                break;
                            case "Hart_univCmdRev":
                                // Uses the shadow value of the item, not objValue.
                                CurrentDeviceRevision = Convert.ToInt32(_dtgItems.GetItemCurrentValue("Hart_univCmdRev", true));
                                break;
                            case "LVLMeasurement_LIN_Table_Enabled_State":
                                LinearizationState = Convert.ToBoolean(objValue);
                                // An enabled table puts the Volume family into
                                // LVLMeasurement_Lin_Classification_LvlFamily, and a disabled
                                // table puts the Level family there. The flag also chooses the
                                // read-back sequence after writes.
                                if (LinearizationState)
                                {
                                    errorCode = _dtgItems.PutItemValue("LVLMeasurement_Lin_Classification_LvlFamily", (int)LinClassification.Volume);
                                }
                                else
                                {
                                    errorCode = _dtgItems.PutItemValue("LVLMeasurement_Lin_Classification_LvlFamily", (int)LinClassification.Level);
                                }
                                break;
                            case "ElettronicServices_feSerialNumber":
                                errorCode = _dtgItems.PutItemValue("ElettronicServices_feSerialNumber", objValue);
                                break;
                            case "LVLMeasurement_Level_Obj_value":
                                // The shadow value is copied into the _dummy item before the float
                                // cast. If the boxed value is not exactly a float, the cast throws
                                // after the copy was made, and the cached level keeps its old
                                // value.
                                _levelvalue = _dtgItems.GetItemCurrentValue("LVLMeasurement_Level_Obj_value", true);
                                errorCode = _dtgItems.PutItemValue("LVLMeasurement_Level_Obj_value_dummy", _levelvalue);
                                _fltLevelValue = (float)_levelvalue;
                                break;
                            case "LVLMeasurement_Lin_Classification":
                                // The raw event is forwarded to the item's own subscribers on
                                // every notification. The classification event and the print file
                                // name update happen only when the value differs from the cache.
                                CurrentLinClassification = Convert.ToInt32(_dtgItems.GetItemCurrentValue("LVLMeasurement_Lin_Classification", true));
                                _objSvItem.RaiseEvent(objValue, lStateInfo, bShadowValue);
                                if (_intClassificationType != CurrentLinClassification)
                                {
                                    _intClassificationType = CurrentLinClassification;
                                    if (OnClassificationChanged != null) OnClassificationChanged(this, new System.EventArgs());
                                    UpdatePrintFileName();
                                }
                                break;


                            case "ElettronicServices_swWriteProtection":
                                // Copies the switch's shadow value into its Dummy_ companion and
                                // reads the companion back without shadow.
                                object writeLockSwitch = _dtgItems.GetItemCurrentValue("ElettronicServices_swWriteProtection", true);
                                GeneralCodes result = _dtgItems.PutItemValue("Dummy_ElettronicServices_swWriteProtection", writeLockSwitch);
                                object dummy_value = _dtgItems.GetItemCurrentValue("Dummy_ElettronicServices_swWriteProtection", false);
                                break;
                            case "Dummy_Hart_HartAccessLevel":
                                // A level of 0 is not written into Hart_HartAccessLevel, but it is
                                // still cached and the event still fires. For example, 0 leaves
                                // the real item untouched and sets _intAccessType to 0, while 3
                                // updates both.
                                int dummy_accessLvl = Convert.ToInt32(_dtgItems.GetItemCurrentValue("Dummy_Hart_HartAccessLevel", true));
                                if (dummy_accessLvl != 0)
                                    _dtgItems.PutItemValue("Hart_HartAccessLevel", dummy_accessLvl);
                                _intAccessType = Convert.ToInt32(dummy_accessLvl);
                                if (OnHartAccessLevelChanged != null) OnHartAccessLevelChanged(this, new System.EventArgs());
                                break;
                            case "Mapper_Sensor_Type":
                                // Mirrors the sensor type's shadow value into
                                // Dummy_Mapper_Sensor_Type and reads it back.
                                object tempSenType = _dtgItems.GetItemCurrentValue("Mapper_Sensor_Type", true);
                                GeneralCodes err = _dtgItems.PutItemValue("Dummy_Mapper_Sensor_Type", tempSenType);
                                int dummy_senType = Convert.ToInt32(_dtgItems.GetItemCurrentValue("Dummy_Mapper_Sensor_Type", true));
                                break;
                            // Sequences are registered when the Connect menu first becomes active,
                            // not at construction, because the sequence items are only usable once
                            // a connection menu exists. Later activations keep their handlers.
                            case "&&Menu_State&&Connect":
                                // The value is a bit mask from MenuStatusMasks. A value of 3,
                                // which is visible plus active, gives 3 & 2 = 2 and registers; 1
                                // gives 0 and does not. If RegisterSequences stops with an
                                // exception before it assigns _objParameterizeDownload, the next
                                // activation runs it again.
                                double connect_flag = Convert.ToDouble(_dtgItems.GetItemCurrentValue("&&Menu_State&&Connect"), _objCurrentCulture);
                                if (((int)connect_flag & (int)MenuStatusMasks.IsActive) != 0 && _objParameterizeDownload == null)
                                {
                                    RegisterSequences();
                                }
                                break;
                            case "&&private&&Connect":
                                SetConnectionStateMenus();
                                break;
                            case "&&private&&CountryCode":
                                UpdateCountryCode(objValue);
                                break;
                            case "Mapper_PV_Unit":
                                {
                                    // Saves the previous code before the new one is chosen, so the
                                    // comparison below sees the change.
                                    _intPvUnitOldSavedCode = _intPvUnitCode;
                                    int pvAssignment = GetUIntObjectValue("Mapper_PV_Assignment", false);

                                    // Picks the item that holds the new PV unit. With the mapper
                                    // update flag off, that is Mapper_PV_Unit. With it on and the
                                    // level unit flag off, it is Mapper_LIN_Units for assignment 4
                                    // and Mapper_PV_Unit otherwise. With both flags on, it is the
                                    // level unit item. A failed read returns -1, which also counts
                                    // as a change.
                                    if (_isMapperPvUpdate)
                                    {
                                        if (!_isMapperPvLevelUnitUpdate)
                                        {
                                            if (pvAssignment == 4)
                                                _intPvUnitCode = GetUIntObjectValue("Mapper_LIN_Units", false);
                                            else
                                                _intPvUnitCode = GetUIntObjectValue("Mapper_PV_Unit", false);
                                        }
                                        else
                                        {
                                            _intPvUnitCode = GetUIntObjectValue("LVLMeasurement_Level_Obj_unit", false);
                                        }
                                    }
                                    else
                                    {
                                        _intPvUnitCode = GetUIntObjectValue("Mapper_PV_Unit", false);
                                    }

                                    // Only a real change propagates. Old length unit to new length
                                    // unit copies the code into the level unit item. Old
                                    // non-length unit with assignment 4 copies it into
                                    // Mapper_LIN_Units. Old length unit to new non-length unit
                                    // writes nothing.
                                    if (_intPvUnitOldSavedCode != _intPvUnitCode)
                                    {
                                        // The five codes tested here are the length units that
                                        // ChangeLengthUnitValue converts between.
                                        if ((_intPvUnitCode == (int)DTMUnits.Unit44 || _intPvUnitCode == (int)DTMUnits.Unit45 || _intPvUnitCode == (int)DTMUnits.Unit47 || _intPvUnitCode == (int)DTMUnits.Unit48 || _intPvUnitCode == (int)DTMUnits.Unit49) &&
                                            (_intPvUnitOldSavedCode == (int)DTMUnits.Unit44 || _intPvUnitOldSavedCode == (int)DTMUnits.Unit45 || _intPvUnitOldSavedCode == (int)DTMUnits.Unit47 || _intPvUnitOldSavedCode == (int)DTMUnits.Unit48 || _intPvUnitOldSavedCode == (int)DTMUnits.Unit49))
                                        {
                                            _pvUnitUpdate = true;
                                            _dtgItems.PutItemValue("LVLMeasurement_Level_Obj_unit", _intPvUnitCode);
                                            _pvUnitUpdate = false;
                                        }
                                        else if (_intPvUnitOldSavedCode != (int)DTMUnits.Unit44 && _intPvUnitOldSavedCode != (int)DTMUnits.Unit45 && _intPvUnitOldSavedCode != (int)DTMUnits.Unit47 && _intPvUnitOldSavedCode != (int)DTMUnits.Unit48 && _intPvUnitOldSavedCode != (int)DTMUnits.Unit49)
                                        {
                                            // Reached only when the old code was not one of the
                                            // five length units, whatever the new code is.
                                            if (pvAssignment == 4)
                                            {
                                                errorCode = _dtgItems.PutItemValue("Mapper_LIN_Units", _intPvUnitCode);
                                            }
                                        }                                       
                                    }
                                    break;
                                }
                            case "LVLMeasurement_Level_Obj_unit":
                                #region LVLMeasurement_Level_Obj_unit
                                {
                                    // The level unit handler reacts only to the five length unit
                                    // codes. It compares against the code saved from the previous
                                    // notification.
                                    _intLevelOldSavedCode = _intLevelUnitCode;
                                    _intLevelUnitCode = GetUIntObjectValue("LVLMeasurement_Level_Obj_unit", false);
                                    if (_intLevelUnitCode == (int)DTMUnits.Unit44 || _intLevelUnitCode == (int)DTMUnits.Unit45 || _intLevelUnitCode == (int)DTMUnits.Unit47 || _intLevelUnitCode == (int)DTMUnits.Unit48 || _intLevelUnitCode == (int)DTMUnits.Unit49)
                                    {
                                        if (_intLevelOldSavedCode != _intLevelUnitCode)
                                        {
                                            // Outside assignment 4, the level and ullage ranges
                                            // are clamped to the ullage reference point after a
                                            // unit change. For example, a reference point of 10
                                            // and a level range of 12 sets the level range to 10,
                                            // and an ullage range of 8 stays 8. If the reference
                                            // point read fails it returns -1, and both ranges are
                                            // clamped to -1.
                                            int mapper_assignment = GetUIntObjectValue("Mapper_PV_Assignment", false);
                                            if (mapper_assignment != 4)
                                            {
                                                float refpoint = GetFloatObjectValue("LVLMeasurement_UllageReferencePoint_Obj", false);
                                                float levelrange = GetFloatObjectValue("LVLMeasurement_LevelRange_Obj_Value_1", false);
                                                float ullagerange = GetFloatObjectValue("LVLMeasurement_Ullage_Range_Obj_Value_1", false);
                                                if (levelrange > refpoint)
                                                {
                                                    UpdateFloatSVDObject("LVLMeasurement_LevelRange_Obj_Value_1", refpoint);
                                                }
                                                if (ullagerange > refpoint)
                                                {
                                                    UpdateFloatSVDObject("LVLMeasurement_Ullage_Range_Obj_Value_1", refpoint);
                                                }
                                            }
                                        }

                                        // Runs on every length-unit notification, not only on a
                                        // change. Assignments 0 and 2 make the PV unit follow the
                                        // level unit. Because each side writes only when its
                                        // values differ, the exchange with the Mapper_PV_Unit case
                                        // comes to rest once both hold the same code.
                                        if (_intLevelUnitCode != GetUIntObjectValue("Mapper_PV_Unit", false))
                                        {
                                            int mapper_assignment = GetUIntObjectValue("Mapper_PV_Assignment", false);
                                            if (mapper_assignment == 2 || mapper_assignment == 0)
                                                _dtgItems.PutItemValue("Mapper_PV_Unit", _intLevelUnitCode);
                                        }
                                    }
                                    break;
                                }
                                #endregion

                            case "DataSet_dummy_LinPoints":
                                {
                                    // This item only signals that linearization points have
                                    // arrived. Its value is not read.
                                    if (OnLinPointsRead != null)
                                        OnLinPointsRead(this, new System.EventArgs());
                                    break;
                                }
                            case "Mapper_PV_RangeUnit":
                                {
                                    // Reads the range unit's shadow value. When it changes, it is
                                    // copied into Mapper_PV_Unit.
                                    _intRangeOldSavedCode = _intRangeUnitCode;
                                    _intRangeUnitCode = GetUIntObjectValue("Mapper_PV_RangeUnit", true);
                                    if (_intRangeOldSavedCode != _intRangeUnitCode)
                                    {
                                        errorCode = _dtgItems.PutItemValue("Mapper_PV_Unit", _intRangeUnitCode);
                                    }
                                    break;
                                }
                            case "Mapper_LIN_Units":
                                {
                                    _intLinOldSavedCode = _intLinUnitCode;
                                    // On a change, the LIN unit is written back and the volume
                                    // unit item receives the cached PV unit code, not the new LIN
                                    // code.
                                    _intLinUnitCode = GetUIntObjectValue("Mapper_LIN_Units", false);
                                    if (_intLinOldSavedCode != _intLinUnitCode)
                                    {
                                        errorCode = _dtgItems.PutItemValue("Mapper_LIN_Units", _intLinUnitCode);
                                        errorCode = _dtgItems.PutItemValue("LVLMeasurement_LinLevel_VolumeObj_unit", _intPvUnitCode);
                                    }
                                    break;
                                }
                            default:
                                {
                                    // Any other item is routed by its type. Sequence and record
                                    // notifications go to the matching object registered with the
                                    // sequence or record manager. Every other item raises its own
                                    // event, with its name stored in Helper.CurrentObjectName.
                                    switch (_objSvItem.ItemType)
                                    {
                                        case DTGSVItemType.enmSequence:
                                            {
                                                DTGSequence tmpSeq = _objSequenceManager.GetSequenceByIdentifier(_objSvItem.ItemName);
                                                if (tmpSeq != null)
                                                {
                                                    // This global name is what
                                                    // OnReadSequenceStateChanged,
                                                    // OnWriteSequenceStateChanged, Do(Cancel) and the
                                                    // restart paths use to find the running sequence, so
                                                    // it must be set before the sequence's event is
                                                    // raised.
                                                    Helper.CurrentSequenceName = tmpSeq.Identifier;
                                                    _currentSequence = _objSequenceManager.GetSequenceByIdentifier(_objSvItem.ItemName);
                                                    if (_currentSequence != null)
                                                    {
                                                        _currentSequence.RaiseEvent(_objSvItem.ItemName, objValue, lStateInfo, bShadowValue);
                                                    }
                                                }
                                                break;
                                            }
                                        case DTGSVItemType.enmRecord:
                                            {
                                                // A name that the record manager does not know is
                                                // ignored, and Helper.CurrentRecordName keeps its
                                                // previous value.
                                                _currentRecord = _objRecordManager.GetRecordByIdentifier(_objSvItem.ItemName);
                                                if (_currentRecord != null)
                                                {
                                                    Helper.CurrentRecordName = _currentRecord.Identifier;
                                                    _currentRecord.RaiseEvent(_objSvItem.ItemName, objValue, lStateInfo, bShadowValue);
                                                }
                                                break;
                                            }
                                        case DTGSVItemType.NonEasySetup:
                                            {
                                                Helper.CurrentObjectName = _objSvItem.ItemName;
                                                _objSvItem.RaiseEvent(objValue, lStateInfo, bShadowValue);
                                                break;
                                            }
                                    }
                                    
                                    break;
                                }
                        }
                        // Handle 5 gets extra item list handling after the switch, using bits 8
                        // and 16 of lStateInfo. With both clear, for example 0, the host is told
                        // at once. With only 16 set, for example 16, the notice is deferred to
                        // CallFDTItemListChanged. With 8 set, for example 8 or 24, nothing
                        // happens.
                        if (lAppletItemHandle == 5)
                        {
                            // Because the masked value is 0 or 8, the test "<= 0" is the same as
                            // testing the bit for zero.
                            if ((lStateInfo & 8) <= 0)
                            {
                                if ((lStateInfo & 16) <= 0)
                                {
                                    if (_objFdtManagerCallback != null)
                                    {
                                            _objFdtManagerCallback.OnItemListChanged(_enmItemListType);
                                    }
                                }
                                else
                                    _blnFdtItemListCall = true;
                            }
                        }
                    }
                }
                // Reached for unknown handles too, so the caller cannot tell ignored notifications
                // apart from handled ones.
                return ViewResult.VIEW_SUCCESS;
            }
            catch (System.NullReferenceException ex)
            {
                return ErrorMessage(ex.Message);
            }
            catch (System.InvalidCastException ex)
            {
                return ErrorMessage(ex.Message);
            }
            catch (System.OverflowException ex)
            {
                return ErrorMessage(ex.Message);
            }
            catch (System.FormatException ex)
            {
                return ErrorMessage(ex.Message);
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                return ErrorMessage(ex.Message);
            }
            catch (System.ArgumentException ex)
            {
                return ErrorMessage(ex.Message);
            }
            catch (System.Exception ex)
            {
                // Exceptions not listed above get the stack trace logged as well, and still return
                // VIEW_ERROR rather than propagating.
                DebugTrace.LogError("Alwaysview In NotifyChanged-" + Severity.SeverityCritical, "Exception:" + ex.Message + ex.StackTrace);
                return ViewResult.VIEW_ERROR;
            }

        }

        /// <summary>
        /// Writes a fixed file name into the &amp;&amp;private&amp;&amp;PRINT_FILE item registered
        /// in SetAppletItemManagRef. It runs each time the classification changes.
        /// </summary>
        private void UpdatePrintFileName()
        {
            _dtgItems.PutItemValue("&&private&&PRINT_FILE", "DRAVEVIO DTM LLT HART Print.XML");

        }

        private double CalculateUnitConversion(float value, int newUnit, int oldUnit)
        {
            double convertedTemp, convertedResult;
            switch (oldUnit)
            {
                case (int)DTMUnits.Unit15:
                case (int)DTMUnits.Unit123:
                    convertedTemp = value / Constants.Feet3Permintom3Persec;
                    break;
                case (int)DTMUnits.Unit16:
                    convertedTemp = value / Constants.Galpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit17:
                    convertedTemp = value / Constants.Litpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit18:
                    convertedTemp = value / Constants.Impgalpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit19:
                case (int)DTMUnits.Unit121:
                    convertedTemp = value / Constants.Meter3Perhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit22:
                    convertedTemp = value / Constants.Galpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit23:
                    convertedTemp = value / Constants.Mgalperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit24:
                    convertedTemp = value / Constants.Litpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit25:
                    convertedTemp = value / Constants.Mlitperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit26:
                    convertedTemp = value / Constants.Feet3Persectom3Persec;
                    break;
                case (int)DTMUnits.Unit27:
                    convertedTemp = value / Constants.Feet3Perdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit29:
                    convertedTemp = value / Constants.Meter3Perdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit30:
                    convertedTemp = value / Constants.Impgalperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit31:
                    convertedTemp = value / Constants.Impgalperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit32:
                    convertedTemp = value + CelciusCoefficnet;
                    break;
                case (int)DTMUnits.Unit33:
                    convertedTemp = (value + 459.67) / 1.8;
                    break;
                case (int)DTMUnits.Unit130:
                    convertedTemp = value / Constants.Feet3Perhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit131:
                    convertedTemp = value / Constants.Meter3Permintom3Persec;
                    break;
                case (int)DTMUnits.Unit132:
                    convertedTemp = value / Constants.Bblpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit133:
                    convertedTemp = value / Constants.Bblpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit134:
                    convertedTemp = value / Constants.Bblperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit135:
                    convertedTemp = value / Constants.Bblperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit136:
                    convertedTemp = value / Constants.Galperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit137:
                    convertedTemp = value / Constants.Impgalpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit122:
                case (int)DTMUnits.Unit138:
                    convertedTemp = value / Constants.Litperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit41:
                    convertedTemp = value * 0.001;
                    break;
                case (int)DTMUnits.Unit112:
                    convertedTemp = value * 0.0283168461;
                    break;
                case (int)DTMUnits.Unit42:
                    convertedTemp = value * 0.00454609;
                    break;
                case (int)DTMUnits.Unit40:
                    convertedTemp = value * 0.00378541;
                    break;
                case (int)DTMUnits.Unit46:
                    convertedTemp = value * 0.158987;
                    break;
                case (int)DTMUnits.Unit110:
                    convertedTemp = value * 0.0352391;
                    break;
                case (int)DTMUnits.Unit111:
                    convertedTemp = value * 0.764554858;
                    break;
                case (int)DTMUnits.Unit113:
                    convertedTemp = value * 1.63871e-05;
                    break;
                case (int)DTMUnits.Unit124:
                    convertedTemp = value * 0.11924047;
                    break;
                case (int)DTMUnits.Unit43:
                    convertedTemp = value * 1f;
                    break;
                case (int)DTMUnits.Unit235:
                    convertedTemp = value / Constants.Galperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit242:
                    convertedTemp = value / 3051187f * 1000000f;
                    break;
                case (int)DTMUnits.Unit236:
                    convertedTemp = value * 0.100000001;
                    break;
                case (int)DTMUnits.Unit247:
                    convertedTemp = value * 1000f;
                    break;
                case (int)DTMUnits.Unit248:
                    convertedTemp = value * 1f;
                    break;
                default:
                    convertedTemp = value;
                    break;
            }

            switch (newUnit)
            {
                case (int)DTMUnits.Unit15:
                case (int)DTMUnits.Unit123:
                    convertedResult = convertedTemp * Constants.Feet3Permintom3Persec;
                    break;
                case (int)DTMUnits.Unit16:
                    convertedResult = convertedTemp * Constants.Galpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit17:
                    convertedResult = convertedTemp * Constants.Litpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit18:
                    convertedResult = convertedTemp * Constants.Impgalpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit19:
                case (int)DTMUnits.Unit121:
                    convertedResult = convertedTemp * Constants.Meter3Perhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit22:
                    convertedResult = convertedTemp * Constants.Galpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit23:
                    convertedResult = convertedTemp * Constants.Mgalperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit24:
                    convertedResult = convertedTemp * Constants.Litpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit25:
                    convertedResult = convertedTemp * Constants.Mlitperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit26:
                    convertedResult = convertedTemp * Constants.Feet3Persectom3Persec;
                    break;
                case (int)DTMUnits.Unit27:
                    convertedResult = convertedTemp * Constants.Feet3Perdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit29:
                    convertedResult = convertedTemp * Constants.Meter3Perdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit30:
                    convertedResult = convertedTemp * Constants.Impgalperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit31:
                    convertedResult = convertedTemp * Constants.Impgalperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit32:
                    convertedResult = convertedTemp - CelciusCoefficnet;
                    break;
                case (int)DTMUnits.Unit33:
                    convertedResult = (convertedTemp * 1.8) - 459.67;
                    break;
                case (int)DTMUnits.Unit130:
                    convertedResult = convertedTemp * Constants.Feet3Perhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit131:
                    convertedResult = convertedTemp * Constants.Meter3Permintom3Persec;
                    break;
                case (int)DTMUnits.Unit132:
                    convertedResult = convertedTemp * Constants.Bblpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit133:
                    convertedResult = convertedTemp * Constants.Bblpermintom3Persec;
                    break;
                case (int)DTMUnits.Unit134:
                    convertedResult = convertedTemp * Constants.Bblperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit135:
                    convertedResult = convertedTemp * Constants.Bblperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit136:
                    convertedResult = convertedTemp * Constants.Galperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit137:
                    convertedResult = convertedTemp * Constants.Impgalpersectom3Persec;
                    break;
                case (int)DTMUnits.Unit122:
                case (int)DTMUnits.Unit138:
                    convertedResult = convertedTemp * Constants.Litperhourtom3Persec;
                    break;
                case (int)DTMUnits.Unit41:
                    convertedResult = convertedTemp / 0.001;
                    break;
                case (int)DTMUnits.Unit112:
                    convertedResult = convertedTemp / 0.0283168461;
                    break;
                case (int)DTMUnits.Unit42:
                    convertedResult = convertedTemp / 0.00454609;
                    break;
                case (int)DTMUnits.Unit40:
                    convertedResult = convertedTemp / 0.00378541;
                    break;
                case (int)DTMUnits.Unit46:
                    convertedResult = convertedTemp / 0.158987;
                    break;
                case (int)DTMUnits.Unit110:
                    convertedResult = convertedTemp / 0.0352391;
                    break;
                case (int)DTMUnits.Unit111:
                    convertedResult = convertedTemp / 0.764554858;
                    break;
                case (int)DTMUnits.Unit113:
                    convertedResult = convertedTemp / 1.63871e-05;
                    break;
                case (int)DTMUnits.Unit124:
                    convertedResult = convertedTemp / 0.11924047;
                    break;
                case (int)DTMUnits.Unit43:
                    convertedResult = convertedTemp / 1d;
                    break;
                case (int)DTMUnits.Unit235:
                    convertedResult = convertedTemp * Constants.Galperdaytom3Persec;
                    break;
                case (int)DTMUnits.Unit242:
                    convertedResult = convertedTemp * 3051187d / 1000000d;
                    break;
                case (int)DTMUnits.Unit236:
                    convertedResult = convertedTemp / 0.100000001;
                    break;
                case (int)DTMUnits.Unit247:
                    convertedResult = convertedTemp / 1000d;
                    break;
                case (int)DTMUnits.Unit248:
                    convertedResult = convertedTemp / 1d;
                    break;
                default:
                    convertedResult = convertedTemp;
                    break;

            }
            return convertedResult;
        }

        private double ChangeLengthUnitValue(float value, int oldDim, int newDim) //Converts old dimension values (measured values) to new dimension values for level
        {
            if (value == 0)
                return value;
            double convertedResult = (double)value;
            switch (oldDim)
            {
                case (int)DTMUnits.Unit44: //foot
                    switch (newDim)
                    {
                        case (int)DTMUnits.Unit45: //feet to Meter
                            convertedResult = Constants.Feettometer * value;
                            break;
                        case (int)DTMUnits.Unit47: //feet to Inch
                            convertedResult = Constants.Feettoinch * value;
                            break;
                        case (int)DTMUnits.Unit48: //feet to cm
                            convertedResult = Constants.Feettocm * value;
                            break;
                        case (int)DTMUnits.Unit49: //feet to mm
                            convertedResult = Constants.Feettomm * value;
                            break;
                    }
                    break;

                case (int)DTMUnits.Unit45: //meter
                    switch (newDim)
                    {
                        case (int)DTMUnits.Unit44: //meter to feet
                            convertedResult = Constants.Metertofeet * value;
                            break;
                        case (int)DTMUnits.Unit47: //meter to Inch
                            convertedResult = Constants.Metertoinch * value;
                            break;
                        case (int)DTMUnits.Unit48: //meter to cm
                            convertedResult = Constants.Metertocm * value;
                            break;
                        case (int)DTMUnits.Unit49: //meter to mm
                            convertedResult = Constants.Metertomm * (value);
                            break;
                    }
                    break;
                case (int)DTMUnits.Unit47: // Inch
                    switch (newDim)
                    {
                        case (int)DTMUnits.Unit44: //Inch to foot
                            convertedResult = Constants.Inchtofeet * value;
                            break;
                        case (int)DTMUnits.Unit45: //Inch to Meter
                            convertedResult = Constants.Inchtometer * value;
                            break;
                        case (int)DTMUnits.Unit48: //Inch to cm
                            convertedResult = Constants.Inchtocm * value;
                            break;
                        case (int)DTMUnits.Unit49: //Inch to mm
                            convertedResult = Constants.Inchtomm * value;
                            break;
                    }
                    break;

                case (int)DTMUnits.Unit48: // cm
                    switch (newDim)
                    {
                        case (int)DTMUnits.Unit44: //cm to foot
                            convertedResult = Constants.Cmtofeet * value;
                            break;
                        case (int)DTMUnits.Unit45: //cm to Meter
                            convertedResult = Constants.Cmtometer * value;
                            break;
                        case (int)DTMUnits.Unit47: //cm to Inch
                            convertedResult = Constants.Cmtoinch * value;
                            break;
                        case (int)DTMUnits.Unit49: //cm to mm
                            convertedResult = Constants.Cmtomm * value;
                            break;
                    }
                    break;

                case (int)DTMUnits.Unit49: // mm
                    switch (newDim)
                    {
                        case (int)DTMUnits.Unit44: //mm to foot
                            convertedResult = Constants.Mmtofeet * value;
                            break;
                        case (int)DTMUnits.Unit45: //mm to Meter
                            convertedResult = Constants.Mmtometer * value;
                            break;
                        case (int)DTMUnits.Unit47: //mm to Inch
                            convertedResult = Constants.Mmtoinch * value;
                            break;
                        case (int)DTMUnits.Unit48: //mm to cm
                            convertedResult = Constants.Mmtocm * value;
                            break;
                    }
                    break;

                default:
                    convertedResult = (double)value;
                    break;
            }

            return convertedResult;

        }

        /// <summary>
        /// Refreshes _blnIsConnected and the connection-dependent menus through MethodHelper, which
        /// sets the flag by ref. For maintenance and operator users, it then takes the active bit
        /// off the firmware update menu.
        /// </summary>
        private void SetConnectionStateMenus()
        {
            MethodHelper.SetConnectState(_dtgItems, ref _blnIsConnected, _objCurrentCulture);
            MethodHelper.SetConnectionStateMenus(_objMenuManager, _dtgItems, ref _blnIsConnected, _objCurrentCulture);
            if (_blnIsConnected)
            {
                // The firmware update menu is left as it is for other user levels.
                if (_objUserLevel == SV4USER.SV4USER_MAINTENANCE || _objUserLevel == SV4USER.SV4USER_OPERATOR)
                {
                    // Clears only the IsActive bit and keeps the others. For example, 3 becomes 1
                    // and is written back. The direct cast requires a boxed double, and anything
                    // else throws InvalidCastException into NotifyChanged's catch.
                    double _menuFWU = (Double)_dtgItems.GetItemCurrentValue("&&Menu_State&&FirmwareUpdate");
                    if (((int)_menuFWU & (int)MenuStatusMasks.IsActive) != 0)
                    {
                        _menuFWU = (int)_menuFWU & ~((int)MenuStatusMasks.IsActive);
                        _dtgItems.PutItemValue("&&Menu_State&&FirmwareUpdate", _menuFWU);
                    }
                }
                _blnIsConnected = true;
            }
            else
            {
                _blnIsConnected = false;
            }
        }

        /// <summary>
        /// Shared exit for NotifyChanged's listed exceptions: logs the message under ComponentName
        /// and returns VIEW_ERROR.
        /// </summary>
        private static ViewResult ErrorMessage(string errMessage)
        {
            DebugTrace.LogError(ComponentName, "Exception Occured in IView.NotifyChanged :" + errMessage);
            return ViewResult.VIEW_ERROR;
        }

        #region "Identify related"

        /// <summary>
        /// Builds the displayed id from the two parts in uppercase hex without zero padding. mfrId
        /// 26 and type 7 give "0x1A7". It also caches the device type for
        /// IAlwaysView.DEVICE_MFR_TYPE.
        /// </summary>
        private void UpdateDeviceId()
        {
            int mfrId = Convert.ToInt32(_dtgItems.GetItemCurrentValue("mfrId"), _objCurrentCulture.NumberFormat);
            int mfrType = Convert.ToInt32(_dtgItems.GetItemCurrentValue("mfrDeviceType"), _objCurrentCulture.NumberFormat);
            _dtgItems.PutItemValue("DEVICE_ID_DISPLAY", string.Concat("0x", mfrId.ToString("X", _objCurrentCulture), mfrType.ToString("X", _objCurrentCulture)));
            _dtgItems.GetItemCurrentValue("DEVICE_ID_DISPLAY", false);
            _intMfrType = mfrType;
        }

        #endregion

        #region SV3

        /// <summary>
        /// Converts the value to double and then to int. Convert.ToInt32 rounds halves to even, so
        /// 1033.5 becomes 1034. Only a different code switches resources and culture and raises
        /// OnCultureChanged.
        /// </summary>
        private void UpdateCountryCode(object objValue)
        {
            double countryCode = Convert.ToDouble(objValue, _objCurrentCulture.NumberFormat);
            int intCountrycode = Convert.ToInt32(countryCode, _objCurrentCulture.NumberFormat);
            if (_intCountrycode != intCountrycode)
            {
                _intCountrycode = intCountrycode;
                // The field and the resource server are updated before the culture is built. An
                // LCID the runtime does not know throws CultureNotFoundException, an
                // ArgumentException, which NotifyChanged catches, leaving the old culture
                // alongside the new code.
                _objResourseServer.SetCulture(_intCountrycode);
                _objCurrentCulture = new System.Globalization.CultureInfo(_intCountrycode);
                if (OnCultureChanged != null)
                {
                    OnCultureChanged(this, new CultureArgsEventArgs(_intCountrycode));
                }
            }
        }

        private void SequenceStateUpload(object objValue)
        {
            double dSequenceState = Convert.ToDouble(objValue, _objCurrentCulture.NumberFormat);
            if ((int)dSequenceState == (int)Sequence.Active)
                _blnRead = true;
            else if ((int)dSequenceState == (int)Sequence.Inactive)
            {
                if (_blnRead == true)
                {
                    _blnRead = false;
                    //send the adjust command
                    GeneralCodes objGenCodeAdjust = _dtgItems.StartAdjust("Upload");
                    if (objGenCodeAdjust != GeneralCodes.DTG_SUCCESS)
                    {
                        DebugTrace.LogError(ComponentName, "Failed to do Upload Adjust");
                        return;
                    }
                    DebugTrace.LogError(ComponentName, "Adjust Started Successfully");
                }
            }
        }

        #endregion
        /// <summary>
        /// Converts the lock value to bool and records it. FdtLockStatus is raised only when the
        /// stored value changes, so a first notification of false, which matches the default,
        /// raises nothing.
        /// </summary>
        private void FdtLockUpdate(object objValue)
        {
            bool blnLock = Convert.ToBoolean(objValue, _objCurrentCulture);
            if (_blnFdtLock != blnLock)
            {
                _blnFdtLock = blnLock;
                if (_blnFdtLock == true)
                {
                    if (FdtLockStatus != null)
                        FdtLockStatus(this, new CustomEventArgs(1));
                }
                else
                {
                    if (FdtLockStatus != null)
                        FdtLockStatus(this, new CustomEventArgs(0));
                }
            }
        }

        /// <summary>
        /// Forwards a calibration read completion with the sequence name, when anyone is
        /// subscribed.
        /// </summary>
        private void CalibrationReadSequenceComplete(string seqName)
        {
            if (OnCalibrationReadSequenceComplete != null)
                OnCalibrationReadSequenceComplete(this, new CustomEventArgs(seqName));
        }

        /// <summary>
        /// Builds all item access for the view and must run before notifications are useful. The
        /// steps run in this order: item collection, managers, menus and private items, connection
        /// state, the lin classification item, identify and DTM items, the help file reader, the
        /// print file item, a first identify dataset read, the unit items, and then the record
        /// components. The returned result follows only the RegisterDtmSvdobjects outcome.
        /// </summary>
        ViewResult IView.SetAppletItemManagRef(int lViewHandle, IAppletItemManager clsAppletItemManager)
        {
            try
            {
                ObjAppletItemManager = clsAppletItemManager;
                // Every later step uses this collection. The menu, record and sequence managers
                // are all built on it.
                _dtgItems = new DTGSVItems(clsAppletItemManager, lViewHandle);

                objDlg = Dlg.GetInstance;
                if (_dtgItems == null)
                {
                    DebugTrace.LogError(ComponentName, "Failed to retrieve any items using DTGSVItems ");
                    DebugTrace.LogError("toma record start alwaysview", "!");
                    return ViewResult.VIEW_SUCCESS;
                }
                _objMenuManager = new DTGMenuManager(_dtgItems);
                _objRecordManager = new DTGRecordManager(_dtgItems);
                _objSequenceManager = new DTGSequenceManager(_dtgItems);


                // The bool from RegisterPRIV_AppletItem is overwritten below by
                // RegisterDtmSvdobjects, so only the later result decides the return value.
                MethodHelper.RegisterMenus(_objMenuManager, _dtgItems);
                bool bInvokemethod = MethodHelper.RegisterPRIV_AppletItem(_dtgItems);
                MethodHelper.SetConnectState(_dtgItems, ref _blnIsConnected, _objCurrentCulture);
                MethodHelper.SetConnectionStateMenus(_objMenuManager, _dtgItems, ref _blnIsConnected, _objCurrentCulture);

                DebugTrace.LogError("toma start RegisterIdentifySvdObjects alwaysview", "!");

                // Registers and hooks the lin classification item before the identify and DTM
                // objects. A null registration throws NullReferenceException here, which the catch
                // turns into VIEW_ERROR.
                RegisterDevTypeObjects();

                MethodHelper.RegisterIdentifySvdObjects(_dtgItems);
                bInvokemethod = MethodHelper.RegisterDtmSvdobjects(_dtgItems);
                DebugTrace.LogError("toma end RegisterDTMSvdobjects alwaysview", "!");

                ViewResult viewResult;
                viewResult = (bInvokemethod) ? ViewResult.VIEW_SUCCESS : ViewResult.VIEW_ERROR;

                // Publishes this view globally. The sequence handlers reach back through
                // Helper.AlwaysView, for example to clear CommunicationActive or to start a
                // follow-up upload.
                Helper.AlwaysView = this;
                // The path is the installation root followed by the help file name, joined without
                // a separator.
                string sHelpfilename = objDlg.GetInstallationRoot + _dtgItems.FetchHelpFileName();
                _objResCodeReader = new ResponseCodesReader(sHelpfilename, this);
                _dtgItems.Register(DataTypeId.dtAscii, "&&private&&PRINT_FILE", false, DTGSVItemType.NonEasySetup);

                // Reads the identify items once. Items not yet registered are registered just for
                // the read and then unregistered. The return value is discarded.
                func_FetchDatasetforDiagnosisComparison();
                // Registers the unit items so that their changes reach the unit handlers in
                // NotifyChanged.
                RegisterObjects();
                CreateComponents();

                DebugTrace.LogError("toma record END SETAPP alwaysview", "!");

                return viewResult;
            }
            catch (System.NullReferenceException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IView.SetAppletItemManagRef :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return ViewResult.VIEW_ERROR;
            }
        }

        /// <summary>
        /// Registers five enum items without shadow so their changes reach NotifyChanged. A failed
        /// registration is only logged, and the view continues without notifications for that item.
        /// </summary>
        private void RegisterObjects()
        {
            if (_dtgItems.Register(DataTypeId.dtEnum, "LVLMeasurement_Level_Obj_unit", false, DTGSVItemType.NonEasySetup) == null)
            {
                _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                    "Failed to Register LVLMeasurement_Level_Obj_unit");
            }

            if (_dtgItems.Register(DataTypeId.dtEnum, "LVLMeasurement_T_Obj_unit", false, DTGSVItemType.NonEasySetup) == null)
            {
                _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                    "Failed to Register LVLMeasurement_Level_Obj_unit");
            }

            if (_dtgItems.Register(DataTypeId.dtEnum, "Mapper_PV_Unit", false, DTGSVItemType.NonEasySetup) == null)
            {
                _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                    "Failed to Register Mapper_PV_Unit");
            }

            if (_dtgItems.Register(DataTypeId.dtEnum, "LVLMeasurement_LinLevel_VolumeObj_unit", false, DTGSVItemType.NonEasySetup) == null)
            {
                _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                    "Failed to Register LVLMeasurement_LinLevel_VolumeObj_unit");
            }

            if (_dtgItems.Register(DataTypeId.dtEnum, "DataSet_dummy_LinPoints", false, DTGSVItemType.NonEasySetup) == null)
            {
                _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                    "Failed to Register DataSet_dummy_LinPoints");
            }

        }

        /// <summary>
        /// Registers the lin classification with shadow and listens to its ValueChanged event. This
        /// is separate from the NotifyChanged case for the same name, which handles change
        /// detection and the classification event.
        /// </summary>
        private void RegisterDevTypeObjects()
        {
            _objLinClassification = _dtgItems.Register(DataTypeId.dtEnum,
                 "LVLMeasurement_Lin_Classification", true, DTGSVItemType.NonEasySetup);
            _objLinClassification.ValueChanged += ObjLinClassificationValueChanged;

        }

        /// <summary>
        /// Converts the new value with the current culture and forwards it as
        /// LinClassificationEventArgs. A value that cannot be converted throws out of this handler.
        /// </summary>
        private void ObjLinClassificationValueChanged(object sender, ValueChangedEventArgs e)
        {
            int linClass = Convert.ToInt32(e.Value, _objCurrentCulture);
            
            if (OnLinClassificationChanged != null)
                OnLinClassificationChanged(this, new LinClassificationEventArgs(linClass));
        }

        ViewResult IView.Show()
        {
            return ViewResult.VIEW_SUCCESS;
        }

        /// <summary>
        /// The RecordMgr is held only through its event subscriptions. Abort and self-test signals
        /// are passed on as OnAbortSequence and OnSelfTestSequenceComplete.
        /// </summary>
        private void CreateComponents()
        {
            RecordMgr recordMgr = new RecordMgr(_objRecordManager, _objSequenceManager);
            recordMgr.OnAbortSequence += recordMgr_OnAbortSequence;
            recordMgr.OnSelfTestCheckSequence += recordMgr_OnSelfTestCheckSequence;
            recordMgr.Register();
        }

        /// <summary>
        /// Reads the live connect item as a 16-bit integer, unlike IAlwaysView.StartSequence, which
        /// relies on the cached _blnIsConnected.
        /// </summary>
        ConnectState GetConnectState()
        {
            return (ConnectState)Convert.ToInt16(
                                 _dtgItems.GetItemCurrentValue("&&private&&Connect"), _objCurrentCulture);

        }

        /// <summary>
        /// Queues a sequence with the host rather than starting it directly. It needs a Connected
        /// state and the host callback from Initialize, and returns DTG_SUCCESS only when the host
        /// accepted the request.
        /// </summary>
        public GeneralCodes StartSequenceUsingQueue(string sequenceName)
        {
            GeneralCodes errorCode = GeneralCodes.DTG_ERROR;
            if (GetConnectState() != ConnectState.Connected)
            {
                DebugTrace.LogError(ComponentName,"Can't Start Sequence : Device State is not connected");
                return errorCode;
            }
            if (_objFdtManagerCallback == null)
                return errorCode;
            // Each request gets a fresh GUID string as its identifier, so two requests for the
            // same sequence stay distinct in the host queue.
            bool blnRetVal = _objFdtManagerCallback.NormalSequenceRequest(System.Guid.NewGuid().ToString(), sequenceName);
            if (!blnRetVal)
            {
                DebugTrace.LogError(ComponentName," Error in adding to the queue:" + sequenceName);
                return errorCode;
            }
            else
            {
                DebugTrace.LogError(ComponentName,"Sequence added to the queue Successfully");
                return GeneralCodes.DTG_SUCCESS;
            }

        }

        #region Unit
        private void CalculateValuesWhenUnitChange(string affectedParameterObject, int newUnit, int oldUnit)
        {
            Single value = this.GetFloatObjectValue(affectedParameterObject, false);
            double convertedValue = CalculateUnitConversion(value, newUnit, oldUnit);
            value = (float)convertedValue;
            UpdateFloatSVDObject(affectedParameterObject, value);
        }

        private void CalculateLengthValuesWhenUnitChange(string affectedParameterObject, int newUnit, int oldUnit)
        {
            Single value = this.GetFloatObjectValue(affectedParameterObject, false);
            double convertedValue;
            convertedValue = ChangeLengthUnitValue(value, oldUnit, newUnit);
            value = (float)convertedValue;
            UpdateFloatSVDObject(affectedParameterObject, value);
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Writes a float by looking up the item handle and then putting the value. Failures are
        /// logged, not returned, so callers cannot tell whether the write happened.
        /// </summary>
        private void UpdateFloatSVDObject(string objectName, Single value)
        {
            //Update the object
            try
            {
                int objectHandle;
                GeneralCodes errorCode = this.ObjAppletItemManager.GetItemHandle(objectName, out objectHandle);
                if (errorCode != GeneralCodes.DTG_SUCCESS)
                    _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                        "Failed to get the Item Handle for " + objectName);
                else
                {
                    errorCode = this.ObjAppletItemManager.fncPutFloatValue(objectHandle, value);
                    if (errorCode != GeneralCodes.DTG_SUCCESS)
                        _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                            "Failed to update the value for " + objectName);
                }
            }
            catch(System.NullReferenceException ex)
            {
                _objDebugger.DTGDebugMessage("FEX Helper",
                    Severity.SeverityError, ex.Message + "           " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Looks up the handle, then reads the unsigned value with the chosen shadow flag. A failed
        /// lookup, a failed read or a missing item manager leaves the result at -1.
        /// </summary>
        private int GetUIntObjectValue(string objectName, bool shadow)
        {
            // -1 is the failure value. The unit handlers compare codes, so a failed read looks
            // like a change to an unknown unit.
            int value = -1;
            try
            {
                int objectHandle;
                GeneralCodes errorCode = this.ObjAppletItemManager.GetItemHandle(objectName, out objectHandle);
                if (errorCode != GeneralCodes.DTG_SUCCESS)
                    _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                        "Failed to get the Item Handle for " + objectName);
                else
                {
                    errorCode = this.ObjAppletItemManager.GetUInt(objectHandle, ref value, shadow);
                    if (errorCode != GeneralCodes.DTG_SUCCESS)
                        _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                            "Failed to update the value for " + objectName);
                }
            }
            catch (System.NullReferenceException ex)
            {
                _objDebugger.DTGDebugMessage("FEX Helper",
                    Severity.SeverityError, ex.Message + "           " + ex.StackTrace);
            }
            return value;
        }

        /// <summary>
        /// Same pattern as GetUIntObjectValue, returning -1 on any failure. In the level unit
        /// handler, a failed reference point read therefore clamps both ranges to -1.
        /// </summary>
        private Single GetFloatObjectValue(string objectName, bool shadow)
        {
            Single value = -1;
            try
            {
                int objectHandle;
                GeneralCodes errorCode = this.ObjAppletItemManager.GetItemHandle(objectName, out objectHandle);
                if (errorCode != GeneralCodes.DTG_SUCCESS)
                    _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                        "Failed to get the Item Handle for " + objectName);
                else
                {
                    errorCode = this.ObjAppletItemManager.GetFloat(objectHandle, ref value,shadow);
                    if (errorCode != GeneralCodes.DTG_SUCCESS)
                        _objDebugger.DTGDebugMessage(ComponentName, Severity.SeverityError,
                            "Failed to update the value for " + objectName);
                }
            }
            catch (System.NullReferenceException ex)
            {
                _objDebugger.DTGDebugMessage("DTM Helper",
                    Severity.SeverityError, ex.Message + "           " + ex.StackTrace);
            }
            return value;
        }

        /// <summary>
        /// Turns each int into one UTF-16 char. For example, {65, 66} gives "AB". A value below 0
        /// or above 65535 throws OverflowException from Convert.ToChar, and a null array throws
        /// NullReferenceException; the dataset callbacks catch both.
        /// </summary>
        private static string ConvertToString(Int32[] value)
        {
            System.Text.StringBuilder strValue = new System.Text.StringBuilder();

            foreach (int i in value)
                strValue.Append(System.Convert.ToChar(i).ToString());

            return strValue.ToString();

        }

        /// <summary>
        /// Fills the next slot with one item for single data access. The item is registered, with
        /// the given group, when it is missing or registered with a different shadow flag, and it
        /// stays registered afterwards. A failed registration sets bStatus to false and leaves the
        /// slot unfilled, so later items move up by one.
        /// </summary>
        private void FetchDatasetforDiagnosisComparison(DataTypeId enmDataTypeId, string svdObject, ref bool bStatus, ref DatasetItem[] Dataset, ref int intCount, bool shadow, int groupName)
        {
            DTGSVItem objSVD;
            objSVD = _dtgItems.GetItemByName(svdObject);
            // A registered item whose shadow flag differs is registered again with the requested
            // flag, so the value below comes from the wanted copy.
            if (objSVD == null)
                objSVD = _dtgItems.Register(enmDataTypeId, svdObject, shadow, groupName, DTGSVItemType.NonEasySetup);
            else
                // if found do shadow check
                if (objSVD.Shadow != shadow)
                    objSVD = _dtgItems.Register(enmDataTypeId, svdObject, shadow, groupName, DTGSVItemType.NonEasySetup);

            if (objSVD != null)
            {
                string objSVDValue = string.Empty;
                // String items are read through fncGetAsString, and uint8 arrays through
                // ConvertToString; both always use the non-shadow value. Only other types honour
                // the shadow argument.
                if (enmDataTypeId == DataTypeId.dtString)
                {
                    ObjAppletItemManager.fncGetAsString(_dtgItems.GetItemByName(svdObject).ItemHandle, ref objSVDValue, false);
                }
                else if (enmDataTypeId == DataTypeId.dtUint8Array)
                {
                    Int32[] array = (Int32[])_dtgItems.GetItemCurrentValue(svdObject, false);
                    objSVDValue = ConvertToString(array);
                }
                else
                    objSVDValue = Convert.ToString(_dtgItems.GetItemCurrentValue(svdObject, shadow), _objCurrentCulture);
                // intCount advances only after a successful read, so it counts the filled slots.
                Dataset[intCount].Parameter = svdObject;
                Dataset[intCount].Value = objSVDValue;
                intCount++;
            }
            else
                bStatus = false;


        }

        /// <summary>
        /// Fills the next slot with one item for the diagnosis datasets. An item that was missing
        /// is registered just for this read and unregistered afterwards. bRegistered is a value
        /// parameter, so it only tracks whether this call did the registration.
        /// </summary>
        private void GetDatasetforDiagnosisComparison(DataTypeId enmDataTypeId, string svdObject, out bool bStatus, ref DatasetItem[] Dataset, ref int intCount, bool bRegistered)
        {
            // bStatus is an out parameter that resets to true on every call. A caller that passes
            // the same variable each time sees only the last item's status.
            bStatus = true;

            DebugTrace.LogError(ComponentName, " svdObject + +++++  bStatus" + svdObject + "   " + bStatus);

            string identifierValue = string.Empty;
            DTGSVItem objIdentify;
            Int32[] arrStockIndication;

            // Need to Register if handle is null
            objIdentify = _dtgItems.GetItemByName(svdObject);
            // Registration uses no shadow and no group. The read below uses the plain
            // GetItemCurrentValue overload for types other than string and array.
            if (objIdentify == null)
            {
                objIdentify = _dtgItems.Register(enmDataTypeId, svdObject, false, DTGSVItemType.NonEasySetup);
                bRegistered = true;
            }

            if (objIdentify == null)
            {
                bStatus = false;
            }
            else
            {
                if (enmDataTypeId == DataTypeId.dtString)
                {
                    ObjAppletItemManager.fncGetAsString(_dtgItems.GetItemByName(svdObject).ItemHandle, ref identifierValue, false);
                }

                else if (enmDataTypeId == DataTypeId.dtUint8Array)
                {
                    arrStockIndication = (Int32[])_dtgItems.GetItemCurrentValue(svdObject, false);
                    identifierValue = ConvertToString(arrStockIndication);
                }

                else
                    identifierValue = Convert.ToString(_dtgItems.GetItemCurrentValue(svdObject), _objCurrentCulture);

                Dataset[intCount].Parameter = svdObject;
                Dataset[intCount].Value = identifierValue;

                // UnRegister it if it was not registered earlier
                if (bRegistered)
                    _dtgItems.UnRegister(_dtgItems.GetItemByName(svdObject));

                // The counter advances only when the slot was filled. A failed registration leaves
                // the slot empty, and the next item takes it.
                intCount++;

                DebugTrace.LogError(ComponentName, " svdObject + +++++  bStatus" + svdObject + "   " + bStatus);
            }
        }

        #endregion

        #region Sequences

        /// <summary>
        /// Every sequence the view drives is registered and hooked here. Read and write sequences
        /// share the OnReadSequenceStateChanged and OnWriteSequenceStateChanged handlers, which
        /// tell them apart by identifier. It runs at the first activation of the Connect menu only,
        /// so the handlers are added once.
        /// </summary>
        private void RegisterSequences()
        {
            try
            {

                // Every registration repeats the same pattern: register by name and hook a
                // handler. The handler decides how state changes drive the sequence, restarting on
                // intermediate states and adjusting and completing on Inactive.
                DTGSequence tmpSeq = _objSequenceManager.RegisterSequence("Upload", 0);
                tmpSeq.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnReadSequenceStateChanged);

                DTGSequence objDownloadSeq = _objDownloadSeq = _objSequenceManager.RegisterSequence("Download", 0);
                objDownloadSeq.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqIdentifyUpload = _objSequenceManager.RegisterSequence("Identify_Upload", 0);
                seqIdentifyUpload.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnReadSequenceStateChanged);

                DTGSequence seqIdentifyDownload = _objSequenceManager.RegisterSequence("Identify_Download", 0);
                seqIdentifyDownload.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqEasySetupUpload = _objSequenceManager.RegisterSequence("EasySetup_Upload", 0);
                seqEasySetupUpload.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(OnReadSequenceStateChanged);
                
                DTGSequence seqEasySetupDownload = _objSequenceManager.RegisterSequence("EasySetup_Download", 0);
                seqEasySetupDownload.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(OnWriteSequenceStateChanged);

                DTGSequence seqSIMUpload1 = _objSequenceManager.RegisterSequence("SIM_UPLOAD_1", 0);
                seqSIMUpload1.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(OnReadSequenceStateChanged);
                // The simulation completion is routed back into this view, so SIM_UPLOAD_1
                // finishing also raises OnSimulationReadSequenceComplete.
                OnSimulation1ReadComplete += new System.EventHandler<CustomEventArgs>(seqMgr_OnSimulationReadComplete);
                DebugTrace.LogError("seqMainUpload alwaysview", seqSIMUpload1.Identifier);

                DTGSequence seqSIMWrite1 = _objSequenceManager.RegisterSequence("SIM_WRITE_1", 0);
                seqSIMWrite1.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqUploadUserCurve = _objSequenceManager.RegisterSequence("UploadUserCurve", 0);
                seqUploadUserCurve.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(OnReadSequenceStateChanged);

                DTGSequence seqDownloadUserCurve = _objSequenceManager.RegisterSequence("DownloadUserCurve", 0);
                seqDownloadUserCurve.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(OnReadSequenceStateChanged);

                DTGSequence seqSLUpload = _objSequenceManager.RegisterSequence("Service_Lvl_Upload", 0);
                seqSLUpload.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(OnReadSequenceStateChanged);
                OnServiceLevelUploadReadComplete += new System.EventHandler<CustomEventArgs>(seqMgr_OnServiceLevelReadComplete);

                DTGSequence seqReadAccessLvlUpload = _objSequenceManager.RegisterSequence("Seq_Read_Access_Lvl", 0);
                seqReadAccessLvlUpload.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(OnReadSequenceStateChanged);
                // The access level read reuses the service level handler, so both completions
                // surface as OnServiceLevelUploadReadSequenceComplete with their own sequence
                // names.
                OnReadAccessLevelUploadReadComplete += new System.EventHandler<CustomEventArgs>(seqMgr_OnServiceLevelReadComplete);

                DTGSequence seqSLWrite = _objSequenceManager.RegisterSequence("Seq_Write_Service_Lvl", 0);
                seqSLWrite.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqLockUnlockDevice = _objSequenceManager.RegisterSequence("Seq_Wr_lockUnlockDev", 0);
                seqLockUnlockDevice.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqLogOutWriteSLWIth0 = _objSequenceManager.RegisterSequence("Seq_Log_In_Access_Lvl", 0);
                seqLogOutWriteSLWIth0.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqReadDiagnosis = _objSequenceManager.RegisterSequence("Seq_Read_Diagnosis", 0);
                seqReadDiagnosis.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnReadSequenceStateChanged);

                // Kept in a field as well as hooked to the shared write handler.
                _objSelfTestDownload = _objSequenceManager.RegisterSequence("Seq_Self_Test", 0);
                _objSelfTestDownload.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqLINClass = _objSequenceManager.RegisterSequence("Seq_Write_Lin_Classification", 0);
                seqLINClass.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqLINState = _objSequenceManager.RegisterSequence("Seq_Write_Lin_State", 0);
                seqLINState.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnWriteSequenceStateChanged);

                DTGSequence seqReadPV = _objSequenceManager.RegisterSequence("SeqReadPVParameters", 0);
                seqReadPV.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnReadSequenceStateChanged);

                DTGSequence seqReadPVandLin = _objSequenceManager.RegisterSequence("SeqReadPVandLinParameters", 0);
                seqReadPVandLin.SequenceStateChanged += new System.EventHandler<SequenceStateEventArgs>(this.OnReadSequenceStateChanged);

                // Seq_Set_Range uses its own handler instead of the shared write handler, so it
                // gets no adjust step and no read-back.
                _seqSetRange = _objSequenceManager.RegisterSequence("Seq_Set_Range", 0);
                _seqSetRange.SequenceStateChanged += seqCalibrationDownload_SequenceStateChanged;

                // This assignment is the marker NotifyChanged tests before registering again. Any
                // NullReferenceException before this point leaves it null.
                _objParameterizeDownload = _objSequenceManager.RegisterSequence("Parameterize_Download", 0);
                _objParameterizeDownload.SequenceStateChanged += this.OnWriteSequenceStateChanged;

                _seqProAlarmUpload = _objSequenceManager.RegisterSequence("Pro_Alarm_Upload", 0);
                _seqProAlarmUpload.SequenceStateChanged += OnReadSequenceStateChanged;

                DTGSequence seqMainUpload = _objSequenceManager.RegisterSequence("Parameterize_Upload", 0);
                seqMainUpload.SequenceStateChanged += OnReadSequenceStateChanged;

                DTGSequence seqProAlarmDownload = _objSequenceManager.RegisterSequence("Pro_Alarm_Download", 0);
                seqProAlarmDownload.SequenceStateChanged += this.OnWriteSequenceStateChanged;

                // OnCalibrationReadComplete is subscribed here so a calibration completion is
                // forwarded as OnCalibrationReadSequenceComplete.
                _seqCalibrationUpload = _objSequenceManager.RegisterSequence("Calibration_RD", 0);
                _seqCalibrationUpload.SequenceStateChanged += this.OnReadSequenceStateChanged;
                OnCalibrationReadComplete += new EventHandler<CustomEventArgs>(seqMgr_OnCalibrationReadComplete);

                #region SET UPPER\LOWER
                DTGSequence seqCAPUp = _objSequenceManager.RegisterSequence("Seq_Wet_CalibrationPoint_Upper", 0);
                seqCAPUp.SequenceStateChanged += this.OnWriteSequenceStateChanged;

                DTGSequence seqCAPDown =
                    _objSequenceManager.RegisterSequence("Seq_Wet_CalibrationPoint_Lower", 0);
                seqCAPDown.SequenceStateChanged += this.OnWriteSequenceStateChanged;
                #endregion
                // The fixed output write, the user curve download and the table action each get a
                // dedicated handler that keeps the sequence running until Inactive.
                _calibFixedDownload = _objSequenceManager.RegisterSequence("fixed_Output_value_Write", 0);
                _calibFixedDownload.SequenceStateChanged += this.CalibFixedDownload_SequenceStateChanged;

                _seqUserCurveDownload = _objSequenceManager.RegisterSequence("DownloadUserCurve", 0);
                _seqUserCurveDownload.SequenceStateChanged += this.seqUserCurveDownload_SequenceStateChanged;

                // The table action handler is seqUserCurveTableAction_SequenceStateChanged, which
                // releases the frame callback on Inactive.
                _seqUserCurveTableAction = _objSequenceManager.RegisterSequence("Seq_LinearizationTable_Action", 0);
                _seqUserCurveTableAction.SequenceStateChanged += this.seqUserCurveTableAction_SequenceStateChanged;

                DTGSequence objFixTo0mA = _objSequenceManager.RegisterSequence("fixed_Output_value_Write_Zero", 0);
                objFixTo0mA.SequenceStateChanged += this.OnWriteSequenceStateChanged;

                DTGSequence objSeqWritePVUnits = _objSequenceManager.RegisterSequence("WritePVUnits", 0);
                objSeqWritePVUnits.SequenceStateChanged += this.OnWriteSequenceStateChanged;

                DTGSequence objSeqWriteInpUnits = _objSequenceManager.RegisterSequence("WriteInputUnits", 0);
                objSeqWriteInpUnits.SequenceStateChanged += this.OnWriteSequenceStateChanged;

                DTGSequence objSeqWriteOutUnits = _objSequenceManager.RegisterSequence("WriteOutputUnits", 0);
                objSeqWriteOutUnits.SequenceStateChanged += this.OnWriteSequenceStateChanged;

                DTGSequence objSeqWriteLvlUnits = _objSequenceManager.RegisterSequence("WriteLvlUnits", 0);
                objSeqWriteLvlUnits.SequenceStateChanged += this.OnWriteSequenceStateChanged;
            }
            catch (NullReferenceException ex)
            {
                _objDebugger.DTGTraceMessage(ComponentName,
                    Severity.SeverityError, "Exception:" + ex.Message);
                _objDebugger.DTGTraceMessage(ComponentName, Severity.SeverityError,
                    "Stack Trace :" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Keeps the fixed output write running: NoMessage and every other non-Inactive state call
        /// DOAction(Start). The Inactive that follows a NoMessage clears the shared flag. The
        /// follow-up upload starts only when the sequence identifier matches the name tested below.
        /// </summary>
        private void CalibFixedDownload_SequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            // NoMessage arms the shared flag, so the Inactive that follows can tell that a write
            // was under way.
            if (e.SeqState == Sequence.NoMessage)
            {
                _blnWriteEasySetup = true;
                _calibFixedDownload.DOAction(Sequence.Start);
            }
            else if (e.SeqState != Sequence.Inactive)
                _calibFixedDownload.DOAction(Sequence.Start);
            else if (e.SeqState == Sequence.Inactive)
            {
                // An Inactive without a preceding NoMessage does nothing here.
                if (_blnWriteEasySetup)
                {
                    _blnWriteEasySetup = false;
                    if (_calibFixedDownload.Identifier == "Calib_RangeValue_DownLoad")
                    {
                        DebugTrace.LogError("toma CalibRange value SeqName::", _calibFixedDownload.Identifier);
                        Helper.AlwaysView.StartSequence("Calib_RangeValue_Upload", true);
                    }
                }
            }

        }
        /// <summary>
        /// Drives Seq_Set_Range. NoMessage arms the shared flag, and the next Inactive clears it.
        /// Every state other than Inactive calls DOAction(Start) on the sequence, so it keeps
        /// advancing until it ends.
        /// </summary>
        private void seqCalibrationDownload_SequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            // The log lines read _objDownloadSeq, which RegisterSequences sets in the same pass
            // that hooks this handler.
            if (e.SeqState == Sequence.Start)
            {
                _seqSetRange.DOAction(Sequence.Start);
                DebugTrace.LogError("toma objDownloadSeq_SequenceStateChanged alwaysview", _objDownloadSeq.Identifier);
            }
            else if (e.SeqState == Sequence.NoMessage)
            {
                _blnWriteEasySetup = true;
            }
            else if (e.SeqState == Sequence.Inactive)
            {
                if (_blnWriteEasySetup)
                {
                    _blnWriteEasySetup = false;
                    DebugTrace.LogError("toma objDownloadSeq_SequenceStateChanged alwaysview", _objDownloadSeq.Identifier);
                }
            }
            if (e.SeqState != Sequence.Inactive)
                _seqSetRange.DOAction(Sequence.Start);

        }
        /// <summary>
        /// Shared state machine for read sequences. Active marks that a read is running. The first
        /// Inactive after that runs Adjust. The next Inactive completes the sequence, raises the
        /// events for its identifier and ends the host callback. Any other state restarts the
        /// current sequence. The first Inactive takes _currReadSequence from the sequence that
        /// reports it.
        /// </summary>
        public void OnReadSequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            try
            {
                switch (e.SeqState)
                {
                    // Active only arms the adjust step. Nothing is started here.
                    case Sequence.Active:
                        _blnReadActive = true;
                        break;
                    case Sequence.Inactive:
                        if (_blnReadActive && !_blnAdjustActive)
                        {
                            _blnReadActive = false;
                            _blnAdjustComplete = true;
                            _blnAdjustActive = true;
                            // Reuses the cached sequence while its identifier matches the current
                            // name, and otherwise looks it up again. A name that no longer
                            // resolves leaves it null, and no Adjust runs.
                            if (_currReadSequence == null || _currReadSequence.Identifier != Helper.CurrentSequenceName)
                                _currReadSequence = _objSequenceManager.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                            if (_currReadSequence != null)
                                _currReadSequence.Adjust();

                            // Clearing the name means the completion branch relies on the cached
                            // _currReadSequence. If that is null, the lookup by the now empty name
                            // fails and the method returns without raising events or releasing the
                            // callback.
                            Helper.CurrentSequenceName = string.Empty;
                            _blnAdjustActive = false;
                        }
                        else if (_blnAdjustComplete)
                        {
                            _blnAdjustComplete = false;

                            if (_currReadSequence == null)
                                _currReadSequence = _objSequenceManager.GetSequenceByIdentifier(Helper.CurrentSequenceName);

                            if (_currReadSequence == null)
                                return;

                            // Parameterize_Upload also rebuilds the records of
                            // Parameterize_Download, so a later download carries the same slot set
                            // as the classification allows. The event fires whether or not another
                            // identifier branch below matches.
                            if (_currReadSequence.Identifier == "Parameterize_Upload")
                            {
                                UpdateReadPVParameters("Parameterize_Download");
                                if (OnParameterizeUploadCompleted != null)
                                    OnParameterizeUploadCompleted(this, new System.EventArgs());
                            }

                            if (_currReadSequence.Identifier == "SIM_UPLOAD_1")
                            {
                                if (OnSimulation1ReadComplete != null)
                                    OnSimulation1ReadComplete(this, new CustomEventArgs("SIM_UPLOAD_1"));
                            }
                            else if (_currReadSequence.Identifier == "Service_Lvl_Upload")
                            {
                                if (OnServiceLevelUploadReadComplete != null)
                                    OnServiceLevelUploadReadComplete(this, new CustomEventArgs("Service_Lvl_Upload"));
                            }
                            else if (_currReadSequence.Identifier == "Seq_Read_Access_Lvl")
                            {
                                if (OnReadAccessLevelUploadReadComplete != null)
                                    OnReadAccessLevelUploadReadComplete(this, new CustomEventArgs("Seq_Read_Access_Lvl"));
                            }
                            else if (_currReadSequence.Identifier == "SeqReadPVandLinParameters" || _currReadSequence.Identifier == "SeqReadPVParameters")
                            {
                                // Either PV read raises both the linearization points request and
                                // DeviceSetupCommit, in that order.
                                if (OnReadLinPoints != null) OnReadLinPoints(this, new System.EventArgs());
                                if (DeviceSetupCommit != null) DeviceSetupCommit(this, new System.EventArgs());
                            }
                            if (_currReadSequence.Identifier.Equals("Seq_Read_Diagnosis"))
                            {
                                // Listeners receive null event arguments here, not an empty
                                // CustomEventArgs.
                                if (OnDiagnosisReadSequenceComplete != null) OnDiagnosisReadSequenceComplete(this, null);
                            }

                            // Only the second Inactive releases the frame callback. The first
                            // Inactive, which runs Adjust, leaves it pending.
                            SendCallBack();
                        }
                        break;
                    default:
                        #region MyRegion
                        if (e.SeqState != Sequence.Inactive)
                        {
                            // Intermediate states look the sequence up again and restart it, so
                            // each step of the sequence is pushed on from here.
                            _currReadSequence = _objSequenceManager.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                            if (_currReadSequence != null)
                                _currReadSequence.DOAction(Sequence.Start);
                        }
                        break;
                        #endregion
                }
            }
            catch (Exception exp)
            {
                _objDebugger.DTGTraceMessage(ComponentName,
                                Severity.SeverityError, "Exception:" + exp.Message);
                _objDebugger.DTGTraceMessage(ComponentName, Severity.SeverityError,
                    "Stack Trace :" + exp.StackTrace);
                // The catch restarts _currentSequence, which NotifyChanged set, not
                // _currReadSequence. On Inactive nothing restarts.
                if (e.SeqState != Sequence.Inactive && _currentSequence != null)
                    _currentSequence.DOAction(Sequence.Start);
            }
        }

        /// <summary>
        /// Shared state machine for write sequences. NoMessage or Active arms it. The first
        /// Inactive runs Adjust and, for parameterize, classification and unit writes, starts a
        /// forced PV read-back. The second Inactive starts the read-back again, handles lock
        /// changes and clears CommunicationActive. Every Inactive releases the frame callback, and
        /// other states restart the sequence.
        /// </summary>
        private void OnWriteSequenceStateChanged(object sender, SequenceStateEventArgs e)
        {

            try
            {

                switch (e.SeqState)
                {
                    // NoMessage counts as activity here, while the read handler treats NoMessage
                    // as an intermediate state that restarts the sequence.
                    case Sequence.NoMessage:
                    case Sequence.Active:
                        blnWriteActive = true;
                        break;
                    case Sequence.Inactive:
                        // Mirrors the read handler: the cached sequence is reused while its
                        // identifier matches, and the current name is cleared after Adjust.
                        if (blnWriteActive == true && !_blnAdjustActive)
                        {
                            blnWriteActive = false;
                            _blnAdjustComplete = true;
                            _blnAdjustActive = true;
                            if (_currWriteSequence == null || _currWriteSequence.Identifier != Helper.CurrentSequenceName)
                                _currWriteSequence = _objSequenceManager.GetSequenceByIdentifier(Helper.CurrentSequenceName);

                            if (_currWriteSequence != null)
                                _currWriteSequence.Adjust(); ;
                            Helper.CurrentSequenceName = string.Empty;

                            _blnAdjustActive = false;

                            string seqName;
                            // If no sequence was found, reading Identifier throws
                            // NullReferenceException. The catch logs a warning, and because the
                            // state is Inactive it restarts nothing and SendCallBack is not
                            // reached.
                            switch (_currWriteSequence.Identifier)
                            {
                                case "Parameterize_Download":
                                case "Seq_Write_Lin_Classification":
                                    seqName = UpdateReadPVParameters(LinearizationState ? "SeqReadPVandLinParameters" : "SeqReadPVParameters");
                                    StartSequence(seqName, true);
                                    break;

                                case "WriteLvlUnits":
                                case "WritePVUnits":
                                case "WriteOutputUnits":
                                case "WriteInputUnits":
                                    seqName = UpdateReadPVParameters(LinearizationState ? "SeqReadPVandLinParameters" : "SeqReadPVParameters");
                                    StartSequence(seqName, true);
                                    if (DeviceSetupCommit != null) DeviceSetupCommit(this, new System.EventArgs());
                                    break;
                            }
                        }
                        else if (_blnAdjustComplete)
                        {
                            // The second Inactive repeats the read-back for the same identifiers.
                            // For unit writes it raises DeviceSetupCommit before starting the
                            // read-back, where the first Inactive raised it after.
                            _blnAdjustComplete = false;

                            switch (_currWriteSequence.Identifier)
                            {
                                case "Parameterize_Download":
                                case "Seq_Write_Lin_Classification":
                                    StartSequence(UpdateReadPVParameters(LinearizationState ? "SeqReadPVandLinParameters" : "SeqReadPVParameters"), true);
                                    break;

                                case "WriteLvlUnits":
                                case "WritePVUnits":
                                case "WriteOutputUnits":
                                case "WriteInputUnits":
                                    if (DeviceSetupCommit != null) DeviceSetupCommit(this, new System.EventArgs());
                                    StartSequence(UpdateReadPVParameters(LinearizationState ? "SeqReadPVandLinParameters" : "SeqReadPVParameters"), true);
                                    break;
                            }

                            // After a lock or unlock write, the service level is read back, so the
                            // user level the view shows follows the device.
                            if (_currWriteSequence.Identifier == "Seq_Wr_lockUnlockDev")
                            {
                                StartSequence("Service_Lvl_Upload", true);
                            }

                            // Helper.AlwaysView is this view, set in SetAppletItemManagRef, so
                            // this clears _blnCommunicationActive.
                            if (Helper.AlwaysView.CommunicationActive) Helper.AlwaysView.CommunicationActive = false;
                        }
                        // Runs on both Inactive branches, and also on an Inactive that matches
                        // neither, so a pending frame callback is released at the first Inactive
                        // of a write.
                        SendCallBack();

                        break;
                    default:
                        if (e.SeqState != Sequence.Inactive)
                        {
                            _currWriteSequence = _objSequenceManager.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                            if (_currWriteSequence != null)
                                _currWriteSequence.DOAction(Sequence.Start);
                        }
                        break;

                }
            }
            catch (System.Exception ex)
            {
                // Only states other than Inactive restart the sequence after an exception. An
                // Inactive that throws leaves the state flags as far as they had been set.
                DTGDebuggerHelper.GetInstance.DTGDebugMessage("SequenceManager:OnWriteSequenceStateChanged:", Severity.SeverityWarning, ex.Message);
                //even if there is an exception inside the Adjust loop, the current sequence should be started again
                if (e.SeqState != Sequence.Inactive)
                {
                    _currWriteSequence = _objSequenceManager.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                    if (_currWriteSequence != null)
                        _currWriteSequence.DOAction(Sequence.Start);
                }

            }


        }

        /// <summary>
        /// Reshapes the records of the named sequence for the PV read. It removes slots 0, 2 and 4,
        /// adds them back as read-only, and drops slot 4 again when the cached classification is
        /// Level. It returns the name unchanged, so callers can pass the result straight to
        /// StartSequence.
        /// </summary>
        private string UpdateReadPVParameters(string sequenceName)
        {
            int linClassification = _intClassificationType;
            ISequence sequenceInstance = ObjAppletItemManager.GetISequenceInstance;

            #region PV_Upver_Parameters

            System.Collections.Generic.List<string> listFromHartSpec = new System.Collections.Generic.List<string>();

            // Removing the three slot records before adding them resets those three records,
            // whatever the sequence held before.
            listFromHartSpec.Add("181_R_SLOT0");
            listFromHartSpec.Add("181_R_SLOT2");
            listFromHartSpec.Add("181_R_SLOT4");

            if (sequenceInstance != null)
                sequenceInstance.RemoveRecordsOfSequence(sequenceName, listFromHartSpec);

            listFromHartSpec = new System.Collections.Generic.List<string>();

            listFromHartSpec.Add("181_R_SLOT0");
            listFromHartSpec.Add("181_R_SLOT2");
            listFromHartSpec.Add("181_R_SLOT4");



            // Without a sequence instance all three steps are skipped, and the name is returned
            // with the sequence untouched.
            if (sequenceInstance != null)
                sequenceInstance.AddRecordsToSequence(sequenceName, listFromHartSpec, SequenceType.READ_ONLY);

            if (sequenceInstance != null)
                sequenceInstance.GetAllRecordsOfSequence(sequenceName, out listFromHartSpec);
            #endregion

            // Uses _intClassificationType, the last value seen in NotifyChanged. For Level the
            // sequence keeps slots 0 and 2; for other classifications it keeps 0, 2 and 4.
            if (linClassification == (int)LinClassification.Level)
            {
                listFromHartSpec = new System.Collections.Generic.List<string>();
                listFromHartSpec.Add("181_R_SLOT4");
                if (sequenceInstance != null)
                    sequenceInstance.RemoveRecordsOfSequence(sequenceName, listFromHartSpec);
            }
            return sequenceName;
        }

        #endregion
        #region IDTMStartAlwaysCallback Members

        /// <summary>
        /// Compares 11 identify items through MethodHelper. Each call fills the next status entry
        /// when it needs to and clears blnSuccess on a mismatch. The method returns true whenever
        /// the comparison ran; status alone says whether the data matched.
        /// </summary>
        bool IDTMStartAlwaysCallback.CompareOnlineDiagnosisDataset(ref DatasetComparisonStatusFlag status, ref StatusInformation[] statusInfo)
        {
            bool blnSuccess = true;

            try
            {
                // Twelve entries for eleven comparisons. The index is passed by ref, so entries
                // are filled in order.
                statusInfo = new StatusInformation[12];
                int iArrayIndextoStatusInfo = 0;

                // Without items there is nothing to compare, so the dataset is reported as
                // identical and the call as successful.
                if (_dtgItems == null)
                {
                    status = DatasetComparisonStatusFlag.DatasetIdentical;
                    DebugTrace.LogError(ComponentName, "dtgItems is null in IDTMStartAlwaysCallback.CompareOnlineDiagnosisDataset");
                    return true;
                }


                #region Comparison of Identify parameters
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtEnum, "DEVICE_ID", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtEnum, "Hart_univCmdRev", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtEnum, "Hart_transSpecRev", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);

                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtEnum, "ElettronicServices_swWriteProtection", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtTime, "Hart_deviceInstallDate", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtString, "TAG", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtAscii, "longTag", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtEnum, "Hart_finalAssyNumber", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtString, "Hart_descriptor", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtString, "Hart_deviceMessage", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                MethodHelper.GetOnlineDiagnosis(ObjAppletItemManager, _dtgItems, _objCurrentCulture, DataTypeId.dtEnum, "Hart_transducerSerialNumber", ref blnSuccess, ref statusInfo, ref iArrayIndextoStatusInfo, true, false);
                #endregion

                // A single mismatch among the eleven items is enough to report the whole dataset
                // as different.
                if (blnSuccess)
                    status = DatasetComparisonStatusFlag.DatasetIdentical;
                else
                    status = DatasetComparisonStatusFlag.DatasetDifferent;


                // Exceptions other than NullReferenceException and OverflowException are not
                // caught here and propagate to the caller.
                return true;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.CompareOnlineDiagnosisDataset :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.OverflowException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.CompareOnlineDiagnosisDataset :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Builds the dataset from 11 identify items, 8 parameter items and 4 unit items, 23 in
        /// total. That count matches the array size. Adding an item without enlarging the array
        /// throws IndexOutOfRangeException, which is not caught here. An item that could not be
        /// read leaves its slot empty and makes the result false.
        /// </summary>
        bool IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison(ref DatasetItem[] Dataset)
        {
            try
            {
                if (_dtgItems == null)
                {
                    DebugTrace.LogError(ComponentName, "dtgItems is null in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");
                    return true;
                }


                Dataset = new DatasetItem[23];
                int intCount = 0;
                bool bSuccess = true;
                DebugTrace.LogError("Rilo Fetch Data set Identify start", "IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");
                #region Identifard data set
                // Each call resets bSuccess through its out parameter, so after the last call it
                // reflects only the last item. The intCount test in the return catches failures
                // among the earlier ones.
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "DEVICE_ID", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_univCmdRev", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_transSpecRev", out bSuccess, ref Dataset, ref intCount, false);

                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "ElettronicServices_swWriteProtection", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtTime, "Hart_deviceInstallDate", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtString, "TAG", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtAscii, "longTag", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_finalAssyNumber", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtString, "Hart_descriptor", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtString, "Hart_deviceMessage", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_transducerSerialNumber", out bSuccess, ref Dataset, ref intCount, false);
                #endregion
                DebugTrace.LogError("Rilo Fetch Data set Identify End", " IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");


                DebugTrace.LogError("Rilo Fetch Data set Parameter start", "IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");
                #region Parameter Dataset
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "sensorUnits", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtFloat, "sensorLimit_loLim", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtFloat, "sensorLimit_hiLim", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtFloat, "Mapper_PV_LowerRange", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtFloat, "Mapper_PV_UpperRange", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtFloat, "minSpan", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtFloat, "damping", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "alarmSelection", out bSuccess, ref Dataset, ref intCount, false);
                #endregion
                DebugTrace.LogError("Rilo Fetch Data set Parameter End", "IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");

                DebugTrace.LogError("Rilo Fetch Data set Easy start", "dtgItems is null in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");
                #region EasySetup data set
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "primaryValueUnit", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "svUnit", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "tvUnit", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "qvUnit", out bSuccess, ref Dataset, ref intCount, false);
                #endregion
                DebugTrace.LogError("Rilo Fetch Data set Easy End", "dtgItems is null in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");

                DebugTrace.LogError("Rilo Fetch Data set Easy End :blnSuccess->:", bSuccess.ToString());
                // The count check is what turns an earlier failed item into false. Each failure
                // leaves one slot unfilled, so intCount ends short of 23.
                return bSuccess && intCount == Dataset.Length;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.OverflowException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Reads the eleven identify items into a local array that is discarded. Its effect is the
        /// temporary registration and read of each item. It returns only the status of the last
        /// item, and SetAppletItemManagRef ignores even that.
        /// </summary>
        private bool func_FetchDatasetforDiagnosisComparison()
        {
            try
            {
                if (_dtgItems == null)
                {
                    DebugTrace.LogError(ComponentName, "dtgItems is null in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");
                    return true;
                }


                // Eleven slots for eleven calls. A failed item leaves the last slot empty instead
                // of overflowing.
                DatasetItem[] Dataset = new DatasetItem[11];
                int intCount = 0;
             bool bSuccess = true;

                DebugTrace.LogError("Rilo Fetch Data set Identify start", "IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");
                #region Identifard data set
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "DEVICE_ID", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_univCmdRev", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_transSpecRev", out bSuccess, ref Dataset, ref intCount, false);

                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "ElettronicServices_swWriteProtection", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtTime, "Hart_deviceInstallDate", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtString, "TAG", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtAscii, "longTag", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_finalAssyNumber", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtString, "Hart_descriptor", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtString, "Hart_deviceMessage", out bSuccess, ref Dataset, ref intCount, false);
                GetDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_transducerSerialNumber", out bSuccess, ref Dataset, ref intCount, false);
                #endregion
                DebugTrace.LogError("Rilo Fetch Data set Identify End", " IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison");
                // Unlike the interface version, there is no count check, so only the last item's
                // status decides the result.
                return bSuccess;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.OverflowException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.FetchDatasetforDiagnosisComparison :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Builds the 21-item single data access dataset: 11 identify items, 8 parameter items, the
        /// primary value unit and the actual output value. The request type chooses the item list
        /// type and whether values are read from shadow. Items stay registered in the single data
        /// access group.
        /// </summary>
        bool IDTMStartAlwaysCallback.FetchDatasetforSingleDataAccess(ref DatasetItem[] Dataset, SingleDataAccessType Type)
        {
            try
            {
                if (_dtgItems == null)
                {
                    DebugTrace.LogError(ComponentName, "dtgItems is null in IDTMStartAlwaysCallback.FetchDatasetforSingleDataAccess");
                    return true;
                }


                bool bRegistered = false;

                // Separator requests read shadow values and switch the item list to OtherSequence.
                // UAL_LDL requests read non-shadow values and switch it to NormalSequence. Any
                // other type reads non-shadow and keeps the previous list type.
                if (Type == SingleDataAccessType.ReadSeparatorParameters || Type == SingleDataAccessType.WriteSeparatorParameters)
                {
                    _enmItemListType = ItemListtype.OtherSequence;
                    bRegistered = true;
                }
                else if (Type == SingleDataAccessType.ReadUAL_LDLParameters || Type == SingleDataAccessType.WriteUAL_LDLParameters)
                {
                    _enmItemListType = ItemListtype.NormalSequence;
                    bRegistered = false;
                }
                // The array size matches the 21 calls below. A failed item sets bSuccess and
                // leaves the final slot empty.
                Dataset = new DatasetItem[21];
                int intCount = 0;
                bool bSuccess = true;

                #region Identifard data set
                // The flag named bRegistered is passed as the shadow argument, so it decides which
                // copy of each item is read and compared.
                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "DEVICE_ID", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_univCmdRev", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_transSpecRev", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);

                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "ElettronicServices_swWriteProtection", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtTime, "Hart_deviceInstallDate", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtString, "TAG", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtAscii, "longTag", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_finalAssyNumber", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtString, "Hart_descriptor", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtString, "Hart_deviceMessage", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "Hart_transducerSerialNumber", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                #endregion

                #region Parameter Dataset
                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "sensorUnits", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtFloat, "sensorLimit_loLim", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtFloat, "sensorLimit_hiLim", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtFloat, "Mapper_PV_LowerRange", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtFloat, "Mapper_PV_UpperRange", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtFloat, "minSpan", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtFloat, "damping", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "alarmSelection", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);
                #endregion

                FetchDatasetforDiagnosisComparison(DataTypeId.dtEnum, "primaryValueUnit", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);

                FetchDatasetforDiagnosisComparison(DataTypeId.dtFloat, "Current_Out_actualOutputValue", ref bSuccess, ref Dataset, ref intCount, bRegistered, Constants.SvdgroupSingledataaccess);

                // bSuccess is passed by ref, so one failed item anywhere keeps the result false.
                return bSuccess;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.FetchDatasetforSingleDataAccess :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.OverflowException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.FetchDatasetforSingleDataAccess :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Checks connection and then diagnosis status for the frame. The return value says whether
        /// the check ran; Status says how the device fared. A missing _dtgItems returns false
        /// without setting Status.
        /// </summary>
        bool IDTMStartAlwaysCallback.GetOnlineDeviceStatus(ref DeviceStatusFlag Status, ref StatusInformation[] StatusInfo)
        {
            if (_dtgItems == null)
            {
                DebugTrace.LogError(ComponentName, "dtgItems is null in IDTMStartAlwaysCallback.GetOnlineDeviceStatus");
                return false;
            }


            DebugTrace.LogError(ComponentName, "Inside GetOnlineDeviceStatus");
            bool blnSuccess;
            try
            {
                // Seven entries for MethodHelper to fill. Only IndexOutOfRangeException from
                // overfilling them is caught below.
                StatusInfo = new StatusInformation[7];
                int arrayIndex = 0;

                _blnStartConnectSeq = false;

                #region Connect Sequence
                ConnectState connect_flag;
                connect_flag = (ConnectState)Convert.ToInt16(_dtgItems.GetItemCurrentValue("&&private&&Connect"), _objCurrentCulture.NumberFormat);
                // When the device is not yet connected, the calling thread is blocked for 20
                // seconds once before the state is read again.
                if (connect_flag != ConnectState.Connected)
                {
                    DebugTrace.LogError(ComponentName, "Connection not yet complete,waiting for 20 sec");
                    System.Threading.Thread.Sleep(20000);
                }
                connect_flag = (ConnectState)Convert.ToInt16(_dtgItems.GetItemCurrentValue("&&private&&Connect"), _objCurrentCulture.NumberFormat);
                // A second failure records one "Connection" entry at index 0 and reports
                // DeviceError. It still returns true, because the check itself completed.
                if (connect_flag != ConnectState.Connected)
                {
                    StatusInfo[arrayIndex].description = "Error in Establishing Connection";
                    StatusInfo[arrayIndex].name = "Connection";
                    StatusInfo[arrayIndex].index = arrayIndex;

                    Status = DeviceStatusFlag.DeviceError;
                    DebugTrace.LogError(ComponentName, "Connection fail !");
                    return true;
                }
                #endregion
                // The helper fills StatusInfo from the diagnosis parameters. A false result maps
                // to DeviceError.
                blnSuccess = MethodHelper.DiagnosisParamsOnlineDeviceStatus(StatusInfo, _dtgItems, _objCurrentCulture);
              
                if (blnSuccess)
                    Status = DeviceStatusFlag.OnlineDeviceIdentical;
                else
                {
                    Status = DeviceStatusFlag.DeviceError;
                }
                DebugTrace.LogError(ComponentName, "Finished GetOnlineDeviceStatusResult--" + blnSuccess);
                _blnStartConnectSeq = true;
                return true;
            }
            catch (System.IndexOutOfRangeException ex)
            {
                // An overfilled status array returns false, and Status keeps whatever value the
                // caller passed in.
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.GetOnlineDeviceStatus :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                _blnStartConnectSeq = true;
                return false;
            }
        }

        /// <summary>
        /// Stores the host callback both here and in Helper. Item list notifications, queued
        /// sequence starts and the release in DisposeInternal depend on this call.
        /// </summary>
        bool IDTMStartAlwaysCallback.Initialize(IFDTManagerCallback fDTManagerCallback)
        {
            _objFdtManagerCallback = fDTManagerCallback;
            Helper.FdtManagerCallback = _objFdtManagerCallback;
            return true;
        }

        /// <summary>
        /// Checks two values against fixed ranges: the response preamble count must lie in 5 to 20
        /// and the fixed output value in 0 to 21.5, inclusive. Each item is registered temporarily
        /// if missing. The first failed check returns false before the second is read.
        /// </summary>
        bool IDTMStartAlwaysCallback.VerifyDataset()
        {
            try
            {
                if (_dtgItems == null)
                {
                    DebugTrace.LogError(ComponentName, "dtgItems is null in IDTMStartAlwaysCallback.VerifyDataset");
                    return true;
                }


                bool blnSuccess = true;
                double updValue;
                bool isRegistered = false;
                // An item registered here is unregistered right after its value is read, so the
                // check leaves the registrations as it found them.
                DTGSVItem objSvItem = _dtgItems.GetItemByName("numberRespPream");
                if (objSvItem == null)
                {
                    objSvItem = _dtgItems.Register(DataTypeId.dtEnum, "numberRespPream", false, DTGSVItemType.NonEasySetup);
                    isRegistered = true;
                }
                if (objSvItem != null)
                {
                    updValue =
                        Convert.ToDouble(
                            _dtgItems.GetItemCurrentValue("numberRespPream"),
                            _objCurrentCulture);
                    // Written as negated comparisons, so NaN also fails. For example, 4 fails, 5
                    // and 20 pass, and 20.5 fails.
                    if (!(updValue >= 5) || !(updValue <= 20))
                    {
                        blnSuccess = false;
                    }
                    if (isRegistered)
                        _dtgItems.UnRegister(
                            _dtgItems.GetItemByName("numberRespPream"));
                }
                if (!blnSuccess)
                    return blnSuccess;
                #region FixedCurrent Validation
                isRegistered = false;
                // The preamble check has already passed at this point. The fixed output value is
                // checked next under the same temporary registration rule.
                objSvItem = _dtgItems.GetItemByName("Current_Out_fixedOutputValue");
                if (objSvItem == null)
                {
                    objSvItem = _dtgItems.Register(DataTypeId.dtFloat, "Current_Out_fixedOutputValue", false, DTGSVItemType.NonEasySetup);
                    isRegistered = true;
                }
                if (objSvItem != null)
                {
                    updValue =
                        Convert.ToDouble(
                            _dtgItems.GetItemCurrentValue("Current_Out_fixedOutputValue"),
                            _objCurrentCulture);
                    // Bounds are inclusive: 0 and 21.5 pass, while -0.1 and 21.6 fail.
                    if (!(updValue >= 0) || !(updValue <= 21.5))
                    {
                        blnSuccess = false;
                    }
                    if (isRegistered)
                        _dtgItems.UnRegister(
                            _dtgItems.GetItemByName("Current_Out_fixedOutputValue"));
                }
                if (!blnSuccess)
                    return blnSuccess;
                #endregion
                return blnSuccess;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.VerifyDataset :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.OverflowException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.VerifyDataset :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.InvalidCastException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.VerifyDataset :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Validates every parameter in the dataset. The status entries fill up only for failures,
        /// so a dataset with more than 21 failing items throws IndexOutOfRangeException, which is
        /// not caught here. Each failure appears as one entry at its own index.
        /// </summary>
        bool IDTMStartAlwaysCallback.VerifyDatasetandUpdateforSingleDataAccess(ref DatasetItem[] Dataset, ref StatusInformation[] StatusInfo, SingleDataAccessType Type)
        {
            if (_dtgItems == null)
            {
                DebugTrace.LogError(ComponentName, "dtgItems is null in IDTMStartAlwaysCallback.VerifyDatasetandUpdateforSingleDataAccess");
                return true;
            }


            try
            {
                bool blnSuccess = true;
                bool returnFlag;
                int arrayIndex = 0;
                StatusInfo = new StatusInformation[21];

                // Each parameter is checked by MethodHelper with the current index. The index
                // advances only after a failure, so failures are packed at the front of
                // StatusInfo. A null Dataset throws NullReferenceException, which is caught and
                // returns false.
                foreach (DatasetItem Dobject in Dataset)
                {
                    returnFlag = MethodHelper.SingleDataAccessCheckValidity(_dtgItems, Dobject.Parameter, arrayIndex, ref StatusInfo);
                    if (!returnFlag)
                    {
                        blnSuccess &= returnFlag;
                        arrayIndex++;
                    }
                }

                // The item list type is switched only after validation, using the same mapping as
                // FetchDatasetforSingleDataAccess.
                if (Type == SingleDataAccessType.ReadSeparatorParameters || Type == SingleDataAccessType.WriteSeparatorParameters)
                    _enmItemListType = ItemListtype.OtherSequence;
                else if (Type == SingleDataAccessType.ReadUAL_LDLParameters || Type == SingleDataAccessType.WriteUAL_LDLParameters)
                    _enmItemListType = ItemListtype.NormalSequence;

                return blnSuccess;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.VerifyDatasetandUpdateforSingleDataAccess :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.OverflowException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.VerifyDatasetandUpdateforSingleDataAccess :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
            catch (System.InvalidCastException ex)
            {
                DebugTrace.LogError(ComponentName,
                    "Exception Occured in IDTMStartAlwaysCallback.VerifyDatasetandUpdateforSingleDataAccess :" + ex.Message);
                DebugTrace.LogError(ComponentName, "Stack Trace :" + ex.StackTrace);
                return false;
            }
        }




        #endregion
        #region IResource
        /// <summary>
        /// Returns null once dispose has cleared the resource server. The caller's cast keeps that
        /// null.
        /// </summary>
        private object LoadResIcon(string resourceId)
        {
            if (_objResourseServer == null) return null;

            return _objResourseServer.GetIconFromFile(resourceId, "DRAVEVIO DTM LLT HART Resources");
        }

        private object LoadResImage(string resourceId)
        {
            if (_objResourseServer == null) return null;

            return _objResourseServer.GetImageFromFile(resourceId, "DRAVEVIO DTM LLT HART Resources");
        }

        private string LoadResString(string resourceName)
        {
            string strResString = string.Empty;

            if (_objResourseServer == null) return strResString;

            return _objResourseServer.GetStringFromFile(
                resourceName, "DRAVEVIO DTM LLT HART Resources");
        }

        private void CultureChanged(object sender, CultureArgsEventArgs e)
        {
            if (OnCultureChanged != null)
            {
                OnCultureChanged(this, new CultureArgsEventArgs());
            }
        }

        #endregion
        /// <summary>
        /// Forwards the sequence name carried by the event as OnSimulationReadSequenceComplete.
        /// </summary>
        private void seqMgr_OnSimulationReadComplete(object sender, CustomEventArgs e)
        {
            SimulationReadSequenceComplete(e.Object);
        }

        private void seqMgr_OnServiceLevelReadComplete(object sender, CustomEventArgs e)
        {
            ServiceLevelReadSequenceComplete(e.Object);
        }

        private void seqMgr_OnCalibrationReadComplete(object sender, CustomEventArgs e)
        {
            CalibrationReadSequenceComplete(e.Object);
        }

        private void SimulationReadSequenceComplete(string seqName)
        {
            if (OnSimulationReadSequenceComplete != null)
                OnSimulationReadSequenceComplete(this, new CustomEventArgs(seqName));
        }

        /// <summary>
        /// Serves both the service level upload and the access level read, so listeners tell them
        /// apart by the sequence name.
        /// </summary>
        private void ServiceLevelReadSequenceComplete(string seqName)
        {
            if (OnServiceLevelUploadReadSequenceComplete != null)
                OnServiceLevelUploadReadSequenceComplete(this, new CustomEventArgs(seqName));
        }

        #region IResource Members
        System.Drawing.Icon IResource.GetIconFromResource(string resourceId)
        {
            return (System.Drawing.Icon)LoadResIcon(resourceId);
        }

        System.Drawing.Image IResource.GetImageFromResource(string resourceId)
        {
            return (System.Drawing.Image)LoadResImage(resourceId);
        }

        /// <summary>
        /// A result equal to the key is taken to mean the string was not found, and the lookup
        /// falls back to the resource file. This path does not check for a cleared resource server,
        /// so calling it after dispose throws NullReferenceException.
        /// </summary>
        string IResource.GetTextFromResource(string resourceId)
        {
            string strResource;
            strResource = _objResourseServer.GetString(resourceId);
            if (strResource == resourceId)
                strResource = LoadResString(resourceId);
            return strResource;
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

        void IResource.IsLaunchedFromEasySetUp()
        {
        }

        void IResource.NextClickedinEasySetup(ref int nextControlIndex, ref bool isLastControl, ref bool isError)
        {
        }
        #endregion

        /// <summary>
        /// Passes the event on with the record manager's sender and arguments unchanged.
        /// </summary>
        private void recordMgr_OnAbortSequence(object sender, AbortSeqEventArgs e)
        {
            if (OnAbortSequence != null)
            {
                OnAbortSequence(sender, e);
            }
        }

        private void recordMgr_OnSelfTestCheckSequence(object sender, CustomEventArgs e)
        {
            if (OnSelfTestSequenceComplete != null)
            {
                OnSelfTestSequenceComplete(sender, e);
            }
        }

        /// <summary>
        /// State handler for Pro_Alarm_Upload. Active arms Adjust. Each later Inactive adjusts and
        /// releases the frame callback, and any other state restarts the sequence. Nothing is done
        /// until RegisterSequences has stored the sequence.
        /// </summary>
        public void OnProAlarmUploadSequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            try
            {
                if (_seqProAlarmUpload == null) return;
                switch (e.SeqState)
                {
                    case Sequence.Active:
                        _activeProAlarmReadStateExecuted = true;
                        break;
                    case Sequence.Inactive:
                        // The flag is set on Active and never cleared in this handler, so after
                        // the first Active every Inactive runs Adjust.
                        if (_activeProAlarmReadStateExecuted)
                        {
                            _seqProAlarmUpload.Adjust();
                        }
                        SendCallBack();
                        break;
                    default:
                        break;
                }
                // Intermediate states restart the sequence, and the catch does the same after
                // logging, so an exception during those states does not stall the sequence.
                if (e.SeqState != Sequence.Inactive)
                {
                    if (_seqProAlarmUpload != null)
                        _seqProAlarmUpload.DOAction(Sequence.Start);
                }
            }
            catch (Exception exp)
            {
                _objDebugger.DTGTraceMessage(ComponentName, Severity.SeverityError, "Exception:" + exp.Message);
                _objDebugger.DTGTraceMessage(ComponentName, Severity.SeverityError, "Stack Trace :" + exp.StackTrace);
                if (e.SeqState != Sequence.Inactive)
                {
                    if (_seqProAlarmUpload != null)
                        _seqProAlarmUpload.DOAction(Sequence.Start);
                }
            }
        }
        private void seqMainUpload_SequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            switch (e.SeqState)
            {
                case Sequence.Active:
                    _blnReadActiveParUpload = true;
                    break;
                case Sequence.Inactive:
                    if (_blnReadActiveParUpload && !_blnAdjustInReadActiveParUpload)
                    {
                        _blnAdjustInReadActiveParUpload = true;
                        GeneralCodes rVal = _currentSequence.Adjust();
                        if (rVal != GeneralCodes.DTG_SUCCESS)
                            DebugTrace.LogError(ComponentName,
                                "Failed to start Adjust for Main_Upload. reason :" + rVal);
                        _blnAdjustInReadActiveParUpload = false;
                        _blnReadActiveParUpload = false;
                    }
                    SendCallBack();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Drives the user curve download. NoMessage arms the shared flag, Inactive clears it and
        /// releases the frame callback, and every state other than Inactive calls DOAction(Start)
        /// to keep it running.
        /// </summary>
        private void seqUserCurveDownload_SequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            if (e.SeqState == Sequence.Start)
            {
                _seqUserCurveDownload.DOAction(Sequence.Start);
                DebugTrace.LogError("toma objDownloadSeq_SequenceStateChanged alwaysview", _objDownloadSeq.Identifier);
            }
            else if (e.SeqState == Sequence.NoMessage)
            {
                _blnWriteEasySetup = true;
            }
            else if (e.SeqState == Sequence.Inactive)
            {
                if (_blnWriteEasySetup)
                {
                    _blnWriteEasySetup = false;
                    DebugTrace.LogError("toma objDownloadSeq_SequenceStateChanged alwaysview", _objDownloadSeq.Identifier);
                }
                SendCallBack();
            }
            if (e.SeqState != Sequence.Inactive)
                _seqUserCurveDownload.DOAction(Sequence.Start);

        }

        /// <summary>
        /// Drives the linearization table action with the same pattern: restart on every
        /// non-Inactive state, release the frame callback on Inactive.
        /// </summary>
        private void seqUserCurveTableAction_SequenceStateChanged(object sender, SequenceStateEventArgs e)
        {

            switch (e.SeqState)
            {
                case Sequence.NoMessage:
                    _blnWriteEasySetup = true;
                    break;
                case Sequence.Inactive:
                    if (_blnWriteEasySetup == true)
                    {
                        _blnWriteEasySetup = false;
                    }
                    SendCallBack();
                    break;
                default:
                    break;
            }
            if (e.SeqState != Sequence.Inactive)
                _seqUserCurveTableAction.DOAction(Sequence.Start);
        }



        private void seqIdentifyUpload_SequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            switch (e.SeqState)
            {
                case Sequence.Active:
                    _blnReadActiveIdentifyUpload = true;
                    break;
                case Sequence.Inactive:
                    SendCallBack();
                    if (_blnReadActiveIdentifyUpload && !_blnDoAdjustIdentifyUpload)
                    {
                        _blnDoAdjustIdentifyUpload = true;
                        GeneralCodes rVal = _currentSequence.Adjust();
                        if (rVal != GeneralCodes.DTG_SUCCESS)
                            DebugTrace.LogError(ComponentName,
                                "Failed to start Adjust for Identify_Upload. reason :" + rVal);
                        else
                            DebugTrace.LogError(ComponentName,
                                "Started Adjust for Identify_Upload Sequence");

                        _blnDoAdjustIdentifyUpload = false;
                        _blnReadActiveIdentifyUpload = false;
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Menus exist only after SetAppletItemManagRef; before that the manager is null and the
        /// call throws NullReferenceException.
        /// </summary>
        DTGMenu IAlwaysView.GetMenu(string menuIdentifier)
        {
            return _objMenuManager.GetMenu(menuIdentifier);
        }

        object IAlwaysView.LoadResIcon(string resourceId)
        {
            return _objResourseServer.GetIconFromFile(resourceId, "DRAVEVIO DTM LLT HART Resources");
        }

        object IAlwaysView.LoadResImage(string resourceId)
        {
            return _objResourseServer.GetImageFromFile(resourceId, "DRAVEVIO DTM LLT HART Resources");
        }

        /// <summary>
        /// Unlike IResource.GetTextFromResource, a null result returns the key itself, so callers
        /// always get a string back. A result equal to the key falls back to the resource file.
        /// </summary>
        string IAlwaysView.LoadResString(string resourceName)
        {
            string resString = _objResourseServer.GetString(resourceName);
            if (resString != null && resString.Equals(resourceName))
                return LoadResString(resourceName);
            else if (resString == null)
                return resourceName;
            return resString;
        }

        int IAlwaysView.GetCountryCode
        {
            get { return _intCountrycode; }
        }

        bool IAlwaysView.IsConnected
        {
            get { return _blnIsConnected; }
        }

        /// <summary>
        /// True when the connect menu has its active bit set. For example, 3 gives true and 1 gives
        /// false.
        /// </summary>
        bool IAlwaysView.IsCommunicationSet()
        {
            Double currState = Convert.ToDouble(_dtgItems.GetItemCurrentValue("&&Menu_State&&Connect"), _objCurrentCulture.NumberFormat);
            if (((int)currState & (int)MenuStatusMasks.IsActive) != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Starts or forces a sequence. During a data import it refuses at once, so imported values
        /// are not overwritten. On failure it ends the host callback, cancels the current sequence,
        /// stops the current record, where there is one, and tries once more.
        /// </summary>
        private GeneralCodes StartSequence(string seqName, bool force)
        {
            GeneralCodes error = GeneralCodes.DTG_ERROR;
            // Starts by force or normally, and tries once more after cleanup if that fails. Even a
            // failed first try calls SendCallBack, so a pending frame callback is released before
            // the retry.
            if (_isDataImport)
                return error;
            if (force)
            {
                error = _dtgItems.ForceSequence(seqName);
            }
            else
            {
                error = _dtgItems.StartSequence(seqName);
            }
            // On failure it releases the callback, cancels the current sequence and stops the
            // current record before retrying the same call once. The retry's result is what is
            // returned.
            if (error != GeneralCodes.DTG_SUCCESS)
            {
                DebugTrace.LogError(ComponentName, " Error in Starting Sequence");
                SendCallBack();
                if (_currentSequence != null)
                    _currentSequence.DOAction(Sequence.Cancel);
                if (_currentRecord != null)
                    _currentRecord.DoAction(RecordState.STOP_REQUEST);
                if (force)
                {
                    error = _dtgItems.ForceSequence(seqName);
                }
                else
                {
                    error = _dtgItems.StartSequence(seqName);
                }
            }
            return error;
        }

        /// <summary>
        /// Uses the cached connection flag, unlike StartSequenceUsingQueue, which reads the live
        /// item. It returns the StartSequence code unchanged and only adds logging.
        /// </summary>
        GeneralCodes IAlwaysView.StartSequence(string sequenceName, bool force)
        {
            GeneralCodes errorCode = GeneralCodes.DTG_ERROR;
            if (!_blnIsConnected)
            {
                DebugTrace.LogError(ComponentName,"Can't Start Sequence : Device State is not connected");
                return errorCode;
            }
            errorCode = StartSequence(sequenceName, force);
            if (errorCode != GeneralCodes.DTG_SUCCESS)
            {
                DebugTrace.LogError(ComponentName,"Error in Starting Sequence " + sequenceName);
                return errorCode;
            }
            DebugTrace.LogError(ComponentName,"Sequence Started Successfully " + sequenceName);
            return errorCode;
        }

        /// <summary>
        /// The explicit interface event adds and removes handlers on the class event, so both views
        /// of the object share one list of subscribers.
        /// </summary>
        event System.EventHandler<CultureArgsEventArgs> IAlwaysView.OnCultureChanged
        {
            add
            {
                this.OnCultureChanged += value;
            }
            remove
            {
                this.OnCultureChanged -= value;
            }
        }

        /// <summary>
        /// Exposes the communication flag. The write handler clears it through Helper.AlwaysView
        /// when a write completes.
        /// </summary>
        bool IAlwaysView.CommunicationActive
        {
            get { return _blnCommunicationActive; }
            set
            {
                if (_blnCommunicationActive != value)
                {
                    _blnCommunicationActive = value;
                }
            }
        }

        bool IAlwaysView.TempSensorVisible
        {
            get { return _blnTempSensor; }
            set { _blnTempSensor = value; }
        }

        SV4USER IAlwaysView.UserLevel
        {
            get { return _objUserLevel; }
        }

        bool IAlwaysView.GetFdtLockStatus
        {
            get { return _blnFdtLock; }
        }

        IDlg IAlwaysView.GetDtgDlg
        {
            get { return objDlg; }
        }

        System.Globalization.CultureInfo IAlwaysView.CurrentFrameCulture
        {
            get { return _objCurrentCulture; }
        }

        bool IAlwaysView.SimNotAllowed
        {
            get { return _blnSimulationNotAllowed; }
            set { _blnSimulationNotAllowed = value; }
        }
        bool IAlwaysView.ParameterizeDownloadFinish
        {
            get
            {
                return _blnParameterizeDownloadFinish;
            }

            set
            {
                _blnParameterizeDownloadFinish = value;
            }
        }
        IAppletItemManager IAlwaysView.GetIAppletItemManager
        {
            get { return ObjAppletItemManager; }
        }

        int IAlwaysView.DEVICE_MFR_TYPE
        {
            get { return _intMfrType; }
            set { _intMfrType = value; }
        }

        int IAlwaysView.ClassificationType
        {
            get { return _intClassificationType; }
            set { _intClassificationType = value; }
        }

        int IAlwaysView.AccessType
        {
            get { return _intAccessType; }
            set { _intAccessType = value; }
        }

        bool IAlwaysView.MapperPvUpdate
        {
            get { return _isMapperPvUpdate; }
            set { _isMapperPvUpdate = value; }
        }

        bool IAlwaysView.IsReadSeqActive
        {
            get { return _blnReadActive; }
            set { _blnReadActive = value; }

        }

        bool IAlwaysView.MapperPvLevelUnitUpdate
        {
            get { return _isMapperPvLevelUnitUpdate; }
            set { _isMapperPvLevelUnitUpdate = value; }
        }

        /// <summary>
        /// Cached float from the last level value notification. Setting it here changes only the
        /// cache, not the item.
        /// </summary>
        float IAlwaysView.LevelValue
        {
            get { return _fltLevelValue; }
            set { _fltLevelValue = value; }
        }
        #region "DaTaMembers"

        private string _strObjectNameTemperature;

        private bool _blnTemperatureVisible;

        #endregion
        #region "DataMembers"
        private bool _blnDiscardChanges = false;
        private bool _blnSimulationNotAllowed;
        #endregion
        #region "Properties"
        string IAlwaysView.ObjectNameTemperature
        {
            get { return _strObjectNameTemperature; }
            set { _strObjectNameTemperature = value; }
        }

        bool IAlwaysView.TemperatureVisible
        {
            get { return _blnTemperatureVisible; }
            set { _blnTemperatureVisible = value; }
        }

        bool IAlwaysView.DiscardChanges
        {
            get { return _blnDiscardChanges; }
            set { _blnDiscardChanges = value; }
        }


        public bool IsCalibrationActive
        {
            get
            {
                return _blnCalibrationActive;
            }
            set
            {
                _blnCalibrationActive = value;
            }
        }

        public bool IsSimulationActive
        {
            get
            {
                return _blnSimulationActive;
            }
            set
            {
                _blnSimulationActive = value;
            }
        }

        ResponseCodesReader IAlwaysView.ResCodeReader
        {
            get { return _objResCodeReader; }
        }
        bool IAlwaysView.IsFirmware_01_00_03_Plus
        {
            get
            {
                return _isFirmware_01_00_03_Plus;
            }
            set
            {
                _isFirmware_01_00_03_Plus = value;
            }
        }
        bool IAlwaysView.IsDataImport
        {
            get { return _isDataImport; }
            set { _isDataImport = value; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Teardown is shared with IView.Destroy. SuppressFinalize is called even though the class
        /// declares no finalizer.
        /// </summary>
        public void Dispose()
        {
            DisposeInternal();
            GC.SuppressFinalize(this);
        }

        private void DisposeInternal()
        {
            // Runs the release steps only once. The view unregisters from the item manager first,
            // then releases the host reference, disposes the items, drops the managers and cleans
            // up the dialog. Helpers used after this return their failure values.
            if (!_blnIsDisposed)
            {
                if (ObjAppletItemManager != null)
                    ObjAppletItemManager.fncUnRegisterView(this);
                ObjAppletItemManager = null;
                if (_objFdtManagerCallback != null)
                    _objFdtManagerCallback.ReleaseStartAlwaysViewRef();
                _objFdtManagerCallback = null;
                _dtgItems.Dispose();
                _objRecordManager = null;
                _objResourseServer = null;
                _objMenuManager = null;
                _objSequenceManager = null;
                objDlg.CleanUp();
            }
            _blnIsDisposed = true;
        }


        #endregion
        #region IUploadDownloadHandlingByDriver Members

        /// <summary>
        /// Completion callback stored by Do and released by SendCallBack. It is public, so other
        /// code can replace or clear it as well.
        /// </summary>
        public DRAVEVIO.DTM500.Library.UploadDownloadCompletionCallBack _callback { get; set; }

        /// <summary>
        /// Called by the frame for online parameterization. The completion callback is stored and
        /// released once, by SendCallBack, when the sequence ends. Download is only started when
        /// the device is connected; else the callback is told at once that it failed. Cancel
        /// releases the callback first and then cancels whichever sequence Helper names.
        /// </summary>
        public DRAVEVIO.DTM500.Library.GeneralCodes Do(OnlineParameterizeRequest fdtRequest, UploadDownloadCompletionCallBack callBack, IFrameProgress progress)
        {
            // Storing the callback first means any sequence completion from here on reports to
            // this request.
            this._callback = callBack;
            this.blnSequenceCancelRequest = false;
            switch (fdtRequest)
            {
                case OnlineParameterizeRequest.Upload:
                    StartSequence("Upload", true);
                    return GeneralCodes.DTG_SUCCESS;
                case OnlineParameterizeRequest.Download:
                    // Upload starts without a connection check, while Download checks the live
                    // connect item first. Every branch returns DTG_SUCCESS; results reach the
                    // frame only through the callback.
                    blnFullDownloadRequest = true;
                    if (GetConnectState() == ConnectState.Connected)
                        StartSequence("Download", true);
                    else
                    {
                        _callback = null;
                        // The field is cleared before the callback runs, so a later SendCallBack
                        // cannot report this request a second time.
                        if ((object)callBack != null)
                            callBack(false);
                    }
                    return GeneralCodes.DTG_SUCCESS;
                case OnlineParameterizeRequest.Cancel:
                    this.SendCallBack();
                    if (_objSequenceManager != null)
                    {
                        DTGSequence tempSeq = _objSequenceManager.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                        this.blnSequenceCancelRequest = true;
                        if (tempSeq != null)
                            tempSeq.DOAction(Sequence.Cancel);
                    }
                    return GeneralCodes.DTG_SUCCESS;
                default:
                    return GeneralCodes.DTG_SUCCESS;
            }
        }

        /// <summary>
        /// Builds a fresh dictionary on each get. Both Upload and Download are marked as handled by
        /// the applet, so the frame sends those requests through Do.
        /// </summary>
        public System.Collections.Generic.IDictionary<OnlineParameterizeRequest, OnlineParameterizeResponsibilities> GetUploadDownloadResponsibilities
        {
            get
            {
                System.Collections.Generic.IDictionary<OnlineParameterizeRequest, OnlineParameterizeResponsibilities> data = new System.Collections.Generic.Dictionary<OnlineParameterizeRequest, OnlineParameterizeResponsibilities>();
                data.Add(OnlineParameterizeRequest.Upload, new OnlineParameterizeResponsibilities { UploadDownloadHandlingBy = ResponsibleForUploadDownload.UploadDownloadHandlingByApplet });
                data.Add(OnlineParameterizeRequest.Download, new OnlineParameterizeResponsibilities { UploadDownloadHandlingBy = ResponsibleForUploadDownload.UploadDownloadHandlingByApplet });
                return data;
            }
        }

        /// <summary>
        /// Calls the stored callback with true and clears it, so each request is answered at most
        /// once. Later calls do nothing until Do stores a new callback.
        /// </summary>
        private void SendCallBack()
        {
            if ((object)_callback != null)
            {
                _callback(true);
                _callback = null;
            }
        }
        #endregion

        /// <summary>
        /// Bit flags inside a menu state value, combined by OR. For example, 3 is visible and
        /// active, and 6 is active and checked.
        /// </summary>
        internal enum MenuStatusMasks : int
        {
            IsVisible = 1,
            IsActive = 2,
            IsChecked = 4,
        }
    }
}
