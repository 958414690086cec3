namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Result of a framework call. Success is 0; failures are HRESULT-style.
    /// </summary>
    public enum GeneralCodes
    {
        OK = 0,
        DTG_SUCCESS = 0,
        DTG_ERROR = unchecked((int)0x80004005)
    }

    public enum ViewResult
    {
        OK = 0,
        VIEW_SUCCESS = 0,
        Error = 1,
        VIEW_ERROR = 1
    }

    /// <summary>
    /// State of a record, and the action a listener answers with.
    /// </summary>
    public enum RecordState
    {
        Success,
        Error,
        ForceExecute,
        CommunicationError,
        IntegrityCheckError,
        STOP_REQUEST,
        DTG_READ,
        DTG_READED,
        DTG_READ_ERROR,
        DTG_WRITE_ERROR
    }

    /// <summary>
    /// State of a sequence, and the action asked of it.
    /// </summary>
    public enum Sequence
    {
        Inactive,
        Active,
        NoMessage,
        Start,
        Cancel,
        Ready,
        Run,
        ActiveRead,
        ActiveWrite,
        Complete
    }

    public enum Severity
    {
        Debug,
        Error,
        Exception,
        Failure,
        BUG,
        SeverityWarning,
        SeverityError,
        SeverityCritical
    }

    /// <summary>
    /// User level, the value of &amp;&amp;private&amp;&amp;UserLevel.
    /// </summary>
    public enum SV4USER
    {
        SV4USER_OPERATOR = 1,
        SV4USER_MAINTENANCE = 2,
        SV4USER_SPECIALIST = 3,
        SV4USER_PLANNINGENGINEER = 4,
        SV4USER_ADMINISTRATOR = 5
    }

    /// <summary>
    /// Connection state, the value of &amp;&amp;private&amp;&amp;Connect.
    /// </summary>
    public enum ConnectState
    {
        Disconnected = 0,
        Connected = 1,
        ecsConnectOnline = 1
    }

    /// <summary>
    /// The same numbering as ConnectState.
    /// </summary>
    public enum ConnectStates
    {
        Disconnected = 0,
        Connected = 1
    }

    /// <summary>
    /// Data types of items. The dt and T_ spellings name the same types.
    /// </summary>
    public enum DataTypeId
    {
        T_INTEGER = 1,
        dtEnum = 1,
        T_FLOAT = 2,
        dtFloat = 2,
        T_STRING = 3,
        dtString = 3,
        dtAscii = 3,
        T_HART_DATE = 4,
        dtTime = 4,
        T_OCTETS = 5,
        dtUint8Array = 5,
        T_BOOLEAN = 6,
        T_LONG = 7,
        T_WORD = 8,
        T_STRING_ARRAY = 9
    }

    public enum DTGSVItemType
    {
        NonEasySetup,
        dtgCmdOnlyParameter,
        enmRecord,
        enmSequence
    }

    public enum DataState
    {
        NotApplicable
    }

    public enum MenuType
    {
        MenuHolder,
        MenuItem,
        MenuItemNotTransparent
    }

    public enum ItemListtype
    {
        NormalSequence,
        OtherSequence
    }

    public enum SequenceType
    {
        READ_ONLY
    }

    public enum SingleDataAccessType
    {
        ReadSeparatorParameters,
        WriteSeparatorParameters,
        ReadUAL_LDLParameters,
        WriteUAL_LDLParameters
    }

    public enum DatasetComparisonStatusFlag
    {
        DatasetIdentical,
        DatasetDifferent
    }

    public enum DeviceStatusFlag
    {
        OnlineDeviceIdentical,
        DeviceError
    }

    public enum OnlineParameterizeRequest
    {
        Upload,
        Download,
        Cancel
    }

    public enum ResponsibleForUploadDownload
    {
        UploadDownloadHandlingByApplet
    }

    public enum enmStatusType
    {
        LTDTM,
        Observe
    }

    /// <summary>
    /// HART unit codes: UnitNN is code NN.
    /// </summary>
    public enum DTMUnits
    {
        Unit15 = 15, Unit16 = 16, Unit17 = 17, Unit18 = 18, Unit19 = 19, Unit22 = 22, Unit23 = 23, Unit24 = 24,
        Unit25 = 25, Unit26 = 26, Unit27 = 27, Unit29 = 29, Unit30 = 30, Unit31 = 31, Unit32 = 32, Unit33 = 33,
        Unit40 = 40, Unit41 = 41, Unit42 = 42, Unit43 = 43, Unit44 = 44, Unit45 = 45, Unit46 = 46, Unit47 = 47,
        Unit48 = 48, Unit49 = 49, Unit110 = 110, Unit111 = 111, Unit112 = 112, Unit113 = 113, Unit121 = 121,
        Unit122 = 122, Unit123 = 123, Unit124 = 124, Unit130 = 130, Unit131 = 131, Unit132 = 132, Unit133 = 133,
        Unit134 = 134, Unit135 = 135, Unit136 = 136, Unit137 = 137, Unit138 = 138, Unit235 = 235, Unit236 = 236,
        Unit242 = 242, Unit247 = 247, Unit248 = 248
    }

    /// <summary>
    /// User-data tags of item registrations; they follow the HANDLES table of Constants.
    /// </summary>
    public enum SV4EventArgs
    {
        OnConnectStatusChanged = 2,
        OnUserLevelChanged = 3,
        BeforeOperationFinished = 4,
        AfterOperationStateReading = 25
    }

    public enum TableCommunicationItems
    {
        TabActNo = 4,
        UICOutputMinUIC = 5,
        UICOutputMaxUIC = 6,
        UICSchematicUnit = 7,
        UICDisplayMode = 8,
        UICTextValue = 9,
        UICAction = 10,
        UICInputUnit = 11,
        UICClassification = 13,
        UICInputTextValue = 14,
        UICLevelTextValue = 15,
        UICLevelDeviceType = 16,
        UICValiditytextvalue = 17,
        ValidityPoint = 17
    }

    public enum SV4Operation
    {
        OP_STATE_FNC_READ_PAGE = 14
    }

    /// <summary>
    /// Column of a table row: 0 X, 1 Y and 2 validity.
    /// </summary>
    public enum Points
    {
        X = 0,
        Y = 1,
        Valid = 2
    }

    public enum ComboParameterIcon
    {
        Default,
        Halo
    }

    public enum ChkParameterIcon
    {
        Default,
        Halo
    }

    public enum ParameterIcon
    {
        Default,
        Halo
    }
}
