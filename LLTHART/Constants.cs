/*
 * Holds the compile-time values the LLT HART code shares: HART response codes and communication
 * status bits, string keys for menus, sequences, graph series and device variables, integer unit
 * codes, length and flow conversion factors, help topic IDs and menu-state bit masks. Nothing here
 * runs or keeps state. Other code compares replies against the codes, looks items up by the string
 * keys and multiplies or divides readings by the factors. Every member is const, so C# copies its
 * value into each place that uses it, and a changed public value reaches another assembly only
 * after that assembly is rebuilt. Several names share one value, which matters wherever they serve
 * as switch labels or dictionary keys.
 */
using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    /// <summary>
    /// LLT device Constants are defined here since they were used in different classes.
    /// </summary>
    public static class Constants
    {
        #region HART_Constants

        /// <summary>
        /// HART Device revision
        /// </summary>
        public const string DevHartrevision = "Hart_univCmdRev";
        /// <summary>
        /// Response code values
        /// </summary>
        internal const int ResponseOk = 0;
        /// <summary>
        /// Command response codes. The values are not contiguous (1, 6, 15 and 17 are among those
        /// absent), so a range test cannot stand in for comparing against the named codes.
        /// </summary>
        internal const int ResponseInvalidselection = 2;
        internal const int ResponsePassedparameterhigh = 3;
        internal const int ResponsePassedparameterlow = 4;
        internal const int ResponseToofewdata = 5;
        internal const int ResponseWriteprotect = 7;
        internal const int ResponseWarnSetToNearestValue = 8;
        /// <summary>
        /// ResponseLrvhighCmd35 and ResponseIncorrectLoopCorrunet both equal 9, so the value alone
        /// cannot tell them apart. C# also rejects both as case labels in one switch.
        /// </summary>
        internal const int ResponseLrvhighCmd35 = 9;
        internal const int ResponseIncorrectLoopCorrunet = 9;
        internal const int ResponseLrvlow = 10;
        internal const int ResponseUrhigh = 11;
        internal const int ResponseUrvlowCmd35 = 12;
        internal const int ResponseUpperLowerRangeOutOfLim = 13;
        internal const int ResponseWarnSpantoosmall = 14;
        internal const int ResponseAccessrestricted = 16;
        internal const int ResponseInvalidunits = 18;
        internal const int ResponseInvalidSpan = 29;
        internal const int ResponseDevicebusy = 32;
        /// <summary>
        /// Comparing against this float zero is exact, so a coefficient of 1e-7f does not count as
        /// zero.
        /// </summary>
        internal const float CoefficientsZero = 0.0f;

        /// <summary>
        /// Response code device status flags
        /// </summary>
        internal const int ResponseNull = 0;
        /// <summary>
        /// Communication status bits: every value from 1 up is a distinct power of two, so several
        /// can be set in one byte and each is tested with a bitwise AND, while ResponseNull (0)
        /// means no bit is set. Example: a status of 24 is 8 | 16, so both 24 &amp;
        /// ResponseChecksumerror and 24 &amp; ResponseFramingerror are non-zero, while 24 &amp;
        /// ResponseParityerror (64) is 0.
        /// </summary>
        internal const int ResponseUndefined = 1;
        /// <summary>
        /// ResponseRxbufferoverflow shares the value 2 with the response code
        /// ResponseInvalidselection, and ResponseNull shares 0 with ResponseOk. A raw 2 therefore
        /// only has a meaning once it is known whether it came from the status bits or the response
        /// code.
        /// </summary>
        internal const int ResponseRxbufferoverflow = 2;
        internal const int ResponseReserved = 4;
        internal const int ResponseChecksumerror = 8;
        internal const int ResponseFramingerror = 16;
        internal const int ResponseOverrunerror = 32;
        internal const int ResponseParityerror = 64;
        
        #endregion
        #region Menu_Constants
        /// <summary>
        /// Menu item RESET Constants.
        /// </summary>
        public const string MenuExtras = "Resets";

        /// <summary>
        /// It restricts the User name and password context menu item.
        /// </summary>
        public const string PrivateMenustateConnect = "&&Menu_State&&Connect";
        #endregion
        #region Generic_constants

        /// <summary>
        /// Chart Constants
        /// </summary>
        public const int BarGraph = 1;
        /// <summary>
        /// Chart selectors start at 1, so an int left at its default of 0 matches no chart type.
        /// </summary>
        public const int AnalogGraph = 2;
        public const int DigitalGraph = 3;

        /// <summary>
        /// Graph Constants
        /// </summary>
        public const string OrderPv = "Mapper_PV";
        /// <summary>
        /// OrderPv holds the same text as SvdPrimaryValue, so the PV graph series and the primary
        /// value variable use one string key.
        /// </summary>
        public const string OrderSv = "Mapper_SV";
        public const string OrderTv = "Mapper_TV";
        public const string OrderQv = "Mapper_QV";
        public const string OrderCurrentMa = "DTM";
        public const string OrderCurrentPercentage = "Output current[%]";

        /// <summary>
        /// DTM Name for LLT
        /// </summary>
        public const string DtmName = "DRAVEVIO DTM LLT100";
        /// <summary>
        /// DTM resource Name Space
        /// </summary>
        internal const string ResourceNameSpace = "DRAVEVIO DTM LLT HART Resources";
        /// <summary>
        /// Length of enum
        /// </summary>
        public const int EnumTobePresent = 255;

        /// <summary>
        /// Sequence Constants
        /// </summary>
        public const string SequenceStateUpload = "&&Sequence_State&&Upload";
        /// <summary>
        /// Menu-state keys are the &amp;&amp;Menu_State&amp;&amp; prefix followed by a menu name.
        /// MenuStateeasysetup ends in EasySetUp, the same text as MenuEasySetup, and
        /// PrivateMenustateConnect ends in Connect, like MenuConnect.
        /// </summary>
        internal const string MenuStateeasysetup = "&&Menu_State&&EasySetUp";

        #endregion
        #region Menu_Constants

        /// <summary>
        /// Menu Identifiers, these are all the identifiers defined in the dla file.
        /// </summary>
        public const string MenuConnect = "Connect";
        /// <summary>
        /// Some identifiers are cased unusually (EasySetUp, LoadFromDataBase). A default
        /// string.Equals or == comparison is case-sensitive and treats any other casing as a
        /// different identifier.
        /// </summary>
        public const string MenuDisconnect = "Disconnect";
        public const string MenuMainOperation = "MainOperation";
        public const string MenuParameterize = "Parameterize";
        public const string MenuEasySetup = "EasySetUp";
        public const string MenuOperate = "Operate";
        public const string MenuCalibration = "Calibration";
        public const string MenuDiagnosis = "Diagnosis";
        public const string MenuSimulation = "Simulation";
        public const string MenuIdentification = "Identification";
        public const string MenuAbout = "About";
        public const string MenuPrint = "Print";

        /// <summary>
        /// Menu identifiers for context menu items
        /// </summary>
        public const string MenuMenusetslaveaddr = "MenuSetSlaveAddr";

        /// <summary>
        /// Menu identifiers for context menu items
        /// </summary>
        public const string MenuLoadfromdevice = "LoadFromDevice";
        /// <summary>
        /// Menu identifiers for context menu items
        /// </summary>
        public const string MenuSavetodevice = "SaveToDevice";
        /// <summary>
        /// Menu identifiers for context menu items
        /// </summary>
        public const string MenuLoadfromdatabase = "LoadFromDataBase";
        /// <summary>
        /// Menu identifiers for context menu items
        /// </summary>
        public const string MenuSavetodatabase = "SaveToDataBase"; 
        #endregion
        #region Sequence_Constants

        /// <summary>
        /// sequence String Constants used in Level
        /// </summary>
        public const string SeqSelfTest = "Seq_Self_Test";
        /// <summary>
        /// A check for the Seq_ prefix does not catch every sequence name in this class:
        /// UploadUserCurve and Parameterize_Upload, for example, have no such prefix.
        /// </summary>
        public const string SeqSetRange = "Seq_Set_Range";

        public const string SeqResetDactrim = "Seq_Reset_DACTrim";
        public const string SeqLogOutServiceCode = "Seq_Log_Out_Service_Code";
        public const string SeqLoginAccessLvl = "Seq_Log_In_Access_Lvl";
        public const string SeqChangePasswdStandard = "Seq_Change_Password_Standard";
        public const string SeqChangePasswdAdvanced = "Seq_Change_Password_Advanced";
        public const string SeqResetPswd = "Seq_Reset_Pswd"; 
        #endregion

        #region Svd_tags

        /// <summary>
        /// LLT100 SVDs
        /// </summary>
        internal const int SvdgroupSingledataaccess = 5;
        /// <summary>
        /// List of SVID's
        /// </summary>
        public const string SvdDeviceId = "DEVICE_ID";
        /// <summary>
        /// The variable keys mix upper-case (DEVICE_ID, TAG), camel-case (mfrId, longTag) and
        /// prefixed (Mapper_PV_LowerRange) forms. Each must be used exactly as written.
        /// </summary>
        public const string SvdDeviceIdDisplay = "DEVICE_ID_DISPLAY";
        public const string SvdMfrId = "mfrId";
        public const string SvdMfrDeviceType = "mfrDeviceType";
        public const string SvdTag = "TAG";
        public const string SvdLongtag = "longTag";
        public const string SvdDescriptor = "descriptor";
        public const string SvdPvrangelowlimit = "Mapper_PV_LowerRange";
        public const string SvdPvrangehilimit = "Mapper_PV_UpperRange";
        public const string SvdDamping = "damping";
        public const string SvdSvunit = "svUnit";
        public const string SvdTvunit = "tvUnit";
        public const string SvdQvunit = "qvUnit";
        /// <summary>
        /// SvdPvunit (primaryValueUnit) and SvdPvUnit (Mapper_PV_Unit) have names that differ only
        /// in the case of one letter, yet they hold different keys. Picking the wrong one addresses
        /// a different variable.
        /// </summary>
        public const string SvdPvunit = "primaryValueUnit";
        public const string SvdPvunitSeq = "primaryValueUnit_seq";
        public const string SvdSensorHilimit = "sensorLimit_hiLim";
        public const string SvdSensorUnits = "sensorUnits";
        public const string SvdSensorLowlimit = "sensorLimit_loLim";
        public const string SvdMinSpan = "minSpan";
        /// <summary>
        /// SvdIdentifyDevrev (Hart_transSpecRev) and DevHartrevision (Hart_univCmdRev) are
        /// different keys even though both concern revisions.
        /// </summary>
        public const string SvdIdentifyDevrev = "Hart_transSpecRev";
        
        public const string SvdInstallDate = "deviceInstallDate";
        public const string SvdFinalAssemblyNumber = "finalAssyNumber";
        public const string SvdHwrevisiontext = "hardwareRevisionHART";
        public const string SvdSwrevisiontext = "softwareRevisionHART";
        public const string SvdDeviceserialnumbertext = "sensorSerialNumber";
        public const string SvdFixedoutputvalue = "Current_Out_actualOutputValue";
        public const string SvdTrimdaclowerendpoint = "Current_Out_actualOutput_Simulation_Value";
        public const string SvdPollAddr = "pollAddr";
        public const string SvdIdentPollAddr = "IdenPollAddr";
        public const string SvdPrimaryValue = "Mapper_PV";
        public const string SvdLevelUnit = "LVLMeasurement_Level_Obj_unit";


        //Length unit

        public const int LengthUnit44Feet= 44 ;
        /// <summary>
        /// Feet through Milimeter, further down, repeat these five values, so both sets of names
        /// compare equal to the same unit value. The codes skip 46, which Bls uses among the volume
        /// codes.
        /// </summary>
        public const int LengthUnit45Meter = 45;
        public const int LengthUnit47Inch = 47;
        public const int LengthUnit48Centimeter = 48;
        public const int LengthUnit49Millimeter = 49;

        /// <summary>
        /// Temperature information.
        /// </summary>
        public const string SvdTempUnit = "LVLMeasurement_T_Obj_unit";

        public const int Feet = 44;
        public const int Meter = 45;
        public const int Inch = 47;
        public const int Centimeter = 48;
        public const int Milimeter = 49;

        /// <summary>
        /// TemperatureCelcius and TemperatureFahrenheit equal the public TemperatureDegc and
        /// TemperatureDegf (32 and 33) declared later; these two are only visible inside the
        /// assembly.
        /// </summary>
        internal const int TemperatureCelcius = 32;
        internal const int TemperatureFahrenheit = 33;

        /// <summary>
        /// Linearzation table identification.
        /// </summary>
        public const string SvdLinUnit = "Mapper_PV_RangeUnit";
        /// <summary>
        /// SvdLinUnit, SvdMapperLinUnit and SvdPvUnit are three separate keys, not aliases of one
        /// another.
        /// </summary>
        public const string SvdMapperLinUnit = "Mapper_LIN_Units";
        public const string SvdPvUnit = "Mapper_PV_Unit";
        /// <summary>
        /// This constant shares its name with the LinClassification enum (Level = 69, Volume = 68)
        /// in the same namespace. Inside this class the simple name binds to the constant, so code
        /// here must write LLTHART.LinClassification to reach the enum.
        /// </summary>
        public const string LinClassification = "LVLMeasurement_Lin_Classification";

       
        /// <summary>
        /// Trend Information.
        /// </summary>
        public const string CurrentMinlimit = "&&CurrentLimitMin&&";
        /// <summary>
        /// CurrentMinlimit, above, holds the same text as Minlimit further down.
        /// </summary>
        public const string SvdSvrangeLowlimitTrend = "svRange_loLimTrendlimit";
        public const string SvdSvrangeHighlimitTrend = "svRange_hiLimTrendlimit";
        public const string SvdPvrangeLowlimitTrend = "pvRange_loLimTrendlimit";
        public const string SvdPvrangeHighlimitTrend = "pvRange_hiLimTrendlimit";
        /// <summary>
        /// LLT100 Sequence Names
        /// </summary>

        public const string SeqUploadUsercurve = "UploadUserCurve";
        /// <summary>
        /// The two user-curve transfer names have no Seq_ prefix, unlike
        /// SeqUsercurveLinearizationPoint and SeqUsercurveTableAction.
        /// </summary>
        public const string SeqDownloadUsercurve = "DownloadUserCurve";
        public const string SeqUsercurveLinearizationPoint = "Seq_Write_Linearization_Point";
        public const string SeqUsercurveTableAction = "Seq_LinearizationTable_Action";
        /// <summary>
        /// Linearization svd
        /// </summary>
        public const string SvdLinearizationTableAction = "LinearizationTable_Action";
        /// <summary>
        /// One linearisation point is held in three keys: an input value, an output value and a
        /// validity value. SvdLinearizationTableAction is the variable key, and
        /// SeqUsercurveTableAction is the same text with a Seq_ prefix.
        /// </summary>
        public const string SvdLinearizationInputvalue = "Linearizationpoint_InputValue";
        public const string SvdLinearizationOutputvalue = "Linearizationpoint_OutputValue";
        public const string SvdLinearizationValidvalue = "Validitypoint";
        public const string SvdLinearizationMode = "LVLMeasurement_LIN_Input_Mode";

        /// <summary>
        /// CONSTANTS
        /// </summary>
        public const int TemperatureDegc = 32;
        public const int TemperatureDegf = 33;

        /// <summary>
        /// LengthUnit57Perc lies outside the 44–49 span of the length codes, so a range test for
        /// length units excludes it.
        /// </summary>
        public const int LengthUnit57Perc = 57;
     
        /// <summary>
        /// Feet to  others
        /// </summary>
        internal const double Feettometer = 0.3048;
        /// <summary>
        /// Each factor is a multiplier: a value in the first unit times the factor gives the second
        /// unit. Example: 10 ft × Feettometer 0.3048 = 3.048 m, and 3.048 m × Metertofeet 3.2808399
        /// gives 10.0000000152, not exactly 10, because the reverse factor is rounded.
        /// </summary>
        internal const int Feettoinch = 12;
        internal const double Feettocm = 30.48;
        internal const double Feettomm = 304.8;
        /// <summary>
        /// meter to  others
        /// </summary>
        internal const double Metertofeet = 3.2808399;
        internal const double Metertoinch = 39.3700787;
        /// <summary>
        /// Feettoinch, Metertocm, Metertomm and Cmtomm are int. With a double operand the result is
        /// a double, but int division by them truncates: 150 / Metertocm is 1, not 1.5.
        /// </summary>
        internal const int Metertocm = 100;
        internal const int Metertomm = 1000;
        /// <summary>
        /// inch to other
        /// </summary>
        internal const double Inchtofeet = 0.0833333333;
        /// <summary>
        /// Inchtofeet, just above, is 1/12 cut to ten decimals. So 12 in × 0.0833333333 =
        /// 0.9999999996 ft, and an exact equality test against 1 fails.
        /// </summary>
        internal const double Inchtometer = 0.0254;
        internal const double Inchtocm = 2.54;
        /// <summary>
        /// cm to others
        /// </summary>
        internal const double Cmtofeet = 0.032808399;
        /// <summary>
        /// Cmtofeet is Metertofeet ÷ 100, and Mmtofeet is Metertofeet ÷ 1000, so all three carry
        /// the same rounding. For example, 30.48 cm × 0.032808399 = 1.00000000152 ft.
        /// </summary>
        internal const double Cmtometer = 0.01;
        internal const double Cmtoinch = 0.393700787;
        internal const int Cmtomm = 10;
        /// <summary>
        /// mm to others
        /// </summary>
        internal const double Mmtofeet = 0.0032808399;
        internal const double Mmtometer = 0.001;
        internal const double Mmtoinch = 0.0393700787;
        internal const double Mmtocm = 0.1;
        /// <summary>
        /// inch to mm
        /// </summary>
        internal const double Inchtomm = 25.4;
        #region flowunits

        #region Units

        #region FPS

        //SI Unit International Unit
        public const int CubicMeter = 43;
        /// <summary>
        /// Volume unit codes. The values are all distinct and none collides with the length codes
        /// 44–49 or with 57, so they can share one switch with those codes.
        /// </summary>
        public const int Liter = 41;
        public const int CubicFeet = 112;

        //Imperial Unit
        public const int Hectoliter = 236;
        public const int ImperialGallon = 42;

        //US Unit
        public const int UsGallon = 40;
        public const int Bls = 46;//Petroleum unit
        public const int Bushels = 110;//Dry unit
        public const int Megaliter = 247;
        public const int Mugal = 248;
        public const int CubicYard = 111;
        public const int CubicInch = 113;

        //Other Units
        public const int LiqBarrel = 124;


        //Feet 3 PER MIN
        internal const int Feet3PerMin = 15;
        //Galons P Min
        internal const int GalonPerMin = 16;
        //lITER P MIN
        internal const int LiterPerMin = 17;
        //Imperial gallon p min
        internal const int ImpgalonPerMin = 18;
        // Meter cube per Hour
        internal const int Meter3PerHour = 19;

        //Galon per second
        internal const int GalonPerSecond = 22;

        //Mega Galon per day
        internal const int MegaGalonPerDay = 23;

        //Liter per second
        internal const int LiterPerSecond = 24;

        //Mega Liter per day
        internal const int MegaLiterPerDay = 25;

        //Feet cube per sec
        internal const int Feet3PerSecond = 26;

        // feet cube per day
        internal const int Feet3PerDay = 27;

        //Meter per day
        internal const int Meter3PerDay = 29;
        //Imp gallon per hour
        internal const int ImpgalonPerHour = 30;
        //Imp gall per day
        internal const int ImpgalonPerDay = 31;

        //Normal Meter cube per Hour
        internal const int Meter3PerHourNormal = 121;
        //Normal Liter p Hour
        internal const int LiterPerHourNormal = 122;
        //normal standard cubic feet per minute
        internal const int StandardCubicFeetPerMinute = 123;


        //Feet3 Per hr hour
        internal const int Feet3PerHour = 130;

        //Meter 3 Per minute
        internal const int Meter3PerMin = 131;

        //Bbl per sec
        internal const int BblPerSecond = 132;

        //Bbl per min
        internal const int BblPerMin = 133;

        //Bbl per hour
        internal const int BblPerHour = 134;

        //Bbl per day
        internal const int BblPerDay = 135;

        //GallonPerHour
        internal const int GalonPerHour = 136;

        //Imp Gallon per sec
        internal const int ImpgalonPerSecond = 137;

        //Liter per hour
        internal const int LiterPerHour = 138;

        //Gallon per day
        internal const int GalonPerDay = 235;

        //Megafeet3 per day
        internal const int MegaFeet3PerDay = 242;



        /// <summary>
        /// Each flow factor is how many of the named unit make up one cubic metre per second.
        /// Converting from m³/s multiplies by the factor, and converting to m³/s divides by it.
        /// Example: 0.5 m³/s × Litpermintom3Persec 60000 = 30000 L/min, and 30000 ÷ 60000 = 0.5.
        /// Meter3Perhourtom3Persec is 3600 because an hour has 3600 seconds.
        /// </summary>
        internal const double Feet3Permintom3Persec = 2118.879;
        /// <summary>
        /// The factors agree with one another through time: Galpermintom3Persec 15850.32 is 60 ×
        /// Galpersectom3Persec 264.172, and Feet3Permintom3Persec 2118.879 is about 60 ×
        /// Feet3Persectom3Persec 35.31466.
        /// </summary>
        internal const double Galpermintom3Persec = 15850.32;
        internal const int Litpermintom3Persec = 60000;
        internal const double Impgalpermintom3Persec = 13198.16;
        internal const int Meter3Perhourtom3Persec = 3600;
        internal const double Galpersectom3Persec = 264.172;
        internal const double Mgalperdaytom3Persec = 22.82446;
        internal const int Litpersectom3Persec = 1000;
        internal const double Mlitperdaytom3Persec = 86.4;
        internal const double Feet3Persectom3Persec = 35.31466;
        /// <summary>
        /// Feet3Perdaytom3Persec is 35.31466 × 86400 = 3051186.6, rounded to a whole number.
        /// Megafeet3Perdaytom3Persec is the same figure expressed in millions.
        /// </summary>
        internal const int Feet3Perdaytom3Persec = 3051187;

        internal const int Meter3Perdaytom3Persec = 86400;
        internal const double Impgalperhourtom3Persec = 791889.5;
        /// <summary>
        /// The factors mix int, long and double. Dividing an int or long flow value by an integer
        /// factor drops the fraction, so 1800000 / Litperhourtom3Persec is 0, whereas 1800000.0 /
        /// Litperhourtom3Persec is 0.5.
        /// </summary>
        internal const long Impgalperdaytom3Persec = 19005350;
        internal const double Feet3Perhourtom3Persec = 127132.8;
        internal const int Meter3Permintom3Persec = 60;
        internal const double Bblpersectom3Persec = 6.289811;
        internal const double Bblpermintom3Persec = 377.3887;
        internal const double Bblperhourtom3Persec = 22643.32;
        internal const double Bblperdaytom3Persec = 543439.7;
        internal const double Galperhourtom3Persec = 951019.2;
        internal const double Impgalpersectom3Persec = 219.9693;
        internal const long Litperhourtom3Persec = 3600000;
        internal const long Galperdaytom3Persec = 22824460;
        /// <summary>
        /// 1 m³/s is about 3.051187 million cubic feet a day.
        /// </summary>
        internal const double Megafeet3Perdaytom3Persec = 3.051187;
        #endregion

        public const string SvdSwWriteProtection = "ElettronicServices_swWriteProtection";

        /// <summary>
        /// Current_Trim min and max limit
        /// </summary>
        public const string Minlimit = "&&CurrentLimitMin&&";
        /// <summary>
        /// Minlimit equals CurrentMinlimit, and Maxlimit equals Currentmaxlimit, so each pair names
        /// one key. These keys follow the same &amp;&amp;Name&amp;&amp; form as the menu-state and
        /// object-limit keys.
        /// </summary>
        public const string Maxlimit = "&&CurrentLimitMax&&";
        public const string Currentmaxlimit = "&&CurrentLimitMax&&";
        public const string Fulldownload = "Download";

        /// <summary>
        /// Menu items which are completely dependant on Always View
        /// </summary>
        public const string SequenceParamUpload = "Parameterize_Upload";
        public const string SequenceParamDownload = "Parameterize_Download";
        /// <summary>
        /// SeqWCmd45 and SeqWCmd46 hold descriptive sequence names. The numbers 45 and 46 appear
        /// only in the constant names, not in the values.
        /// </summary>
        public const string SeqWCmd45 = "MeasuredCurrentWhenAdjustment4mA";
        public const string SeqWCmd46 = "MeasuredCurrentWhenAdjustment20mA";
        public const string SeqSetLvlCur = "fixed_Output_value_Write";
        public const string SeqReadUnitsCmd_3R = "Seq_Read_Units";

        /// <summary>
        /// Object limit of the linearization classification.
        /// </summary>
        public const string ObjectlimitLinearizationConfigClassification = "&&ObjectLimit&&LVLMeasurement_Lin_Classification";
        /// <summary>
        /// Menu state of the firmware update.
        /// </summary>
        public const string PrivateMenustateFwupdate = "&&Menu_State&&FirmwareUpdate";

        /// <summary>
        /// Menustate mask enum.
        /// </summary>
        internal enum Menustatusmasks
        {
            /// <summary>
            /// These are bit masks for a menu item's state. A state of 3 is visible and active but
            /// unchecked, since 3 &amp; IsChecked (4) is 0. MenuStatusMasks at the end of the file
            /// has the same values but is a separate enum type, so converting between the two needs
            /// a cast through int.
            /// </summary>
            IsVisible = 1,
            IsActive = 2,
            IsChecked = 4,
        }
        #endregion

        #endregion

        #endregion
    }

    /// <summary>
    /// Help topic IDs: the HID_ entries run one by one from 1001 to 1065, and the BID_OLE_LINK
    /// entries take 1066 to 1071, their name numbers falling as the values rise. C# accepts
    /// duplicate enum values without error, so a new entry needs a number outside 0 and 1001–1071
    /// to stay unique. With a duplicate, ToString on that value may return either name.
    /// </summary>
    public enum HelpIdDefine
    {
        /// <summary>
        /// None is 0, the default value of any HelpIdDefine field that is never assigned.
        /// </summary>
        None = 0,
        BID_OLE_LINK13 = 1066,
        BID_OLE_LINK12 = 1067,
        BID_OLE_LINK11 = 1068,
        BID_OLE_LINK8 = 1069,
        BID_OLE_LINK7 = 1070,
        BID_OLE_LINK6 = 1071,

        HID_Introduction = 1001,

        HID_BasicTerms = 1002,

        HID_FDTDTMApplicationsAndComponents = 1003,

        HID_ConnectionModes = 1004,

        HID_DataSources = 1005,

        HID_UploadsAndDownloads = 1006,

        HID_BasicHandlings = 1007,

        HID_OperateGtObserve = 1008,

        HID_Diagnostics = 1009,

        HID_DiagnosticsOverview = 1010,

        HID_DiagnosticsOverviewSimulation = 1011,

        HID_DiagnosticsConfiguration = 1012,

        HID_StandardDatasets = 1013,

        HID_FunctionsOfDRAVEVIODeviceDTMs = 1014,

        HID_StandardFunctions = 1015,

        HID_AdditionalFunctions = 1016,

        HID_SingleDTMPagesFunctionsBehaviors = 1017,

        HID_IdentificationArea = 1018,

        HID_Toolbar = 1019,

        HID_NavigationArea = 1020,

        HID_ApplicationArea = 1021,

        HID_DeviceAndDTMParameters = 1022,

        HID_ActionArea = 1023,

        HID_StatusBar = 1024,

        HID_ConnectionStates = 1025,

        HID_DataSource = 1026,

        HID_UserRole = 1027,

        HID_DTMMainOperMoViewFuncBeha = 1028,

        HID_MainOperationMoToolbar = 1029,

        HID_MainOperationMoMenuBar = 1030,

        HID_DeviceData = 1031,

        HID_Edit = 1032,

        HID_View = 1033,

        HID_Device = 1034,

        HID_Extras = 1035,

        HID_Help = 1036,

        HID_MainOperationMoNavigationArea = 1037,

        HID_MainOperationMoApplicationArea = 1038,

        HID_DeviceInformation = 1039,

        /// <summary>
        /// HID_Device2, HID_DeviceData2, HID_Diagnostics2 and HID_DiagnosticsConfiguration2 repeat
        /// earlier topic names with a 2 suffix, but each has its own value (1040, 1042, 1060 and
        /// 1062).
        /// </summary>
        HID_Device2 = 1040,

        HID_AdditionalDeviceRevisions = 1041,

        HID_DeviceData2 = 1042,

        HID_AdditionalInfo = 1043,

        HID_DeviceSetup = 1044,

        HID_BasicSetup = 1045,

        HID_InputOutput = 1046,

        HID_CurrentOutputLimits = 1047,

        HID_Communication = 1048,

        HID_Linearization = 1049,

        HID_DeviceVariables = 1050,

        HID_Display = 1051,

        HID_ProcessVariables = 1052,

        HID_Calibration = 1053,

        HID_CurrentOutput = 1054,

        HID_CurrentOutTrim = 1055,

        HID_CalibrationPoints = 1056,

        HID_Simulation = 1057,

        HID_DataSimulation = 1058,

        HID_OutputSimulation = 1059,

        HID_Diagnostics2 = 1060,

        HID_Overview = 1061,

        HID_DiagnosticsConfiguration2 = 1062,

        HID_ProcessAlarms = 1063,

        HID_SelfTest = 1064,

        HID_SensorLimits = 1065,

    }
    /// <summary>
    /// Culture message handler.
    /// </summary>
    public delegate void CultureChanged();

    /// <summary>
    /// Menustate mask enum.
    /// </summary>
    internal enum MenuStatusMasks
    {
        /// <summary>
        /// These are the same values as Constants.Menustatusmasks. This enum is declared at
        /// namespace level, so it is named without the Constants prefix.
        /// </summary>
        IsVisible = 1,
        IsActive = 2,
        IsChecked = 4,
    }
}
