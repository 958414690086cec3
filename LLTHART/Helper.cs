using System;
using System.Windows.Forms;
using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    /// <summary>
    /// This class may contain global variables, functions and constants
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// This variable is used for accessing AlwaysView functionality
        /// </summary>

        private static IAlwaysView _objAlwaysView;

        /// <summary>
        /// This variable is used for storing the current easy setup level GUI
        /// </summary>
        private static int _intCurrentEasySetupLevelGui = -1;



        /// <summary>
        /// This variable is used to check the logout possibility from frame
        /// </summary>
        private static bool _canLogOut;


        /// <summary>
        /// This variable is used for storing the current Sequence name
        /// </summary>
        private static string _strCurrentSequenceName;

        /// <summary>
        /// This variable is used for storing the current Record name
        /// </summary>
        private static string _strCurrentRecordName;

        /// <summary>
        /// This variable is used for storing the current Object name
        /// </summary>
        private static string _strCurrentObjectName;

        /// <summary>
        /// The below variable is used for reading message "Response Code:" from the resource
        /// </summary>
        private static string _strResponseCode;

        /// <summary>
        /// The below variable is used for reading message "Response Message:" from the resource
        /// </summary>
        private static string _strResponseMessage;

        /// <summary>
        /// The below variable is used for reading message "Command:" from the resource
        /// </summary>
        private static string _strCommand;

        /// <summary>
        /// The below variable is used for reading message "Error Not Identified." from the resource
        /// </summary>
        private static string _strErrorNotIdentified;

        /// <summary>
        /// The bwlow variable is used for reading message "Response Undefined " from the resource
        /// </summary>
        private static string _strUndefined;

        /// <summary>
        /// The below variable is used for reading message "Response Buffer Overflow" from the resource
        /// </summary>
        private static string _strBufferOverflow;

        /// <summary>
        /// The below variable is used for reading message "Reserved." from the resource
        /// </summary>
        private static string _strReserved;

        /// <summary>
        /// The below variable is used for reading message "CheckSum Error" from the resource
        /// </summary>
        private static string _strCheckSumErr;

        /// <summary>
        /// The below variable is used for reading message "Overrun Error" from the resource
        /// </summary>
        private static string _strOverrunErr;

        /// <summary>
        /// The below variable is used for reading message "Parity Error" from the resource
        /// </summary>
        private static string _strParityErr;

        /// <summary>
        /// The below variable is used for reading message "Framing Error" from the resource
        /// </summary>
        private static string _strFramingErr;

        /// <summary>
        /// The below variable is used for reading message "Communication Error" from the resource
        /// </summary>
        private static string _strCommunicationErr;

        /// <summary>
        /// This variable is used for storing the level type
        /// </summary>
        private static int _intLevelType;

        /// <summary>
        /// This variable is used for storing the FDT manager callback
        /// </summary>
        private static IFDTManagerCallback _objIfdtManagerCallback;

        /// <summary>
        /// This variable retrives the currnet easysetup level gui
        /// </summary>
        public static int EasySetupCurrentLevelGui
        {
            get
            {
                return _intCurrentEasySetupLevelGui;
            }
            set
            {
                _intCurrentEasySetupLevelGui = value;
            }
        }

        /// <summary>
        /// This variable is used for storing the current Always View
        /// </summary>
        public static IAlwaysView AlwaysView
        {
            set
            {
                _objAlwaysView = value;
                // Setting the view reloads every message string, so messages built before a view
                // is set use null text, and each new view replaces all of them.
                LoadResourceStrings();
            }
            get { return _objAlwaysView; }
        }

        /// <summary>
        /// This variable is used for storing the logout possibility
        /// </summary>
        public static bool CanLogOut
        {
            set { _canLogOut = value; }
            get { return _canLogOut; }
        }

        /// <summary>
        /// This variable is used for storing the current Sequence Name
        /// </summary>
        public static string CurrentSequenceName
        {
            set { _strCurrentSequenceName = value; }
            get { return _strCurrentSequenceName; }
        }

        /// <summary>
        /// This variable is used for storing the current Record Name
        /// </summary>
        public static string CurrentRecordName
        {
            set { _strCurrentRecordName = value; }
            get { return _strCurrentRecordName; }
        }

        /// <summary>
        /// This variable is used for storing the current Object Name
        /// </summary>
        public static string CurrentObjectName
        {
            set { _strCurrentObjectName = value; }
            get { return _strCurrentObjectName; }
        }

        /// <summary>
        /// This variable is used for storing the current level type
        /// </summary>
        public static int LevelType
        {
            set { _intLevelType = value; }
            get { return _intLevelType; }
        }

        /// <summary>
        /// This variable is used for storing the FDT manager callback
        /// </summary>
        public static IFDTManagerCallback FdtManagerCallback
        {
            set { _objIfdtManagerCallback = value; }
            get { return _objIfdtManagerCallback; }
        }

        /// <summary>
        /// This function loads all the resource dll strings 
        /// for the HCFCommon objects
        /// </summary>
        private static void LoadResourceStrings()
        {
            // With no view set the strings keep their earlier values, which are null until a view
            // has been set once.
            if (_objAlwaysView != null)
            {
                //Load Response Messages Strings
                _strResponseCode = _objAlwaysView.LoadResString("RECMGR_RESPONSE_CODE");
                _strResponseMessage = _objAlwaysView.LoadResString("RECMGR_RESPONSE_MESSAGE");
                _strCommand = _objAlwaysView.LoadResString("RECMGR_COMMAND");
                _strErrorNotIdentified = _objAlwaysView.LoadResString("RECMGR_RESPONSE_ERRORNOTIDENTIFIED");
                _strUndefined = _objAlwaysView.LoadResString("RECMGR_RESPONSE_UNDEFINED");
                _strBufferOverflow = _objAlwaysView.LoadResString("RECMGR_RESPONSE_BUFFEROVERFLOW");
                _strReserved = _objAlwaysView.LoadResString("RECMGR_RESPONSE_RESERVED");
                _strCheckSumErr = _objAlwaysView.LoadResString("RECMGR_RESPONSE_CHECKSUMERR");
                _strOverrunErr = _objAlwaysView.LoadResString("RECMGR_RESPONSE_OVERRUNERR");
                _strParityErr = _objAlwaysView.LoadResString("RECMGR_RESPONSE_PARITYERR");
                _strFramingErr = _objAlwaysView.LoadResString("RECMGR_RESPONSE_FRAMINGERR");
                _strCommunicationErr = _objAlwaysView.LoadResString("RECMGR_RESPONSE_COMMERR");
            }
        }

        /// <summary>
        /// This function extracts the response code
        /// and returns an appropriate message
        /// </summary>
        public static string HandleResponseHart(DTGRecord currentRecord, RecordState state, ref bool check, ResponseCodesReader resCodeReader, ref RecordState recordState, ref int responseCode)
        {
            // A null record or reader returns an empty message and leaves check, recordState and
            // responseCode as the caller passed them.
            if (currentRecord == null) return string.Empty;
            if (resCodeReader == null) return string.Empty;
            int intCmd;
            int intResCode = 0;
            int[] resonseCommand;
            string errorMsg = string.Empty;
            // Any state other than a read or write error ends here as DTG_READED with check false,
            // an empty message and response code 0.
            recordState = RecordState.DTG_READED;
            check = false;
            if (state == RecordState.DTG_READ_ERROR ||
                state == RecordState.DTG_WRITE_ERROR)
            {
                check = true;
                // The array is read at indexes 0, 1 and 2, so the record must return at least
                // three entries: command, response code, then a further byte.
                resonseCommand = currentRecord.GetRecordResponseCode();
                intCmd = resonseCommand[0];
                intResCode = resonseCommand[1];
                // This state is only provisional: both branches below always assign recordState
                // again.
                if ((resonseCommand[1] == 0 && resonseCommand[2] == 0) || intResCode == 255)
                    recordState = RecordState.DTG_READED;
                // Codes below 128 are handed to the device-specific table; 128 and above are
                // treated as link-level errors.
                if (intResCode < 128)
                {
                    errorMsg = CheckCalibDeviceSpecificResponse(currentRecord, ref recordState, intResCode, intCmd, resCodeReader);
                }
                else
                {
                    // The header text is built first and the switch appends the specific reason to
                    // it, or clears it in the default case.
                    errorMsg = _strResponseCode + intResCode +
                               "\n" + _strCommand + intCmd + "\n" + _strCommunicationErr + "," + _strResponseMessage;

                    // The low seven bits name the communication error; more than one set gives
                    // the default, which drops the message.
                    switch (intResCode & 0x7F)
                    {
                        // Error Not Identified
                        case Constants.ResponseNull:
                            {
                                // Reached for a code of 128 or more with none of the low seven
                                // bits set, that is 0x80.
                                errorMsg = errorMsg + _strErrorNotIdentified;
                                recordState = RecordState.DTG_READED;
                                break;
                            }
                        case Constants.ResponseUndefined:
                            {
                                errorMsg = errorMsg + _strUndefined;
                                recordState = RecordState.DTG_READ;
                                break;
                            }
                        case Constants.ResponseRxbufferoverflow:
                            {
                                errorMsg = errorMsg + _strBufferOverflow;
                                recordState = RecordState.DTG_READ;
                                break;
                            }
                        case Constants.ResponseReserved:
                            {
                                errorMsg = errorMsg + _strReserved;
                                recordState = RecordState.DTG_READ;
                                break;
                            }
                        case Constants.ResponseChecksumerror:
                            {
                                errorMsg = errorMsg + _strCheckSumErr;
                                recordState = RecordState.DTG_READ;
                                break;
                            }
                        case Constants.ResponseFramingerror:
                            {
                                errorMsg = errorMsg + _strFramingErr;
                                recordState = RecordState.DTG_READ;
                                break;
                            }
                        case Constants.ResponseOverrunerror:
                            {
                                errorMsg = errorMsg + _strOverrunErr;
                                recordState = RecordState.DTG_READ;
                                break;
                            }
                        case Constants.ResponseParityerror:
                            {
                                // Reached for 0xC0, where only the parity bit is set.
                                errorMsg = errorMsg + _strParityErr;
                                recordState = RecordState.DTG_READ;
                                break;
                            }
                        default:
                            errorMsg = string.Empty;
                            recordState = RecordState.DTG_READED;
                            break;
                    }

                }

                // do not show message for commands
                if ((resonseCommand[0] == 1 && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 2 && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 3 && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 0xB && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 0xC && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 0xD && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 0xE && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 0xF && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 0x10 && resonseCommand[1] == 0x50) ||
                (resonseCommand[0] == 0x30 && resonseCommand[1] == 0x50))
                {
                    // For these command numbers with response 0x50 the message is dropped and
                    // the record counts as read, whichever branch built it.
                    errorMsg = string.Empty;
                    recordState = RecordState.DTG_READED;
                }
            }
            // Store response code

            responseCode = intResCode;
            // The response code is 0 unless the error branch ran, so callers cannot tell "no
            // error" apart from a record whose response code was 0.
            return errorMsg;
        }

        /// <summary>
        /// This function extracts the response code
        /// and returns an appropriate message for CalibActuator and CalibLLT
        /// </summary>
        /// <param name="currentRecord"></param>
        /// <param name="recordState"></param>
        /// <param name="intRespCode"></param>
        /// <param name="intCommand"></param>
        /// <param name="resCodeReader"></param>
        /// <returns></returns>
        private static string CheckCalibDeviceSpecificResponse(DTGRecord currentRecord, ref RecordState recordState, int intRespCode, int intCommand, ResponseCodesReader resCodeReader)
        {
            // The message stays empty for code 32 and for a success, so the Contains check below
            // never sees null.
            string strErrorMessage = string.Empty;
            switch (intRespCode)
            {
                // Only success fires DoAction on the record; every other code leaves the record
                // untouched here.
                case Constants.ResponseOk:
                    {
                        recordState = RecordState.DTG_READED;
                        currentRecord.DoAction(recordState);
                        return string.Empty;
                    }

                // These codes leave the record in DTG_READ, while code 8 and the default keep
                // DTG_READED with the same message and log.
                case Constants.ResponsePassedparameterhigh:
                case Constants.ResponsePassedparameterlow:
                case Constants.ResponseToofewdata:
                case Constants.ResponseWriteprotect:
                case 9:
                case 10:
                case 11:
                case 12:
                case 14:
                case Constants.ResponseAccessrestricted:
                    {
                        strErrorMessage = _strResponseCode + intRespCode +
                                          "\n" + _strCommand + intCommand + "\n" + _strResponseMessage +
                                          resCodeReader.GetDescription(intCommand, intRespCode);
                        // The log uses the view's culture, so a view must be set before this runs,
                        // or it throws.
                        DebugTrace.LogError("Record Manager", "Command:" + intCommand.ToString(_objAlwaysView.CurrentFrameCulture) + " Response code:" + intRespCode.ToString(_objAlwaysView.CurrentFrameCulture) + " Record:" + currentRecord.Identifier);
                        recordState = RecordState.DTG_READ;
                        break;
                    }
                case 8:
                    {
                        strErrorMessage = _strResponseCode + intRespCode +
                                          "\n" + _strCommand + intCommand + "\n" + _strResponseMessage +
                                          resCodeReader.GetDescription(intCommand, intRespCode);
                        DebugTrace.LogError("Record Manager", "Command:" + intCommand.ToString(_objAlwaysView.CurrentFrameCulture) + " Response code:" + intRespCode.ToString(_objAlwaysView.CurrentFrameCulture) + " Record:" + currentRecord.Identifier);
                        recordState = RecordState.DTG_READED;
                        break;
                    }
                // Code 32 returns an empty message and leaves recordState as the caller set it.
                case Constants.ResponseDevicebusy:
                    {
                        break;
                    }
                default:
                    {
                        strErrorMessage = _strResponseCode + intRespCode +
                                          "\n" + _strCommand + intCommand + "\n" + _strResponseMessage +
                                          resCodeReader.GetDescription(intCommand, intRespCode);
                        DebugTrace.LogError("Record Manager", "Command:" + intCommand.ToString(_objAlwaysView.CurrentFrameCulture) + " Response code:" + intRespCode.ToString(_objAlwaysView.CurrentFrameCulture) + " Record:" + currentRecord.Identifier);
                        recordState = RecordState.DTG_READED;
                        break;
                    }
            }

            // The match is on the English text of the reader's description, so a localized or
            // reworded description stops this suppression from working.
            if (intCommand == 40 && intRespCode == Constants.ResponsePassedparameterlow && strErrorMessage.Contains("Data too small"))
            {
                recordState = RecordState.DTG_READED;
                strErrorMessage = string.Empty;
            }

            return strErrorMessage;
        }

        /// <summary>
        /// To store SVItem objects for specific commissioning sequences
        /// </summary>
        private static DTGSVItems _ObjOperateSvItems;
        /// <summary>
        /// To Set or Get SVI Tem Operate Objects
        /// </summary>
        public static DTGSVItems ObjOperateSvItems
        {
            get { return _ObjOperateSvItems; }
            set { _ObjOperateSvItems = value; }
        }
        
    }
}
