/*
 * Keeps a user curve table (X value, Y value and validity per row, plus a point count) and a set
 * of device linearization parameters in step between an applet item manager and the control held
 * in ObjUserCurve. RegisterControlItem stores the manager and registers this view.
 * SetAppletItemManagRef takes the view handle and registers every item through ObjAppletManager,
 * so both ObjAppletManager and ObjUserCurve must be set before it runs. From then on,
 * NotifyChanged sorts incoming change notices by the user-long each item was registered with and
 * pushes values into the control, marshalled to the control's thread. The Set*, Update* and Load*
 * methods carry edits the other way. The control's BlnReadInProgress and BlnWriteInProgress flags
 * are shared state that decides whether row notices are applied.
 */
using System;
using DTGInterfaces;
using DRAVEVIO.DTM500.Library;
using System.Globalization;
using System.Reflection;
using Syncfusion.Windows.Forms.Chart;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using DTGHelper;



namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Implements IView. Destroy, Hide and Show only return OK, so the real work is in
    /// SetAppletItemManagRef, NotifyChanged and the internal methods that the control calls.
    /// </summary>
    public sealed class ClsDtgUserCurveNew : IView 
    {
        /// <summary>
        /// Tag passed as the first argument of every trace message written by this class.
        /// </summary>
        private const string ClassName = "ClsDTGUserCurv";

        /// <summary>
        /// Set in SetAppletItemManagRef and passed to every register and unregister call, so it
        /// must be assigned before any item is registered.
        /// </summary>
        private int _intViewHandle;

        /// <summary>
        /// One entry per curve row, each an int[3] indexed by Points.X, Points.Y and Points.Valid.
        /// It gets IntMaxNoOfRows entries, and an entry stays null when registration stops before
        /// reaching that row.
        /// </summary>
        int[][] _arrintItemHandle;

        /// <summary>
        /// Handle of the point count item. It is written by SetActualNoOfPoints and
        /// UpdatePointCount and read by the BeforeOperationFinished case and by
        /// LoadPointsFromAppletItems.
        /// </summary>
        int _intNoOfPointsHandle;

        /// <summary>
        /// The control whose names, row limit, culture, flags and curve data this view reads and
        /// writes. RegisterItems dereferences it at once.
        /// </summary>
        internal BralaNor ObjUserCurve;
        private DTGSVItems _svItems;
        private DTGSequenceManager _objSequenceManager;

        /// <summary>
        /// Assigned in RegisterControlItem. Every read, write and registration below goes through
        /// it.
        /// </summary>
        internal IAppletItemManager ObjAppletManager;


        /// <summary>
        /// Handle of the private country code item, looked up by name in RegisterForCultureInfo.
        /// </summary>
        internal int IntPrivCountryCodeHdl;
        /// <summary>
        /// Passed to the CultureInfo constructor as an LCID. The start value stays in place if
        /// reading the item fails.
        /// </summary>
        internal int IntCountryCode = 1033;
        /// <summary>
        /// The connect item is registered with the OnConnectStatusChanged user-long, so
        /// NotifyChanged reads it in that case and casts it to ConnectStates.
        /// </summary>
        private int _intConnectHdl;
        private int _intConnectStatus;
        private int _intUserLevelHdl;
        /// <summary>
        /// These three arrays record the item name used for each row, filled by the Register*Items
        /// helpers at the row's index.
        /// </summary>
        string[] _strXInputNames;
        string[] _strYOutputNames;
        string[] _strValidityNames;

        /// <summary>
        /// Last user level read in NotifyChanged, then cast to SV4USER for the control.
        /// </summary>
        private int _intUserLevelValue;
        /// <summary>
        /// These handles are filled by RegisterQuadevexSpecicDtmParameters. Each is registered with
        /// a TableCommunicationItems user-long, which is the value NotifyChanged switches on.
        /// </summary>
        int _intLinearizationTableConfigOutputminimumHdl;
        int _intLinearizationTableConfigOutputmaximumHdl;
        int _intLinearizationTableConfigOutputunitsHdl;
        int _intLinearizationTableConfigModeHdl;
        int _intLinearizationOutputTextValueHdl;
        int _intLinearizationTableActionHdl;
        int _intLinearizationTableConfigInputtunitsHdl;
        int _intLinearizationTableConfigClassificationHdl;
        int _intLevelDeviceTypeHdl;

        int _intLinearizationInputTextValueHdl;
        int _intLinearizationLevelTextValueHdl;
        int _intLinearizationValidityHdl;
        /// <summary>
        /// Registered with the AfterOperationStateReading user-long and read only in that case of
        /// NotifyChanged.
        /// </summary>
        int _intOperationStateHdl;
        public Object CurrentLinClassification;

        //Raise event to notify change in linearization classification
        internal event EventHandler<LinClassificationEventArgs> OnLinClassificationChanged;

        //Registration Functions

        private void RegisterItems()
        {
            // All three name arrays are created new on every call with a fixed 21 entries.
            _strXInputNames = new string[21];
            _strYOutputNames = new string[21];
            _strValidityNames = new string[21];

            // The control's row limit decides how many rows get handles.
            int rows = ObjUserCurve.IntMaxNoOfRows;

            // The outer array is allocated before the name check below. An early return therefore
            // still leaves an array of null rows, which UnRegisterItems stops at.
            _arrintItemHandle = new int[rows][];

            string strPointCountItemName = ObjUserCurve.StrObjectNamePointCount;
            // If any of the four base names is missing, nothing is registered: the rows stay null
            // and the point count handle stays 0.
            if (string.IsNullOrEmpty(strPointCountItemName)
                || string.IsNullOrEmpty(ObjUserCurve.StrObjectNameX)
                || string.IsNullOrEmpty(ObjUserCurve.StrObjectNameY) 
                || string.IsNullOrEmpty(ObjUserCurve.StrObjectValidity))
            {
                return;
            }

            try
            {
#region XY items registration 

                // The point count item is registered first. The rows are registered only if this
                // returns OK.
                GeneralCodes generalCodes = ObjAppletManager.fncRegisterViewAtAppletItem(strPointCountItemName, false, _intViewHandle, ref _intNoOfPointsHandle, (int)TableCommunicationItems.TabActNo, 0); 
                if (generalCodes == GeneralCodes.OK)
                {
                    // Rows run from 0 to rows - 1. If any helper fails, it has already
                    // unregistered everything, and the return leaves the method before the
                    // operation-state item is registered.
                    for (int index = _arrintItemHandle.GetLowerBound(0); index <= _arrintItemHandle.GetUpperBound(0); index++)
                    {
                        // The three slots must exist before the helpers pass them by ref to the
                        // register call.
                        _arrintItemHandle[index] = new int[3];    // 3 columns --> 0 X, 1 Y and 2 Validity
                        ////Register X values
                        if (!RegisterXItems(index)) return;

                        ////Register Y values
                        if (!RegisterYItems(index)) return;

                        ////Register Validity values
                        if (!RegisterValidItems(index))  return;
                    }
                }
#endregion
                //Register the last operation state
                generalCodes = ObjAppletManager.fncRegisterViewAtAppletItem("&&private&&OperationState", false, _intViewHandle, ref _intOperationStateHdl, (int)SV4EventArgs.AfterOperationStateReading, 0);
            }

            catch (NullReferenceException ex)
            {
                // Only a NullReferenceException is traced and swallowed here. Other exceptions
                // reach the catch in SetAppletItemManagRef.
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Registers the validity item of one row and stores its handle in the Points.Valid slot.
        /// On failure it unregisters every item registered so far and returns false, which stops
        /// RegisterItems.
        /// </summary>
        private bool RegisterValidItems(int intIndex)
        {
            // The row index is padded to two digits, so row 7 gives the validity base name
            // followed by _07, and row 12 gives _12.
            string strValidName = ObjUserCurve.StrObjectValidity + "_" + intIndex.ToString(ObjUserCurve.ObjCurrentCultureInfo).PadLeft(2, '0');
            _strValidityNames[intIndex] = strValidName;
            // The user-long HandleValidity + index lets NotifyChanged get the row back by
            // subtraction. For example, HandleValidity + 5 maps to row 5.
            GeneralCodes generalCodes = ObjAppletManager.fncRegisterViewAtAppletItem(strValidName, false, _intViewHandle, ref _arrintItemHandle[intIndex][(int)Points.Valid], Constants.HandleValidity + intIndex, 0);
            if (generalCodes != GeneralCodes.OK)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, "Failed to register VALID object" + strValidName);
                // This also removes the X and Y items of the same row, because they were
                // registered just before.
                UnRegisterItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as RegisterValidItems, using StrObjectNameY, the Points.Y slot and the
        /// user-long HandleY + index.
        /// </summary>
        private bool RegisterYItems(int intIndex)
        {
            string strYOutputName = ObjUserCurve.StrObjectNameY + "_" + intIndex.ToString(ObjUserCurve.ObjCurrentCultureInfo).PadLeft(2, '0');
            _strYOutputNames[intIndex] = strYOutputName;
            GeneralCodes generalCodes = ObjAppletManager.fncRegisterViewAtAppletItem(strYOutputName, false, _intViewHandle, ref _arrintItemHandle[intIndex][(int)Points.Y], Constants.HandleY + intIndex, 0);
            if (generalCodes != GeneralCodes.OK)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, "Failed to register Y object" + strYOutputName);
                UnRegisterItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern again, using StrObjectNameX, the Points.X slot and the user-long HandleX +
        /// index. It is called first for each row.
        /// </summary>
        private bool RegisterXItems(int intIndex)
        {
            string strXInputName = ObjUserCurve.StrObjectNameX + "_" + intIndex.ToString(ObjUserCurve.ObjCurrentCultureInfo).PadLeft(2, '0');
            _strXInputNames[intIndex] = strXInputName;
            GeneralCodes generalCodes = ObjAppletManager.fncRegisterViewAtAppletItem(strXInputName, false, _intViewHandle, ref _arrintItemHandle[intIndex][(int)Points.X], Constants.HandleX + intIndex, 0);
            if (generalCodes != GeneralCodes.OK)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, "Failed to register X object" + strXInputName);
                UnRegisterItems();
                return false;
            }
            return true;
        }
        #region Unregistration Functions

        /// <summary>
        /// Unregisters the X, Y and validity item of each row that has handles, then the point
        /// count item. The returned code is only that of the last call.
        /// </summary>
        private GeneralCodes UnRegisterItems()
        {
            try
            {
                GeneralCodes generalCodes;
                // Row items are released only when the point count, X and Y base names are all
                // set. The point count handle below is released in every case.
                if (!string.IsNullOrEmpty(ObjUserCurve.StrObjectNamePointCount) && !string.IsNullOrEmpty(ObjUserCurve.StrObjectNameX) && !string.IsNullOrEmpty(ObjUserCurve.StrObjectNameY))
                {
                    // The loop stops at the first null row, since rows after it were never given
                    // handles.
                    for (int index = _arrintItemHandle.GetLowerBound(0); index <= _arrintItemHandle.GetUpperBound(0); index++)
                    {
                        // Rows after a failed or skipped registration have no handles.
                        if (_arrintItemHandle[index] == null)
                            break;
                        // Each result overwrites the one before, so a failure on a row does not
                        // stop the loop and is not reported.
                        generalCodes = (GeneralCodes)ObjAppletManager.fncUnRegisterViewAtAppletItem(_intViewHandle, _arrintItemHandle[index][(int)Points.X], false);
                        generalCodes = (GeneralCodes)ObjAppletManager.fncUnRegisterViewAtAppletItem(_intViewHandle, _arrintItemHandle[index][(int)Points.Y], false);
                        generalCodes = (GeneralCodes)ObjAppletManager.fncUnRegisterViewAtAppletItem(_intViewHandle, _arrintItemHandle[index][(int)Points.Valid], false);
                    }                    
                }
                
                // Its result is what callers receive.
                generalCodes = (GeneralCodes)ObjAppletManager.fncUnRegisterViewAtAppletItem(_intViewHandle, _intNoOfPointsHandle, false);
                return generalCodes;
            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
                // A NullReferenceException, for example from a null manager or array, is reported
                // as DTG_ERROR.
                return GeneralCodes.DTG_ERROR;
            }
        }

        #endregion

        //Culture Registration functions
        private GeneralCodes RegisterForCultureInfo()
        {
            // Looks up the private country code item and reads its value. Only when both steps
            // succeed does it build the culture that all parsing and formatting here use.
            GeneralCodes generalCodes = ObjAppletManager.GetItemHandle("&&private&&CountryCode", out IntPrivCountryCodeHdl);
            if (generalCodes == GeneralCodes.OK)
            {
                generalCodes = ObjAppletManager.GetUIntValue(IntPrivCountryCodeHdl, ref IntCountryCode);
                if (generalCodes == GeneralCodes.OK)
                {
                    ObjUserCurve.ObjCurrentCultureInfo = new CultureInfo(IntCountryCode);
                    // The current thread's culture is also changed, so calls such as
                    // int.ToString() without a culture argument format the same way on this
                    // thread.
                    Thread.CurrentThread.CurrentCulture = ObjUserCurve.ObjCurrentCultureInfo;
                }          
            }
            // A failure in either step leaves IntCountryCode and the culture unchanged and writes
            // one error trace.
            if (generalCodes != GeneralCodes.OK)
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, "Error in Registering for culture.");
            return generalCodes;
        }
        private GeneralCodes RegisterConnectState()
        {
            // The OnConnectStatusChanged user-long selects the connect case in NotifyChanged.
            return ObjAppletManager.fncRegisterViewAtAppletItem("&&private&&Connect", false, _intViewHandle, ref _intConnectHdl, (int)SV4EventArgs.OnConnectStatusChanged, 0);
        }
        /// <summary>
        /// Registers the device parameter items under fixed names. Every return code is ignored, so
        /// an item that fails to register keeps a handle of 0.
        /// </summary>
        private void RegisterQuadevexSpecicDtmParameters()
        {
            //Device specific parameter
            ObjAppletManager.fncRegisterViewAtAppletItem("LVLMeasurement_LIN_Input_Mode", false, _intViewHandle, ref _intLinearizationTableConfigModeHdl, (int)TableCommunicationItems.UICDisplayMode, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("Mapper_LIN_LowerRange", false, _intViewHandle, ref _intLinearizationTableConfigOutputminimumHdl, (int)TableCommunicationItems.UICOutputMinUIC, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("Mapper_LIN_UpperRange", false, _intViewHandle, ref _intLinearizationTableConfigOutputmaximumHdl, (int)TableCommunicationItems.UICOutputMaxUIC, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("Mapper_LIN_Units", false, _intViewHandle, ref _intLinearizationTableConfigOutputunitsHdl, (int)TableCommunicationItems.UICSchematicUnit, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("OutputTextValue", false, _intViewHandle, ref _intLinearizationOutputTextValueHdl, (int)TableCommunicationItems.UICTextValue, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("LinearizationTable_Action", false, _intViewHandle, ref _intLinearizationTableActionHdl, (int)TableCommunicationItems.UICAction, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("LVLMeasurement_Lin_InputUnit_Obj_unit", false, _intViewHandle, ref _intLinearizationTableConfigInputtunitsHdl, (int)TableCommunicationItems.UICInputUnit, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("LVLMeasurement_Lin_Classification", false, _intViewHandle, ref _intLinearizationTableConfigClassificationHdl, (int)TableCommunicationItems.UICClassification, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("Dummy_FrontEndInterface_levelDeviceType", false, _intViewHandle, ref _intLevelDeviceTypeHdl, (int)TableCommunicationItems.UICLevelDeviceType, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("InputTextValue", false, _intViewHandle, ref _intLinearizationInputTextValueHdl, (int)TableCommunicationItems.UICInputTextValue, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("LVLMeasurement_Level_Obj_value", false, _intViewHandle, ref _intLinearizationLevelTextValueHdl, (int)TableCommunicationItems.UICLevelTextValue, 0);
            ObjAppletManager.fncRegisterViewAtAppletItem("Validitypoint", false, _intViewHandle, ref _intLinearizationValidityHdl, (int)TableCommunicationItems.UICValiditytextvalue, 0);

        }
        private GeneralCodes RegisterUserLevels()
        {
            // The OnUserLevelChanged user-long selects the user level case in NotifyChanged.
            return ObjAppletManager.fncRegisterViewAtAppletItem("&&private&&UserLevel", false, _intViewHandle, ref _intUserLevelHdl, (int)SV4EventArgs.OnUserLevelChanged, 0);
        }

        //Interface implementation

        // This function will be called before view is shown
        // we will register items in this function


        internal GeneralCodes RegisterControlItem(IAppletItemManager clsAppletItemManager)
        {
            // The manager is stored before fncRegisterView, so it is already set for any later
            // call on ObjAppletManager.
            ObjAppletManager = clsAppletItemManager;
            GeneralCodes generalCodes = GeneralCodes.OK;
            try
            {
                // With a null manager nothing is registered and OK is returned.
                if (ObjAppletManager != null)
                    generalCodes = ObjAppletManager.fncRegisterView(this);
            }
            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
                return GeneralCodes.DTG_ERROR;
            }
            return generalCodes;           
        }
        internal GeneralCodes UnRegisterControlItem()
        {
            // Items are released before the view itself. If ObjAppletManager is null, the
            // resulting NullReferenceException is reported as DTG_ERROR.
            try
            {
                UnRegisterItems();
                return ObjAppletManager.fncUnRegisterView(this);
            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception,string.Concat(ex.Message, ex.StackTrace));
                return GeneralCodes.DTG_ERROR;
            }            
        }
        /// <summary>
        /// Writes one X value. The text is first handed to DTGHelper with the
        /// CURR_CI_TO_INVARIANT_CI mode, and the result is written. An index beyond the rows or a
        /// row without handles is caught and traced, not thrown.
        /// </summary>
        internal void SetItemValueX(int index, string strNewPoint)
        {
            try
            {
                GeneralCodes generalCodes;

                string strValue = DTGHelper.DTGHelper.ConvertToCultureSpecificNumericValue(ObjUserCurve.ObjCurrentCultureInfo, strNewPoint, (int)CultureInfoConvertType.CURR_CI_TO_INVARIANT_CI);
                generalCodes = ObjAppletManager.fncPutValueAsString(_arrintItemHandle[index][(int)Points.X], strValue);  // fncPutValueAsString accepts invariant culture
                if (generalCodes != GeneralCodes.OK)
                {
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, "Let_UserCurveY failed for " + strNewPoint);
                }

            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
            }

            catch (IndexOutOfRangeException iex)
            {
               BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(iex.Message, iex.StackTrace));
            }


        }
        /// <summary>
        /// Unlike SetItemValueX, the Y text is written without any culture step, so the caller must
        /// pass text in the form fncPutValueAsString accepts.
        /// </summary>
        internal void SetItemValueY(int index, string strNewPoint)
        {
            try
            {
                GeneralCodes generalCodes;

                generalCodes = ObjAppletManager.fncPutValueAsString(_arrintItemHandle[index][(int)Points.Y], strNewPoint);  // fncPutValueAsString accepts invariant culture
                if (generalCodes != GeneralCodes.OK)
                {
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, "Let_UserCurveY failed for " + strNewPoint);
                }

            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
            }

            catch (IndexOutOfRangeException iex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(iex.Message, iex.StackTrace));
            }


        }
        /// <summary>
        /// Writes one row's validity flag through fncPutBooleanValue. A bad index or a null row is
        /// caught and traced.
        /// </summary>
        internal void SetItemValueValidityPoint(int validityIndex, bool validityValue)
        {
            try
            {
                DTGHelper.DTGHelper.ConvertToCultureSpecificNumericValue(ObjUserCurve.ObjCurrentCultureInfo, Convert.ToString(validityValue), (int)CultureInfoConvertType.CURR_CI_TO_INVARIANT_CI);
                GeneralCodes generalCodes = ObjAppletManager.fncPutBooleanValue(_arrintItemHandle[validityIndex][(int)Points.Valid], validityValue);
                if (generalCodes != GeneralCodes.OK)
                {
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, "Let_UserCurveY failed for " + validityValue);
                }
            }
            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
            }
            catch (IndexOutOfRangeException iex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(iex.Message, iex.StackTrace));
            }
        }
        /// <summary>
        /// The count is formatted with the control's culture before it is written. A write failure
        /// is traced only.
        /// </summary>
        internal void SetActualNoOfPoints(int intCount)
        {
            try
            {
                GeneralCodes generalCodes;

                generalCodes = ObjAppletManager.fncPutValueAsString(_intNoOfPointsHandle, intCount.ToString(ObjUserCurve.ObjCurrentCultureInfo));
                if (generalCodes != GeneralCodes.OK)
                {
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, "Let_TabActNo failed for " + intCount.ToString(ObjUserCurve.ObjCurrentCultureInfo));
                }

            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
            }


        }

        /// <summary>
        /// Also used by ValidationForOutputMin to write back a restored minimum.
        /// </summary>
        internal void SetOutputMin(float minVal)
        {
            try
            {
                GeneralCodes generalCodes;

                generalCodes = ObjAppletManager.fncPutValueAsString(_intLinearizationTableConfigOutputminimumHdl, minVal.ToString(ObjUserCurve.ObjCurrentCultureInfo));
                if (generalCodes != GeneralCodes.OK)
                {
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, "Let_TabActNo failed for " + minVal.ToString(ObjUserCurve.ObjCurrentCultureInfo));
                }

            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
            }


        }
        /// <summary>
        /// Also used by ValidationForOutputMax to write back a restored maximum.
        /// </summary>
        internal void SetOutputMax(float maxVal)
        {
            try
            {
                GeneralCodes generalCodes;

                generalCodes = ObjAppletManager.fncPutValueAsString(_intLinearizationTableConfigOutputmaximumHdl, maxVal.ToString(ObjUserCurve.ObjCurrentCultureInfo));
                if (generalCodes != GeneralCodes.OK)
                {
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, "Let_TabActNo failed for " + maxVal.ToString(ObjUserCurve.ObjCurrentCultureInfo));
                }

            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
            }


        }


        #region IView interface implementation
        /// <summary>
        /// Nothing is torn down here; releasing items happens in UnRegisterControlItem.
        /// </summary>
        ViewResult IView.Destroy()
        {
            return ViewResult.OK;
        }

        ViewResult IView.Hide()
        {
            return ViewResult.OK;
        }

        /// <summary>
        /// Handles a change notice by switching on lUserlong, the value given when the item was
        /// registered. Shadow-value notices are ignored. Only a NullReferenceException turns into
        /// ViewResult.Error; other exceptions leave the method.
        /// </summary>
        ViewResult IView.NotifyChanged(int lAppletItemHandle, bool bShadowValue, int lStateInfo, int lUserlong)
        {

            // Filled only in the output maximum case, where both limits are needed.
            string strMinValue = null;

            // Starts as null and is filled by ref in the case that reads it. The Notify*Point
            // helpers also read their own value into it.
            string strValue = null;

            try
            {
                if (!bShadowValue)
                {
                    int index;
                    GeneralCodes generalCodes;
                    switch (lUserlong)
                    {
                        // The status is stored on the control first, then the control updates its
                        // items from both the status and the user level.
                        case (int)SV4EventArgs.OnConnectStatusChanged:  // Connect
                            generalCodes = ObjAppletManager.GetUIntValue(_intConnectHdl, ref _intConnectStatus);
                            if (generalCodes == GeneralCodes.OK)
                            {
                                ObjUserCurve.EnmConnectStatus = (ConnectStates)_intConnectStatus;
                                ObjUserCurve.UpdateItemsOnUserLevelAndConnectStatus();
                            }
                            break;

                        // Same refresh as the connect case, but driven by the new user level.
                        case (int)SV4EventArgs.OnUserLevelChanged:   // UserLevel
                            generalCodes = ObjAppletManager.GetUIntValue(_intUserLevelHdl, ref _intUserLevelValue);
                            if (generalCodes == GeneralCodes.OK)
                            {
                                ObjUserCurve.EnmUserLevels = (SV4USER)_intUserLevelValue;
                                ObjUserCurve.UpdateItemsOnUserLevelAndConnectStatus();

                            }
                            break;


                        // Clamps the device point count to the control's row limit. For example,
                        // with 20 rows and a stored count of 25, 20 is written back. Text that
                        // does not parse gives 0, so nothing is written.
                        case (int)SV4EventArgs.BeforeOperationFinished:
                            generalCodes = ObjAppletManager.fncGetAsString(_intNoOfPointsHandle, ref strValue, false);
                            if (generalCodes == GeneralCodes.OK)
                            {
                                int intCount;
                                Int32.TryParse(strValue, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out intCount);
                                if (intCount > ObjUserCurve.IntMaxNoOfRows)
                                    SetActualNoOfPoints(ObjUserCurve.IntMaxNoOfRows); 
                            }
                            break;



                        // Only the read-page operation state clears BlnReadInProgress. Once it is
                        // false, the default branch stops applying row values. The read status of
                        // GetUIntValue is not checked.
                        case (int)SV4EventArgs.AfterOperationStateReading:// Read tables from device
                            int operationState = 0;
                            
                            ObjAppletManager.GetUIntValue(_intOperationStateHdl, ref operationState);

                            //Operation State 14 -> fncReadPage/Read Table. Notify the view that Read user curve is completed.
                            if (operationState == (int)SV4Operation.OP_STATE_FNC_READ_PAGE)
                            {
                                ObjUserCurve.BlnReadInProgress = false;
                            }
                            break;


                        // Reads the new maximum and the current minimum. Only the maximum's read
                        // status decides whether validation runs. The chart is then redrawn to
                        // show the new limit.
                        case (int)TableCommunicationItems.UICOutputMaxUIC:
                            generalCodes = ObjAppletManager.fncGetAsString(_intLinearizationTableConfigOutputmaximumHdl, ref strValue, false);
                            ObjAppletManager.fncGetAsString(_intLinearizationTableConfigOutputminimumHdl, ref strMinValue, false);
                            if (generalCodes == GeneralCodes.OK)
                            {
                                ValidationForOutputMax(strMinValue, strValue);

                                ObjUserCurve.chartControl1.Invalidate();    // Washout functionality

                            }
                            break;
                        // The new minimum is checked against the control's YMaxValue, then the
                        // chart is redrawn.
                        case (int)TableCommunicationItems.UICOutputMinUIC:
                            generalCodes = ObjAppletManager.fncGetAsString(_intLinearizationTableConfigOutputminimumHdl, ref strValue, false);
                            if (generalCodes == GeneralCodes.OK)
                            {
                                ValidationForOutputMin(strValue);
                                ObjUserCurve.chartControl1.Invalidate();    // Washout functionality
                            }
                            break;
                        // Passes the classification text on to subscribers of
                        // OnLinClassificationChanged.
                        case (int)TableCommunicationItems.UICClassification:
                            generalCodes = ObjAppletManager.fncGetAsString(_intLinearizationTableConfigClassificationHdl, ref strValue, false);
                            if (generalCodes == GeneralCodes.OK)
                            {
                                OnChangeOfLinClassification(strValue);
                            }
                            break;

                        // Change notices for this item are deliberately not acted on.
                        case (int)TableCommunicationItems.ValidityPoint:
                            break;

                        // Row values are applied only while a read is in progress and no write is.
                        // Notices that arrive during the control's own writes therefore do not
                        // feed back into it.
                        default:
                            if (!ObjUserCurve.BlnWriteInProgress && ObjUserCurve.BlnReadInProgress) //read from device (reading process ongoing - writing process is not ongoing)
                            {
                                // The row kind is chosen by range, which relies on HandleX <
                                // HandleY < HandleValidity. For example, HandleY + 4 falls in the
                                // second range and updates the Y of row 4.
                                if (lUserlong >= Constants.HandleX && lUserlong < Constants.HandleY)
                                {
                                    index = lUserlong - Constants.HandleX;
                                    NotifyXPoint(strValue, index);
                                }


                                else if (lUserlong >= Constants.HandleY && lUserlong < Constants.HandleValidity)
                                { 
                                    index = lUserlong - Constants.HandleY;
                                    NotifyYPoint(strValue, index);
                                }
                                else if (lUserlong >= Constants.HandleValidity)
                                {
                                    index = lUserlong - Constants.HandleValidity;
                                    NotifyValidityPoint(strValue, index);
                                }
                            }     
                                break;
                    }
                }
            }

            catch (NullReferenceException ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, string.Concat(ex.Message, ex.StackTrace));
                // The NullReferenceException is traced and the caller receives Error instead of
                // OK.
                return ViewResult.Error;
            }

            return ViewResult.OK;

        }

        /// <summary>
        /// Convert.ToInt32 turns null into 0 and throws FormatException on non-numeric text.
        /// NotifyChanged does not catch that exception.
        /// </summary>
        private void OnChangeOfLinClassification(string classification)
        {
            int classificationType = Convert.ToInt32(classification);

            // With no subscribers, the change is dropped.
            if (OnLinClassificationChanged != null)
                OnLinClassificationChanged(this, new LinClassificationEventArgs(classificationType));
        }

        /// <summary>
        /// Notify data received for validity point
        /// </summary>
        private void NotifyValidityPoint(string strValue, int index)
        {
            // The value passed in is replaced by the item's current text. The control is updated
            // only if that read succeeds. BeginInvoke followed at once by EndInvoke blocks until
            // the control's thread has applied the value.
            GeneralCodes generalCodes;
            generalCodes = ObjAppletManager.fncGetAsString(_arrintItemHandle[index][(int)Points.Valid], ref strValue, false);
            if (generalCodes == GeneralCodes.OK)
            {
                if (ObjUserCurve.InvokeRequired)
                {
                    IAsyncResult asyncResult = ObjUserCurve.BeginInvoke((MethodInvoker)delegate
                    {
                        ObjUserCurve.SetValidity(index, strValue);
                    });
                    ObjUserCurve.EndInvoke(asyncResult);
                }
                else
                    ObjUserCurve.SetValidity(index, strValue);
            }
        }
        /// <summary>
        /// Notify data received from DTM for Y points
        /// </summary>
        private string NotifyYPoint(string strValue, int index)
        {
            // Same as NotifyValidityPoint, but it reads the Y slot, calls SetUserCurveY and
            // returns the text it read.
            GeneralCodes generalCodes;
            generalCodes = ObjAppletManager.fncGetAsString(_arrintItemHandle[index][(int)Points.Y], ref strValue, false);
            if (generalCodes == GeneralCodes.OK)
            {
                if (ObjUserCurve.InvokeRequired)
                {
                    IAsyncResult asyncResult = ObjUserCurve.BeginInvoke((MethodInvoker)delegate
                    {
                        ObjUserCurve.SetUserCurveY(index, strValue);
                    });
                    ObjUserCurve.EndInvoke(asyncResult);
                }
                else
                    ObjUserCurve.SetUserCurveY(index, strValue);
            }
            return strValue;
        }
        /// <summary>
        /// Notify data received from DTM for X points
        /// </summary>
        private string NotifyXPoint(string strValue, int index)
        {
            // Same as NotifyYPoint for the X slot, calling SetUserCurveX.
            GeneralCodes generalCodes;
            generalCodes = ObjAppletManager.fncGetAsString(_arrintItemHandle[index][(int)Points.X], ref strValue, false);
            if (generalCodes == GeneralCodes.OK)
            {
                if (ObjUserCurve.InvokeRequired)
                {
                    IAsyncResult asyncResult = ObjUserCurve.BeginInvoke((MethodInvoker)delegate
                    {
                        ObjUserCurve.SetUserCurveX(index, strValue);
                    });
                    ObjUserCurve.EndInvoke(asyncResult);
                }
                else
                    ObjUserCurve.SetUserCurveX(index, strValue);
            }
            return strValue;
        }



        /// <summary>
        /// This function is to validate output minimum value. Written to fix the issue : 56436
        /// </summary>
        private string ValidationForOutputMin(string strValue)
        {
            // Accepts a new minimum only if it is strictly below the control's YMaxValue.
            // Otherwise it reads the item's previous value, puts it on the control and writes it
            // back to the item. For example, with YMaxValue 100 a new minimum of 100 or 120 is
            // rejected and the previous value is restored.
            float minVal;
            // An unparsable string gives minVal 0.
            float.TryParse(strValue, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out minVal);
            
            if (minVal < ObjUserCurve.YMaxValue)  
            {
                ObjUserCurve.YMinValue = minVal;                               
            }
            else
            {


                // The previous value overwrites strValue, so the returned text is the restored
                // value when a value is rejected.
                ObjAppletManager.fncGetAsStringOldValue(_intLinearizationTableConfigOutputminimumHdl, ref strValue);
                
                // If the previous value does not parse either, 0 is used as the minimum.
                float.TryParse(strValue, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out minVal);
                ObjUserCurve.YMinValue = minVal;
                SetOutputMin(minVal);
            }
            return strValue;
        }
        /// <summary>
        /// This function is to validate output maximum value. Written to fix the issue : 56436
        /// </summary>
        private string ValidationForOutputMax(string strMinValue, string strValue)
        {
            // Accepts a new maximum only if it is strictly above the minimum item's current value,
            // not YMinValue. For example, with a minimum of 10, a maximum of 5 or 10 restores the
            // previous maximum. An unparsable minimum counts as 0.
            float maxVal, minVal;
            float.TryParse(strValue, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out maxVal);

            float.TryParse(strMinValue, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out minVal);

            if (maxVal > minVal)        
            {
                ObjUserCurve.YMaxValue = maxVal;                

            }
            else
            {

                // The rejected text is replaced by the previous value, which is then parsed,
                // stored on the control and written back.
                ObjAppletManager.fncGetAsStringOldValue(_intLinearizationTableConfigOutputmaximumHdl, ref strValue);

                float.TryParse(strValue, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out maxVal);
                ObjUserCurve.YMaxValue = maxVal;
                SetOutputMax(maxVal);
            }
            return strValue;
        }

        /// <summary>
        /// Runs every registration in order. The view handle is stored first because each call
        /// needs it. The culture comes before RegisterItems because row names are formatted with
        /// ObjCurrentCultureInfo. The first three failures are traced at Debug level and do not
        /// stop the sequence.
        /// </summary>
        ViewResult IView.SetAppletItemManagRef(int lViewHandle, IAppletItemManager clsAppletItemManager)
        {
            try
            {
                _intViewHandle = lViewHandle;

                // Built from the manager passed in here, while all registrations below use
                // ObjAppletManager.
                _svItems = new DTGSVItems(clsAppletItemManager, lViewHandle);

                _objSequenceManager = new DTGSequenceManager(_svItems);

                GeneralCodes generalCodes = RegisterForCultureInfo();
                if (generalCodes != GeneralCodes.OK)
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Debug, "RegisterForCultureInfo failed");
                generalCodes = RegisterConnectState();
                if (generalCodes != GeneralCodes.OK)
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Debug, "RegisterConnectState failed");
                generalCodes = RegisterUserLevels();
                if (generalCodes != GeneralCodes.OK)
                    BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Debug, "RegisterUserLevels failed");
                // RegisterItems returns nothing, so its early exits still lead to the parameter
                // registration and an OK result.
                RegisterItems();
                RegisterQuadevexSpecicDtmParameters();
                return ViewResult.OK;
            }
            catch (Exception ex)
            {
                BralaNor.ObjDebugger.DTGTraceMessage(ClassName, Severity.Exception, ex.Message + ex.StackTrace);
                // Any exception from the steps above, not only NullReferenceException, is traced
                // and reported as Error.
                return ViewResult.Error;
            }
        }

        /// <summary>
        /// Nothing is loaded on show; LoadPointsFromAppletItems has to be called for that.
        /// </summary>
        ViewResult IView.Show()
        {
            return ViewResult.OK;
        }

        #endregion  

        /// <summary>
        /// Function to update values from control to appletitems for each X & Y values
        /// </summary>
        internal void UpdateAppletItem(int index, object xvalue, object yvalue)
        {
            // Writes one row's X and Y back to the items. It looks up the handles by name instead
            // of using the stored ones, and ignores every return code. A null value on either side
            // leaves the row unchanged.
            if (xvalue == null || yvalue == null)
            {
                return;
            }
            // The guard checks ObjectNameX and ObjectNameY, while the item names below are built
            // from StrObjectNameX and StrObjectNameY.
            if ( string.IsNullOrEmpty(ObjUserCurve.ObjectNameX) || string.IsNullOrEmpty(ObjUserCurve.ObjectNameY))
            {
                return;
            }
            int itemHandle;
            // BlnReadInProgress is cleared before the writes, so change notices from them are not
            // treated as device data in NotifyChanged.
            ObjUserCurve.BlnReadInProgress = false;
            //Update X point
            ObjAppletManager.GetItemHandle(ObjUserCurve.StrObjectNameX + "_" + index.ToString().PadLeft(2, '0'), out itemHandle);
            // The values are written as invariant text, as fncPutValueAsString expects.
            ObjAppletManager.fncPutValueAsString(itemHandle, Convert.ToString(xvalue, CultureInfo.InvariantCulture));
            //Update Y point
            ObjAppletManager.GetItemHandle(ObjUserCurve.StrObjectNameY + "_" + index.ToString().PadLeft(2, '0'), out itemHandle);
            // The validity of the row is not written here; SetItemValueValidityPoint does that.
            ObjAppletManager.fncPutValueAsString(itemHandle, Convert.ToString(yvalue, CultureInfo.InvariantCulture));
            
            
        }
        /// <summary>
        /// Method to update appletitem point count
        /// </summary>
        internal void UpdatePointCount(int pointCount)
        {
            // The count is formatted with the thread culture, which RegisterForCultureInfo sets to
            // the control's culture on the thread it ran on.
            ObjAppletManager.fncPutValueAsString(_intNoOfPointsHandle, pointCount.ToString());
        }
        /// <summary>
        /// method to load points from appletitems
        /// </summary>
        internal void LoadPointsFromAppletItems()
        {
            // Reads the point count and that many X and Y values, then passes them to the
            // control's DisplayUserCurve on the control's thread. The count must not exceed the
            // number of rows with handles, because each row is looked up in _arrintItemHandle.
            int p;
            string strCount = "";
            int numOfPoint;
            // The outer index uses Points.X and Points.Y, so those two values must be 0 and 1 to
            // fit an array of length 2.
            double[][] pointsarray = new double[2][];
            if ( string.IsNullOrEmpty(ObjUserCurve.ObjectNameX) || string.IsNullOrEmpty(ObjUserCurve.ObjectNameY))
            {
                return;
            }

            ObjAppletManager.fncGetAsString(_intNoOfPointsHandle, ref strCount, false);
            try
            {
                // A count that does not parse gives 0, so the control receives two empty arrays.
                Int32.TryParse(strCount, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out numOfPoint);
            }
            catch (ArgumentException)
            {
                throw;
            }
            // Both arrays have one entry per counted point, so X and Y stay paired by index.
            pointsarray[(int)Points.X] = new double[numOfPoint];
            pointsarray[(int)Points.Y] = new double[numOfPoint];
            
            //Get value of X-Items and Y-Items
            string strValueX = "";
            string strValueY = "";
            // The two string buffers are reused from row to row. A failed read can leave the
            // previous row's text in place.
            for (p = 0; p < numOfPoint; p++)
            {
                ObjAppletManager.fncGetAsString(_arrintItemHandle[p][(int)Points.X], ref strValueX, false);
                ObjAppletManager.fncGetAsString(_arrintItemHandle[p][(int)Points.Y], ref strValueY, false);

                try
                {
                    double dblValue;
                    // A value that does not parse in the control's culture becomes 0 instead of
                    // stopping the load.
                    if (double.TryParse(strValueX, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out dblValue))
                        pointsarray[(int)Points.X][p] = dblValue;
                    else
                        pointsarray[(int)Points.X][p] = 0;

                    if (double.TryParse(strValueY, NumberStyles.Any, ObjUserCurve.ObjCurrentCultureInfo, out dblValue))
                        pointsarray[(int)Points.Y][p] = dblValue;
                    else
                        pointsarray[(int)Points.Y][p] = 0;
                }
                catch (ArgumentException)
                {
                    throw;
                }



            }
            //Update User Curve Control
            if (ObjUserCurve.InvokeRequired)
            {
                // BeginInvoke followed by EndInvoke blocks until the control's thread has
                // displayed the points.
                IAsyncResult asyncResult = ObjUserCurve.BeginInvoke((MethodInvoker)delegate
                {
                    ObjUserCurve.DisplayUserCurve(pointsarray);
                });
                ObjUserCurve.EndInvoke(asyncResult);
            }
            else
                ObjUserCurve.DisplayUserCurve(pointsarray);

            
            
        }
    }
}
