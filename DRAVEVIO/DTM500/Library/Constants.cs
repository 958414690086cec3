/*
 * Holds shared enums and the Constants class: display and toolbar strings, sizes, numeric handles,
 * resource-style keys and device item names used across the library. PrintGridDocument reads
 * FntGeneral and LinesToprint from here for its font size and page length.
 */
namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The curve behaviour.
    /// </summary>
    public enum EnumCurveBehaviour
    {
        /// <summary>
        /// Without explicit values, the members are numbered 0 to 4 in declaration order, so
        /// reordering them changes their stored values.
        /// </summary>
        MonotonicStrictlyIncreasing,
        MonotonicIncreasing,
        MonotonicStrictlyDecreasing,
        MonotonicDecreasing,
        None
    }

    public enum EnumCurveMode
    {
        /// <summary>
        /// FreeCurveMode is 0 and FixedCurveMode is 1 by declaration order.
        /// </summary>
        FreeCurveMode,
        FixedCurveMode
    }

    public enum EnumFreeCurveStartupMode
    {
        /// <summary>
        /// Manual follows as 1.
        /// </summary>
        Auto = 0,
        Manual
    }

    /// <summary>
    /// Class with constants
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// double.Epsilon is the smallest positive double, about 4.94e-324, not a rounding
        /// tolerance. A difference compared against it passes only when it is zero or next to zero.
        /// </summary>
        public const double Epsilon = double.Epsilon;

        #region "TOOLBAR"
        /// <summary>
        /// Each toolbar image is looked up by one of these exact strings, so renaming one changes
        /// which image is found.
        /// </summary>
        internal const string ImgTodevice = "store values to device";
        internal const string ImgFromdevice = "load values from device";
        internal const string ImgFromfile = "LoadFromCSV";
        internal const string ImgTofile = "SaveToCSV";
        internal const string ImgReset = "device_failure";
        internal const string ImgPrint = "PrintHS";
        internal const string ImgFromdeviceDisable = "ReadDisable";
        internal const string ImgTodeviceDisable = "WriteDisable";
        #endregion //"TOOLBAR"

        #region "CONTROL"
        /// <summary>
        /// String form of a zero value with two decimals.
        /// </summary>
        internal const string InitValue = "0.00";
        internal const string Separator = ";";
        internal const int CtrlWidth = 575;
        internal const int CtrlHeight = 390;
        /// <summary>
        /// A value of 0.005 is kept as a double, so sums of it can carry binary rounding error.
        /// </summary>
        internal const double Step = 0.005;
        internal const int WidthDiff = 7;
        internal const int SeriesLineWidth = 2;
        #endregion //"CONTROL"

        #region "LINEARIZATION_CONSTANTS"
        /// <summary>
        /// The three table actions have the distinct values 0, 1 and 2.
        /// </summary>
        public const int ClearLinearizationTable = 0;
        public const int ReloadLinearizationTable = 1;
        public const int BackupLinearizationTable = 2;
        #endregion //"LINEARIZATION_CONSTANTS"

        #region "HANDLES"
        /// <summary>
        /// The first three handles are far apart from the small handles below, so the two groups
        /// cannot collide. The small handles are distinct but not contiguous: 12 is unused and 25
        /// stands apart.
        /// </summary>
        internal const int HandleX = 100000;
        internal const int HandleY = 200000;
        internal const int HandleValidity = 300000;
        internal const int HandleConnect = 2;
        internal const int HandleUserlevels = 3;
        internal const int HandlePointcount = 4;
        internal const int HandleOperationstate = 25;
        internal const int HandleLinearizationConfigOutputMin = 5;
        internal const int HandleLinearizationConfigOutputMax = 6;
        internal const int HandleLinearizationConfigOutputUnits = 7;
        internal const int HandleLinearizationConfigMode = 8;
        internal const int HandleLinearizationOutputtextvalues = 9;
        internal const int HandleLinearizationTableAction = 10;
        internal const int HandleLinearizationConfigInputUnits = 11;
        internal const int HandleLinearizationConfigClassification = 13;
        internal const int HandleLinearizationInputtextvalues = 14;
        internal const int HandleLinearizationLeveltextvalues = 15;
        internal const int HandleLevelDevicetype = 16;
        internal const int HandleLinearizationValidity = 17;
        internal const int HandleLinearizationDummyOutputUnits = 18;
        #endregion //"HANDLES"

        #region "TOOLBARCONSTANTS"
        /// <summary>
        /// Toolbar item names matched as exact strings.
        /// </summary>
        internal const string ToolbarSave = "Save";
        internal const string ToolbarPrint = "Print";
        internal const string ToolbarLoad = "Load";
        internal const string ToolbarRead = "ReadCurve";
        internal const string ToolbarWrite = "WriteCurve";
        internal const string ToolbarReset = "Reset";
        /// <summary>
        /// Font point sizes. FntGeneral is also the size of PrintGridDocument's print font.
        /// </summary>
        internal const int FntDocname = 20;
        /// <summary>
        /// Point size, because new Font(string, float) measures in points by default.
        /// </summary>
        internal const int FntGeneral = 12;
        /// <summary>
        /// PrintGridDocument breaks a page when its row count on that page goes above this value,
        /// so each page holds 25 rows.
        /// </summary>
        internal const int LinesToprint = 24;
        #endregion //"TOOLBARCONSTANTS"

        #region "LIMITS"
        //Reference limit check constants
        internal const string DtgusercurveNotmonotonicIncr = "DTGUserCurve_NotMonotonic_Incr";
        /// <summary>
        /// Each key pairs with one EnumCurveBehaviour direction. The strict and non-strict forms
        /// are separate keys.
        /// </summary>
        internal const string DtgusercurveNotmonotonicDecr = "DTGUserCurve_NotMonotonic_Decr";
        internal const string DtgusercurveNotmonotonicStrdecr = "DTGUserCurve_NotMonotonic_StrDecr";
        internal const string DtgusercurveNotmonotonicStrincr = "DTGUserCurve_NotMonotonic_StrIncr";
        internal const string DtgusercurveXDupVal = "DTGUserCurve_X_Dup_Val";
        internal const string DtgusercurveYvalueOutLimits = "DTGUserCurve_YValue_Out_Limits";
        internal const string DtgusercurveXvalueOutLimits = "DTGUserCurve_XValue_Out_Limits";
        internal const string DtgusercurveCurveReady = "DTGUserCurve_Curve_Ready";
        internal const string DtgusercurveCurveNotready = "DTGUserCurve_Curve_NotReady";
        #endregion "LIMITS"

        #region "MISC"
        internal const string DtgusercurveLoad = "DTGUserCurve_Load";
        internal const string DtgusercurveSave = "DTGUserCurve_Save";
        internal const string DtgusercurveRead = "DTGUserCurve_Read";
        internal const string DtgusercurveWrite = "DTGUserCurve_Write";
        internal const string DtgusercurveReset = "DTGUserCurve_Reset";
        internal const string DtgusercurvePrint = "DTGUserCurve_Print";
        internal const string DtgusercurveLoadtrend = "DTGUserCurve_LoadTrend";
        internal const string DtgusercurveCsvfiles = "DTGUserCurve_CSVFiles";
        internal const string DtgusercurveSavetrend = "DTGUserCurve_SaveTrend";
        /// <summary>
        /// Unlike the keys around them, these two hold literal display text.
        /// </summary>
        internal const string DtgusercurveXValue = "Input Value";
        internal const string DtgusercurveYValue = "Output Value";
        internal const string DtgusercurveValuegrid = "DTGUserCurve_ValueGrid";
        #endregion //"MISC"



        /// <summary>
        /// Identifier and error keys for file handling, kept apart from the regions above.
        /// </summary>
        internal const string DtgusercurveFileId = "UserCurve";
        internal const string DtgusercurveLoadFileFailed = "DTG_LOAD_FILE_FAILED";
        internal const string DtgusercurveInvalidFile = "DTG_INVALID_FILE";

        #region "USERCURVE DATA"
        /// <summary>
        /// device interface (DTMLIB) linearization output text value item name
        /// </summary>
        internal const string DtgusercurveLinearizationOutputtextvalue = "OutputTextValue";

        /// <summary>
        /// device interface (DTMLIB) linearization action item name
        /// </summary>
        internal const string DtgusercurveLinearizationTableAction = "LinearizationTable_Action";

        /// <summary>
        /// device interface (DTMLIB) linearization config max item name
        /// </summary>
        internal const string DtgusercurveLinearizationConfigOutputMax = "Mapper_LIN_UpperRange";

        /// <summary>
        /// device interface (DTMLIB) linearization config min item name
        /// </summary>
        internal const string DtgusercurveLinearizationConfigOutputMin = "Mapper_LIN_LowerRange";

        /// <summary>
        /// device interface (DTMLIB) linearization config Input units item name
        /// </summary>
        internal const string DtgusercurveLinearizationConfigInputUnits = "LVLMeasurement_Lin_InputUnit_Obj_unit";

        /// <summary>
        /// device interface (DTMLIB) linearization config classification item name
        /// </summary>
        internal const string DtgusercurveLinearizationConfigClassification = "LVLMeasurement_Lin_Classification";

        /// <summary>
        /// device interface (DTMLIB) linearization input text value item name
        /// </summary>
        internal const string DtgusercurveLinearizationInputtextvalue = "InputTextValue";

        /// <summary>
        /// device interface (DTMLIB) linearization config mode item name
        /// </summary>
        internal const string DtgusercurveLinearizationConfigMode = "LVLMeasurement_LIN_Input_Mode";

        ///<summary>
        ///device interface (DTMLib) Level Measurement device value
        ///</summary>
        internal const string DtgusercurveLinearizationLeveltextvalue = "LVLMeasurement_Level_Obj_value";
        #endregion //"USERCURVE DATA"
    }

    /// <summary>
    /// Linearization output classifications.
    /// </summary>
    public enum OutputLinClassification
    {
        /// <summary>
        /// The explicit values are not contiguous: 67 is not a member. Casting any other int still
        /// produces an OutputLinClassification, so callers must check the value.
        /// </summary>
        Flow = 66,
        Volume = 68,
        LengthUnits = 69
    }
}
