/*
 * Turns the state changes of registered device records into the next action for each record.
 * Register loads the resource texts, registers all records and hooks record_OnRecordStateChanged
 * to each of them. That handler passes each connected record's state to HandleResponseHart, which
 * gets a message, a next state and a response code from ResponseHart. For communication and
 * integrity errors, ResponseHart sends codes below 128 to CheckDeviceSpecificResponse and its
 * helpers, and treats codes of 128 and above as communication error bits. The outcome is applied
 * directly, shown in a message box whose answer picks the record's action, or escalated through
 * AbortSequenceForRecord; one busy-retry counter is shared by all records.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.DTM500.Library;
using System.Windows.Forms;

namespace LLTHART
{
    /// <summary>
    /// Implements the HART protocol record management
    /// </summary>
    public class RecordMgr
    {
        #region Private Variables

        /// <summary>
        /// Record Manager object
        /// </summary>
        private DTGRecordManager _objRecordMgr;

        /// <summary>
        /// Sequence Manager object
        /// </summary>
        private DTGSequenceManager _objSequenceManager;

        /// <summary>
        /// Dlg Object to display message box
        /// </summary>
        private IDlg _objDlg;

        /// <summary>
        /// LoadResource String
        /// </summary>
        private string _strResponseCode, _strResponseMessage, _strCommand, _strErrorNotIdentified, _strUndefined,
                       _strBufferOverflow, _strReserved, _strCheckSumErr, _strOverrunErr, _strParityErr,
                       _strFramingErr, _strCommunicationErr;

        /// <summary>
        /// RetryCount for Busy
        /// </summary>
        private int _intRetryCount;
        #endregion
        /// <summary>
        /// Event handling for abort sequence
        /// </summary>
        public event EventHandler<AbortSeqEventArgs> OnAbortSequence;

        /// <summary>
        /// Raised only from ResponseHart for command 41, with a text for a hardware failure reply
        /// (code 6), for access restricted, or for a completed self test; nothing is raised when no
        /// handler is attached.
        /// </summary>
        public event EventHandler<CustomEventArgs> OnSelfTestCheckSequence;

        #region Constructor

        /// <summary>
        /// Constructor for Record Manager class
        /// </summary>
        /// <param name="recordManager">record manager object</param>
        /// <param name="sequenceManager">sequence manager object</param>
        public RecordMgr(DTGRecordManager recordManager, DTGSequenceManager sequenceManager)
        {
            // Dialog singleton used by HandleResponseHart for the Abort/Retry/Ignore box; Register
            // fetches it again before giving it the applet item manager.
            _objDlg = Dlg.GetInstance;
            _objRecordMgr = recordManager;
            _objSequenceManager = sequenceManager;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Register all the records and its events
        /// </summary>
        public void Register()
        {
            // Must run before any record replies arrive, because every message text below is built
            // from these fields; until they are loaded they are null, and string concatenation
            // turns null into empty text.
            LoadResourceStrings(); 
            _objDlg = Dlg.GetInstance;
            // Casts Helper.AlwaysView to the concrete AlwaysView type, so the view must already be
            // set and be of that type; otherwise this throws before any record is registered.
            _objDlg.AppletItemMngRef = ((AlwaysView)Helper.AlwaysView).ObjAppletItemManager;
            _objRecordMgr.RegisterAllRecords();
            // Runs after RegisterAllRecords because RegisterRecordEvents subscribes only to the
            // records that the record manager returns once registration is done.
            RegisterRecordEvents();
        }
        
        /// <summary>
        /// Unregisters all the events
        /// </summary>
        public void UnRegister()
        {
            _objRecordMgr.UnRegisterAllRecords();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Event handler for the event raised by HART Record
        /// </summary>
        /// <param name="sender">object sending the event</param>
        /// <param name="e">Record State Event Params</param>
        private void record_OnRecordStateChanged(object sender, RecordStateEventArgs e)
        {
            // The sender is expected to be the record itself; any other sender becomes null and is
            // ignored by the check below.
            DTGRecord rec = sender as DTGRecord;

            try
            {
                if (rec == null)
                    return;
                // While disconnected the record's state is not read or interpreted at all; the
                // record is simply moved on with Success.
                if (Helper.AlwaysView.IsConnected)
                {
                    // FetchRecordState supplies the state that ResponseHart branches on; only
                    // CommunicationError and IntegrityCheckError are examined in detail.
                    HandleResponseHart(rec, rec.FetchRecordState());
                }
                else
                {
                    rec.DoAction(RecordState.Success);
                    
                }
            }
            catch (Exception ex)
            {
                // A failure while interpreting a reply is only traced; the record is still moved
                // on with Success rather than Error.
                DTGDebuggerHelper.GetInstance.DTGTraceMessage("Always - Record Manager", Severity.Error, ex.Message);
                if (rec != null) rec.DoAction(RecordState.Success);
            }

        }

        /// <summary>
        /// Loads the String resources
        /// </summary>
        private void LoadResourceStrings()
        {
            // With no view set, every text stays null, and later messages are built without their
            // labels.
            if (Helper.AlwaysView != null)
            {
                _strResponseCode = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_CODE");
                _strResponseMessage = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_MESSAGE");
                _strCommand = Helper.AlwaysView.LoadResString("RECMGR_COMMAND");
                _strErrorNotIdentified = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_ERRORNOTIDENTIFIED");
                _strUndefined = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_UNDEFINED");
                _strBufferOverflow = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_BUFFEROVERFLOW");
                _strReserved = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_RESERVED");
                _strCheckSumErr = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_CHECKSUMERR");
                _strOverrunErr = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_OVERRUNERR");
                _strParityErr = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_PARITYERR");
                _strFramingErr = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_FRAMINGERR");
                _strCommunicationErr = Helper.AlwaysView.LoadResString("RECMGR_RESPONSE_COMMERR");
            }
        }

        /// <summary>
        /// Aborts the currently running sequence because of the given record
        /// </summary>
        /// <param name="responseCode">Response Code value sent to UI</param>
        /// <param name="recordName">Record name value sent to UI</param>
        private void AbortSequenceForRecord(int responseCode, string recordName)
        {

            // The first raise carries the sequence name, record name and response code for the UI;
            // the second, with default arguments, is covered by the comment below.
            if (OnAbortSequence != null)
                OnAbortSequence(this, new AbortSeqEventArgs(Helper.CurrentSequenceName, recordName, responseCode));

            //Here just call the polllink event once...and the UI will find it is aborted... and it will Close the popup..
            if (OnAbortSequence != null) OnAbortSequence(this, new AbortSeqEventArgs());

            // The view's communication flag is cleared before the cancel request, and only when it
            // is set.
            if (Helper.AlwaysView.CommunicationActive)
                Helper.AlwaysView.CommunicationActive = false;

            // With no current sequence name, no sequence manager or no matching sequence, nothing
            // is cancelled, but the events above have still been raised.
            string strSequenceName = Helper.CurrentSequenceName;
            if (!string.IsNullOrEmpty(strSequenceName))
            {
                // The below change done to abort the sequence being currently run

                if (_objSequenceManager != null)
                {
                    DTGSequence seq = _objSequenceManager.GetSequenceByIdentifier(strSequenceName);
                    if (seq != null)
                        seq.DOAction(Sequence.Cancel);
                }
            }

            // Only for this sequence name, the view's ParameterizeDownloadFinish flag is set after
            // the cancel request.
            if (strSequenceName == "Parameterize_Download")
            {
                Helper.AlwaysView.ParameterizeDownloadFinish = true;
            }
         
        }

        /// <summary>
        /// For Handling Response HART
        /// </summary>
        /// <param name="currentRecord"> Currrent Record</param>
        /// <param name="state">State</param>
        private void HandleResponseHart(DTGRecord currentRecord, RecordState state)
        {
            // Starting values for the ref arguments; ResponseHart overwrites rState, bCheck,
            // bWriteProtect and responsecode as soon as it starts.
            bool bCheck = false; RecordState rState = RecordState.Success; bool bWriteProtect = false; int responsecode = 0;

            // Several helpers reached from here already call DoAction on the record, and some
            // abort the sequence, before this call returns; the branches below then act on the
            // returned message and rState.
            string message = ResponseHart(currentRecord, state, ref bCheck, Helper.AlwaysView.ResCodeReader, ref rState, ref bWriteProtect, ref responsecode);
            DebugTrace.LogError("HandleResponseHART" , "HandleResponseHART-" + message);
            
            // bCheck false means no error reply was interpreted. Response code 255 is still
            // treated as fatal here and aborts the running sequence. A success ends a busy run.
            if (bCheck == false)
            {
                // Example: a record that did not fail and carries response code 0 is set to
                // Success and the busy counter restarts; the same record carrying 255 aborts the
                // sequence and ends in Error.
                if (responsecode != 255)
                {
                    // The busy counter restarts only on this path or in some helpers, not when a
                    // failed record's reply turns out to be harmless.
                    _intRetryCount = 0;
                    currentRecord.DoAction(RecordState.Success);
                    DebugTrace.LogError("HandleResponseHART", "bCheck state: -" + bCheck + ":" + responsecode);
                }
                else
                {
                    DebugTrace.LogError("Alex HandleResponseHART Method ", "bCheck state: -" + bCheck + ":" + responsecode);
                    AbortSequenceForRecord(responsecode, currentRecord.Identifier);

                    currentRecord.DoAction(RecordState.Error);
                }
            }
            else if (!string.IsNullOrEmpty(message) && (rState == RecordState.Error))
            {
              
                // Only an Error that has a message reaches the dialog. An Error with an empty
                // message, such as the fourth busy reply in ResponseDeviceBusy, matches no branch
                // because that helper has already set the record to Error. ForceExecute comes from
                // a busy reply with retries left; Success comes from errors suppressed in
                // ResponseHart.
                MessageBoxButtons buttons = MessageBoxButtons.AbortRetryIgnore;
                // Retry re-executes the record with ForceExecute unless the code is access
                // restricted, in which case the record keeps the Error its helper set. Ignore sets
                // the record to Success despite the error.
                DialogResult result = _objDlg.DTGMessageBox(message, buttons, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                                                            0, "DRAVEVIO DTM LLT100", "", 0);
                // OK is handled like Abort: the sequence is cancelled and the record ends in
                // error. Access restricted (16) has cancelled it already, so it is neither
                // cancelled again nor retried.
                if (result == DialogResult.Abort | result == DialogResult.OK)
                {
                    if (responsecode != Constants.ResponseAccessrestricted)
                        AbortSequenceForRecord(responsecode, currentRecord.Identifier);
                    currentRecord.DoAction(RecordState.Error);
            
                }
                else if (result == DialogResult.Retry && responsecode != Constants.ResponseAccessrestricted)
                    currentRecord.DoAction(RecordState.ForceExecute);
                else if (result == DialogResult.Ignore)
                    currentRecord.DoAction(RecordState.Success);
            }
            else if (rState == RecordState.ForceExecute)
                currentRecord.DoAction(RecordState.ForceExecute);
            else if (rState == RecordState.Success)
                currentRecord.DoAction(RecordState.Success);
        }

        /// <summary>
        /// Returns the text to show and reports through its ref parameters. bCheck true means the
        /// record ended in a communication or integrity error and its reply was interpreted; rState
        /// is the next action to take; responseCode is the code from the record's response code
        /// array. For any other state it returns empty text with Success.
        /// </summary>
        private string ResponseHart(DTGRecord currentRecord, RecordState state, ref bool bCheck, ResponseCodesReader resCodeReader, ref RecordState rState, ref bool bWriteProtect, ref int responseCode)
        {
            int intrespCode;
            int intCommand;
            string strMeassage = string.Empty;
            rState = RecordState.Success;
            bCheck = false;
            bWriteProtect = false;
            // Index 0 is read as the command and index 1 as the response code, and a third element
            // is read below; the array must hold at least two entries for every record and three
            // for failed ones.
            int[] arrRespCode = currentRecord.GetRecordResponseCode();
            intrespCode = arrRespCode[1];
            responseCode = intrespCode;


            // Only failed records are interpreted. In every other state bCheck stays false, and
            // HandleResponseHart uses the code read above to choose Success, or an abort for 255.
            if (state == RecordState.CommunicationError || state == RecordState.IntegrityCheckError)
            {
                bCheck = true;

                arrRespCode = currentRecord.GetRecordResponseCode();
                intCommand = arrRespCode[0];
                intrespCode = arrRespCode[1];

                // Command 31 is replaced by a number taken from the record identifier, so the
                // message and the description lookup use that number. For example, record
                // 2949_W_INT_LOW replying under command 31 is reported and looked up as 2949;
                // identifiers not listed here keep 31.
                if (intCommand == 31)
                {
                    switch (currentRecord.Identifier)
                    {
                        case "2817_R_SLOT0":
                        case "2817_R_SLOT1":
                            intCommand = 2817;
                            break;
                        case "2818_R":
                            intCommand = 2818;
                            break;
                        case "2822_R":
                            intCommand = 2822;
                            break;
                        case "2823_R":
                        case "2823_R_Slot0":
                            intCommand = 2823;
                            break;
                        case "2824_R_SLOT0":
                        case "2824_R_SLOT1":
                            intCommand = 2824;
                            break;
                        case "2825_R":
                            intCommand = 2825;
                            break;
                        case "2826_R_SLOT_0":
                        case "2826_R_SLOT_1":
                            intCommand = 2826;
                            break;
                        case "2827_R":
                            intCommand = 2827;
                            break;
                            case "2944_W":
                            intCommand = 2944;
                            break;
                        case "2949_W":
                        case "2949_W_SLOT0_LOWLOW":
                        case "2949_W_SLOT0LVL_LOW":
                        case "2949_W_SLOT0_LVL_HIGH":
                        case "2949_W_SLOT0_LVL_HIGHHIGH":
                        case "2949_W_INT_LOWLOW":
                        case "2949_W_INT_LOW":
                        case "2949_W_INT_HIGH":
                        case "2949_W_INT_HIGHHIGH":
                        case "2949_W_SLOT2":
                        case "2949_W_SLOT3":
                        case "2949_W_SLOT4":
                            intCommand = 2949;
                            break;
                        case "2950_W_SLOT_0":
                        case "2950_W_SLOT_1":
                            intCommand = 2950;
                            break;
                        case "2951_W":
                        case "2951_W_Slot_0":
                            intCommand = 2951;
                            break;
                        case "2952_W_SLOT_0":
                        case "2952_W_SLOT_1":
                            intCommand = 2952;
                            break;
                        case "2953_W":
                            intCommand = 2953;
                            break;
                    }
                }
                if ((arrRespCode[1] == 0 && arrRespCode[2] == 0) || intrespCode == 255)
                    rState = RecordState.Success;
                responseCode = intrespCode;
                // Codes below 128 are device replies, interpreted per command; codes of 128 and
                // above are treated as communication error flags.
                if (intrespCode < 128)

                {
                    strMeassage = CheckDeviceSpecificResponse(currentRecord,
                                                                           out rState,
                                                                           intrespCode, intCommand, resCodeReader,
                                                                           out bWriteProtect);
                }
                else
                {
                    // The label prefix is built first; the switch then appends the text for the
                    // error bits, or clears the whole message when no case matches. For example,
                    // 130 gives 130 & 0x7F = 2, and the case whose constant equals 2 supplies the
                    // text.
                    strMeassage = _strResponseCode + intrespCode + "\n" + _strCommand + intCommand + "\n"
                                  + _strCommunicationErr + "," + _strResponseMessage;

                    // The low seven bits name the communication error. None set is reported as
                    // success with the "error not identified" text; more than one gives no text.
                    switch (intrespCode & 0x7F)
                    {
                        case Constants.ResponseNull:
                            strMeassage += _strErrorNotIdentified;
                            rState = RecordState.Success;
                            break;
                        case Constants.ResponseUndefined:
                            strMeassage += _strUndefined;
                            rState = RecordState.Error;
                            break;
                        case Constants.ResponseRxbufferoverflow:
                            strMeassage += _strBufferOverflow;
                            rState = RecordState.Error;
                            break;
                        case Constants.ResponseReserved:
                            strMeassage += _strReserved;
                            rState = RecordState.Error;
                            break;
                        case Constants.ResponseChecksumerror:
                            strMeassage += _strCheckSumErr;
                            rState = RecordState.Error;
                            break;
                        case Constants.ResponseFramingerror:
                            strMeassage += _strFramingErr;
                            rState = RecordState.Error;
                            break;
                        case Constants.ResponseOverrunerror:
                            strMeassage += _strOverrunErr;
                            rState = RecordState.Error;
                            break;
                        case Constants.ResponseParityerror:
                            strMeassage += _strParityErr;
                            rState = RecordState.Error;
                            break;
                        default:
                            strMeassage = string.Empty;
                            rState = RecordState.Success;
                            break;
                    }
                }

                // Response code 80 for commands 1, 2, 3, 11 to 16 and 48 is not reported: the
                // message is cleared and the state set to Success, overriding both branches above.
                // CheckDeviceSpecificResponse applies the same rule and also calls DoAction.
                if (intCommand == 1 && intrespCode == 80 || intCommand == 2 && intrespCode == 80 ||
                    intCommand == 3 && intrespCode == 80
                    || intCommand == 11 && intrespCode == 80 || intCommand == 12 && intrespCode ==80
                    ||  intCommand == 13 && intrespCode == 80|| intCommand == 14 && intrespCode == 80 ||
                    intCommand == 15 && intrespCode == 80
                    || intCommand == 16 && intrespCode == 80 || intCommand == 48 && intrespCode == 80)
                {
                    strMeassage = string.Empty;
                    rState = RecordState.Success;
                }

                // Command 41 results are forwarded as self-test texts; they change neither rState
                // nor the message.
                if (intCommand == 41 && intrespCode == 6)
                {
                    if (OnSelfTestCheckSequence != null)
                        OnSelfTestCheckSequence(this, new CustomEventArgs("Field device has malfunctioned due to a hardware error or failure"));
                }

                if (intCommand == 41 && intrespCode == Constants.ResponseAccessrestricted)
                {
                    if (OnSelfTestCheckSequence != null)
                        OnSelfTestCheckSequence(this, new CustomEventArgs("Access restricted"));

                }

                    
                else if (intCommand == 41 && intrespCode == Constants.ResponseOk)
                {
                    if (OnSelfTestCheckSequence != null)
                        OnSelfTestCheckSequence(this, new CustomEventArgs("Self Test Completed"));
                }

                // During the sequence named Download, any error for command 182 is suppressed;
                // this runs after every check above, so it takes precedence over them.
                if (intCommand == 182 && Helper.CurrentSequenceName == "Download")
                {
                    strMeassage = string.Empty;
                    rState = RecordState.Success;
                }

            }


            // Empty unless the state was a communication or integrity error whose reply produced a
            // text.
            return strMeassage;
        }


        /// <summary>
        /// For Handling Response
        /// </summary>
        /// <param name="currentRecord">Current Record</param>
        /// <param name="rState">rState</param>
        /// <param name="intRespCode">intRespCode</param>
        /// <param name="intCommand">intCommand</param>
        /// <param name="resCodeReader">resCodeReader</param>
        /// <param name="bWriteProtect">bWriteProtect</param>
        /// <returns></returns>
        private string CheckDeviceSpecificResponse(DTGRecord currentRecord, out RecordState rState,
                                                          int intRespCode, int intCommand,
                                                          ResponseCodesReader resCodeReader, out bool bWriteProtect)
        {
            bWriteProtect = false;
            string message = string.Empty;

            // Each case sets rState and builds the text. Most of the helper paths also call
            // DoAction with that state themselves, before HandleResponseHart acts on the same
            // state.
            switch (intRespCode)
            {
                // The OK reply returns at once, so the command-specific overrides at the end of
                // this method never run for it.
                case Constants.ResponseOk:
                    rState = RecordState.Success;
                    currentRecord.DoAction(rState);
                    return string.Empty;
                // ResponsePrepareForInvalidSelection builds the text, plus an extra line for
                // command 168.
                case Constants.ResponseInvalidselection:
                    message = ResponsePrepareForInvalidSelection(currentRecord, out rState, intRespCode, intCommand, resCodeReader);
                    break;
                case Constants.ResponsePassedparameterhigh:
                case Constants.ResponsePassedparameterlow:
                case Constants.ResponseToofewdata:
                case Constants.ResponseWriteprotect:
                case 8:
                case 13:
                case Constants.ResponseInvalidunits:
                case Constants.ResponseInvalidSpan:
                   
                    // Only these codes set bWriteProtect; codes 9 to 12 and 14 below build the
                    // same text without it.
                    bWriteProtect = true;
                    message = _strResponseCode + intRespCode + "\n" + _strCommand + intCommand + "\n"
                              + _strResponseMessage + resCodeReader.GetDescription(intCommand, intRespCode);

                    rState = RecordState.Error;
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                case 14:
                    message = _strResponseCode + intRespCode + "\n" + _strCommand + intCommand + "\n"
                              + _strResponseMessage + resCodeReader.GetDescription(intCommand, intRespCode);
                    rState = RecordState.Error;
                    break;
                case Constants.ResponseAccessrestricted:
                    message = ResponsePrepareAccessResstricted(currentRecord, out rState, intRespCode, intCommand, resCodeReader);
                    break;
                // A busy reply builds no message; ResponseDeviceBusy chooses between a retry and
                // Error from the shared counter.
                case Constants.ResponseDevicebusy:
                    message = string.Empty;
                    ResponseDeviceBusy(currentRecord, intRespCode, out rState);
                    break;
                default:
                    message = PrepareDefaultResponse(currentRecord, out rState, intRespCode, intCommand, resCodeReader);
                    break;

            }

            // Command 194 with an invalid selection is accepted: the record, already set to Error
            // by ResponsePrepareForInvalidSelection, is then set to Success and the text is
            // dropped.
            if (intCommand == 194 && intRespCode == Constants.ResponseInvalidselection)
            {
                rState = RecordState.Success;
                currentRecord.DoAction(rState);
                message = string.Empty;
                
            }
            // && binds tighter than ||, so commands 1 and 3 with code 8 are accepted only when the
            // looked-up description contains Update Failure, while command 2 with code 8 is always
            // accepted; bWriteProtect stays true from the case above.
            if (intCommand == 3 && intRespCode == 8 && message.Contains("Update Failure") || (intCommand == 1 && intRespCode == 8 && message.Contains("Update Failure"))|| (intCommand == 2 && intRespCode == 8))
            {
                rState = RecordState.Success;
                currentRecord.DoAction(rState);
                message = string.Empty;

            }
            // The same code-80 rule as in ResponseHart; here the record is also set to Success
            // directly.
            if (intCommand == 1 && intRespCode == 80 || intCommand == 2 && intRespCode == 80 ||
                   intCommand == 3 && intRespCode == 80
                   || intCommand == 11 && intRespCode == 80 || intCommand == 12 && intRespCode == 80
                   || intCommand == 13 && intRespCode == 80 || intCommand == 14 && intRespCode == 80 ||
                   intCommand == 15 && intRespCode == 80
                   || intCommand == 16 && intRespCode == 80 || intCommand == 48 && intRespCode == 80)
            {
                rState = RecordState.Success;
                currentRecord.DoAction(rState);
                message = string.Empty;

            }

           
            return message;

        }

        /// <summary>
        /// Handles the device busy response
        /// </summary>
        /// <param name="currentRecord">DTGRecord which needs this response</param>
        /// <param name="intRespCode">Response code of the record</param>
        /// <param name="rState">Output state of the record</param>
        private void ResponseDeviceBusy(DTGRecord currentRecord, int intRespCode, out RecordState rState)
        {
            // One counter serves all records. It is reset only by a non-failed record's reply in
            // HandleResponseHart, by the access-restricted, invalid-selection and default helpers,
            // and here. Trace: the first, second and third busy replies give 1, 2 and 3 with
            // ForceExecute; the fourth gives 4 > 3, resets to 0 and ends in Error.
            _intRetryCount = _intRetryCount + 1;
            if (_intRetryCount > 3)
            {
                _intRetryCount = 0;
                rState = RecordState.Error;
                DebugTrace.LogError("Alex ResponseDeviceBusy Method ", " Inside Device Busy:" + currentRecord.Identifier); 
               currentRecord.DoAction(rState);
            }

            else rState = RecordState.ForceExecute;
        }

        /// <summary>
        /// Prepares the access restricted response
        /// </summary>
        /// <param name="currentRecord">DTGRecord which needs this response</param>
        /// <param name="intCommand">Command number fo built up check</param>
        /// <param name="rState">Output state of the record</param>
        /// <returns>Response String</returns>
        private string ResponsePrepareAccessResstricted(DTGRecord currentRecord, out RecordState rState,
                                                        int intRespCode, int intCommand, ResponseCodesReader resCodeReader)
        {
            // Builds the standard text plus a login hint, then cancels the running sequence and
            // sets the record to Error itself before returning the text.
            string message = _strResponseCode + intRespCode + "\n" + _strCommand + intCommand + "\n"
                      + _strResponseMessage + resCodeReader.GetDescription(intCommand, intRespCode);
            message += " Please login as Service to download values";
            _intRetryCount = 0;
            rState = RecordState.Error;
            DebugTrace.LogError("Alex ResponsePrepareAccessResstricted Method ", " Inside ResponsePrepareAccessResstricted:" + currentRecord.Identifier);
            AbortSequenceForRecord(intRespCode, currentRecord.Identifier);
            currentRecord.DoAction(rState);

            return message;
        }

        private string ResponsePrepareForInvalidSelection(DTGRecord currentRecord, out RecordState rState,
                                                      int intRespCode, int intCommand, ResponseCodesReader resCodeReader)
        {
            // Same text layout as the other helpers; only command 168 gets the extra password
            // sentence. The record is set to Error here, before CheckDeviceSpecificResponse may
            // override it for command 194.
            string message = _strResponseCode + intRespCode + "\n" + _strCommand + intCommand + "\n"
                      + _strResponseMessage + resCodeReader.GetDescription(intCommand, intRespCode);
            if (intCommand == 168 && intRespCode == Constants.ResponseInvalidselection)
            message += ". Invalid Password. Please try again .";
            _intRetryCount = 0;
            rState = RecordState.Error;
            DebugTrace.LogError("Alex ResponsePrepareAccessResstricted Method ", " Inside ResponsePrepareAccessResstricted:" + currentRecord.Identifier);
            currentRecord.DoAction(rState);
        

            return message;
        }
        /// <summary>
        /// Prepares the default response for unknow response codes
        /// </summary>
        /// <param name="currentRecord">DTGRecord which needs this response</param>
        /// <param name="intCommand">Command number fo built up check</param>
        /// <param name="rState">Output state of the record</param>
        /// <param name="resCodeReader">Reads the response codes from the XML file</param>
        /// <returns>Response String</returns>
        private string PrepareDefaultResponse(DTGRecord currentRecord, out RecordState rState, int intRespCode,
                                              int intCommand, ResponseCodesReader resCodeReader)
        {
            // Used for every device code without its own case. When ResponseCodesReader has no
            // entry for the command or the code, GetDescription returns empty text, so the message
            // ends at the response-message label.
            string message = _strResponseCode + intRespCode + "\n" + _strCommand + intCommand + "\n"
                      + _strResponseMessage + resCodeReader.GetDescription(intCommand, intRespCode);

            // Numbers are formatted with the view's frame culture, the same culture GetDescription
            // uses to build its lookup keys.
            DebugTrace.LogError("Record Manager", "Command:" + intCommand.ToString(Helper.AlwaysView.CurrentFrameCulture) + " Response code:" + intRespCode.ToString(Helper.AlwaysView.CurrentFrameCulture) + " Record:" + currentRecord.Identifier);
            _intRetryCount = 0;
            rState = RecordState.Error;
            DebugTrace.LogError("Alex DefaultResposePrepare Method ", " Inside DefaultResposePrepare:" + currentRecord.Identifier);
            
            currentRecord.DoAction(rState);
            return message;
        }

        private void RegisterRecordEvents()
        {
            //Paratmeter are expecting to be in the List..
            List<DTGRecord> lstRecords = _objRecordMgr.FetchAllRegisteredRecords();

            // With no list, no record gets a handler, so no reply will be interpreted; only a
            // trace is left.
            if (lstRecords == null)
            {
                DebugTrace.LogError("RecordManager", "No Record is Registered");
                return;
            }

            foreach (DTGRecord dtgRecord in lstRecords)
            {
                // Each call adds one more subscription per record, so calling Register twice makes
                // every state change be handled twice.
                dtgRecord.RecordStateChanged += record_OnRecordStateChanged;
            }
        }
        #endregion
    }
}
