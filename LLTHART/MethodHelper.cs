/*
 * Static helpers that keep a device's configuration items consistent through a DTGSVItems
 * collection and its applet item manager. They register named items, copy tag, long-tag and
 * descriptor text between public and private items, compare database values with device values,
 * decode three diagnosis bytes and build the menu set. The checking routines report problems as
 * entries in a caller-supplied StatusInformation array at a running index (intCount), so the
 * caller must size that array for every entry that may be written. Items have to be registered
 * before the copy, check and connection-state methods read them; GetOnlineDiagnosis and
 * DiagnosisParamsOnlineDeviceStatus register and unregister their own items when needed. The
 * static fields behind the properties at the end hold layout state and control references shared
 * by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    /// <summary>
    /// This file consists of all methods that are used 
    /// to maintain constants and common functions 
    /// applicable to entire DTM
    /// </summary>
    public sealed class MethodHelper
    {
        /// <summary>
        /// Method helper class
        /// </summary>
        private const string ComponentName = "MethodHelper";
        
        /// <summary>
        /// Static, so one dictionary is shared by every user of MethodHelper. The
        /// ObjDictObservePanelLayoutVisibility property returns this same instance, and its setter
        /// replaces it for everyone. Keys are strings, so entries are kept in string order. Keys
        /// built by GetOrderIndexBasedOnKeyandReturnNewKey start with a digit, and that digit comes
        /// first in the comparison.
        /// </summary>
        private static System.Collections.Generic.SortedDictionary<string, System.Windows.Forms.Control> _objDictObservePanelLayoutVisibility = new SortedDictionary<string, Control>();
        /// <summary>
        /// Shared static control references. They are null until a caller assigns them through
        /// ObjAnalog, Graph and ObjDigital; nothing in this class creates them.
        /// </summary>
        private static DRAVEVIO.DTM500.Library.DTGAnalog _objAnalog;
        private static DRAVEVIO.DTM500.Library.DTGBarGraph _graph;
        private static DRAVEVIO.DTM500.Library.DTGDigital _objDigital;
        /// <summary>
        /// Layout numbers are changed only through the Int* properties below. As static ints they
        /// start at 0 and keep their last value between calls.
        /// </summary>
        private static int _intXDimension;
        private static int _intYDimension;
        private static int _intPreGraphType;
        private static int _intAnalogCount;
        private static int _intPreviousY;
        /// <summary>
        /// Constructor
        /// </summary>
        private MethodHelper() { }

        /// <summary>
        /// Updates TAG from story bit
        /// </summary>
        /// <param name="lStateInfo"></param>
        /// <param name="dtgItems"></param>
        /// <param name="objCurrentCulture"></param>
        /// <param name="clsAppletItemManager"></param>
        public static void UpdateSVD_TAG(int lStateInfo, DTGSVItems dtgItems, CultureInfo objCurrentCulture, IAppletItemManager clsAppletItemManager)
        {
            // only update if story bit is false
            if ((lStateInfo & 8) == 0)
            {
                // lStateInfo & 8 tests the bit with value 8: lStateInfo = 12 gives 8 and skips the
                // copy, while 4 gives 0 and copies. The copy goes from TAG into the private
                // tag-name item with bSync false, so the text is written as read, with no cut and
                // no case change. Both items must already be registered, because their handles are
                // read here, before the copy's try block starts.
                CopyStringsBetweenAppletItems(dtgItems.GetItemByName("TAG").ItemHandle,
                    dtgItems.GetItemByName("&&private_PM&&TagName").ItemHandle, false, true, objCurrentCulture, clsAppletItemManager);
            }
        }

        /// <summary>
        /// Updates longTag from story bit
        /// </summary>
        /// <param name="lStateInfo"></param>
        /// <param name="dtgItems"></param>
        /// <param name="objCurrentCulture"></param>
        /// <param name="clsAppletItemManager"></param>
        public static void UpdateSVD_LONGTAG(int lStateInfo, DTGSVItems dtgItems, CultureInfo objCurrentCulture, IAppletItemManager clsAppletItemManager)
        {
            // only update if story bit is false
            if ((lStateInfo & 8) == 0)
            {
                // Same direction as UpdateSVD_TAG, for the long tag: longTag is copied into the
                // private long-tag item. bTag is true but bSync is false, and bTag only matters
                // when bSync is set, so no length limit or upper-casing applies.
                CopyStringsBetweenAppletItems(dtgItems.GetItemByName("longTag").ItemHandle,
                    dtgItems.GetItemByName("&&private_PM&&LongTagName").ItemHandle, false, true, objCurrentCulture, clsAppletItemManager);
            }
        }

        /// <summary>
        /// Updates basic page's TAG applet item from story bit
        /// </summary>
        /// <param name="lStateInfo"></param>
        /// <param name="dtgItems"></param> 
        /// <param name="objCurrentCulture"></param>
        /// <param name="clsAppletItemManager"></param>
        public static void UpdateAppletItemTagName(int lStateInfo, DTGSVItems dtgItems, CultureInfo objCurrentCulture, IAppletItemManager clsAppletItemManager)
        {
            // only update if story bit is false
            if ((lStateInfo & 8) == 0)
            {
                // Reverse direction: the private tag name is copied into TAG with bSync and bTag
                // both true. The written value is therefore cut to its first 8 characters and
                // upper-cased with objCurrentCulture, so "pump-station-a" becomes "PUMP-STA".
                CopyStringsBetweenAppletItems(dtgItems.GetItemByName("&&private_PM&&TagName").ItemHandle,
                             dtgItems.GetItemByName("TAG").ItemHandle, true, true, objCurrentCulture, clsAppletItemManager);
            }
        }

        /// <summary>
        /// Updates PrimaryVariable's longTag applet item from story bit
        /// </summary>
        /// <param name="lStateInfo"></param>
        /// <param name="dtgItems"></param> 
        /// <param name="objCurrentCulture"></param>
        /// <param name="clsAppletItemManager"></param>
        public static void UpdateAppletItemLongTagName(int lStateInfo, DTGSVItems dtgItems, CultureInfo objCurrentCulture, IAppletItemManager clsAppletItemManager)
        {
            // only update if story bit is false
            if ((lStateInfo & 8) == 0)
            {
                // The private long-tag name is copied into longTag with bSync and bTag both true,
                // so the same 8-character cut applies as for TAG: "level transmitter" becomes
                // "LEVEL TR".
                CopyStringsBetweenAppletItems(dtgItems.GetItemByName("&&private_PM&&LongTagName").ItemHandle,
                             dtgItems.GetItemByName("longTag").ItemHandle, true, true, objCurrentCulture, clsAppletItemManager);
            }
        }

        /// <summary>
        /// Updates Descriptor applet item from story bit
        /// </summary>
        /// <param name="lStateInfo"></param>
        /// <param name="dtgItems"></param> 
        /// <param name="objCurrentCulture"></param>
        /// <param name="clsAppletItemManager"></param>
        public static void UpdateAppletItemDescriptor(int lStateInfo, DTGSVItems dtgItems, CultureInfo objCurrentCulture, IAppletItemManager clsAppletItemManager)
        {
            // only update if story bit is false
            if ((lStateInfo & 8) == 0)
            {
                // The private descriptor is copied into descriptor with bSync true and bTag false.
                // The value is cut to 16 characters and upper-cased, so "outlet tank level sensor"
                // becomes "OUTLET TANK LEVE".
                CopyStringsBetweenAppletItems(dtgItems.GetItemByName("&&private_PM&&Descriptor").ItemHandle,
                             dtgItems.GetItemByName("descriptor").ItemHandle, true, false, objCurrentCulture, clsAppletItemManager);
            }
        }


        /// <summary>
        /// Reverse of UpdateAppletItemDescriptor: descriptor is copied into the private descriptor
        /// item with bSync false, so there is no cut and no case change. It runs under the same
        /// bit-8 condition as the other Update methods.
        /// </summary>
        public static void UpdateDescriptor(int lStateInfo, DTGSVItems dtgItems, CultureInfo objCurrentCulture, IAppletItemManager clsAppletItemManager)
        {
            // only update if story bit is false
            if ((lStateInfo & 8) == 0)
            {
                CopyStringsBetweenAppletItems(dtgItems.GetItemByName("descriptor").ItemHandle,
                    dtgItems.GetItemByName("&&private_PM&&Descriptor").ItemHandle, false, false, objCurrentCulture, clsAppletItemManager);
             }
        }
        

        /// <summary>
        /// Copies string content from one Applet Item to another
        /// </summary>
        /// <param name="iSource"></param>
        /// <param name="iTarget"></param>
        /// <param name="bSync"></param>
        /// <param name="bTag"></param>
        /// <param name="objCurrentCulture"></param>
        /// <param name="objAppletItemManager"></param>
        private static void CopyStringsBetweenAppletItems(int iSource, int iTarget, bool bSync, bool bTag, CultureInfo objCurrentCulture, IAppletItemManager objAppletItemManager)
        {
            // Only NullReferenceException and IndexOutOfRangeException are caught. Each is logged
            // with its message and stack trace and then swallowed, so the caller sees a normal
            // return. Any other exception type from the applet item manager propagates to the
            // caller.
            try
            {
                // tmpStr is reused for both reads. If the second read returns empty, srcStr
                // stays empty rather than taking the first value.
                string tmpStr = string.Empty;
                // targetStr and srcStr stay "" unless a non-empty read replaces them, so a missing
                // value on either side is compared as an empty string.
                string targetStr = string.Empty;
                string srcStr = string.Empty;

                //Get target string first then remove trailing zeros if any
                objAppletItemManager.fncGetAsString(iTarget, ref tmpStr, false);

                // StripAsciiZeros removes every NUL character and trims outer whitespace. A
                // fixed-width value padded with NULs therefore compares equal to the same text
                // without padding.
                if (!string.IsNullOrEmpty(tmpStr))
                {
                    targetStr = StripAsciiZeros(tmpStr);
                }


                //Get source string then remove trailing zeros if any                
                objAppletItemManager.fncGetAsString(iSource, ref tmpStr, false);

                if (!string.IsNullOrEmpty(tmpStr))
                {
                    srcStr = StripAsciiZeros(tmpStr);
                }

                //Finished getting strings from applet items now compare to see if changes are made and if so copy string into applet item
                if (targetStr.Trim() != srcStr.Trim())
                {
                    // The comparison above trims both sides, so values that differ only in outer
                    // spaces count as equal and nothing is written. The cut to 8 or 16 characters
                    // happens after that comparison. A target "PUMP-STA" and a source
                    // "pump-station-a" differ, so "PUMP-STA" is written again.
                    if (bSync)
                    {
                        srcStr = MethodHelper.ChopString(srcStr, bTag, objCurrentCulture);
                    }

                    // The GeneralCodes result of fncPutValueAsString is not checked. The next line
                    // only logs it through DebugTrace.LogError, whatever its value, including
                    // success.
                    GeneralCodes myGeneralCode = objAppletItemManager.fncPutValueAsString(iTarget, srcStr);
                    DebugTrace.LogError(MethodHelper.ComponentName, "In CopyStringsBetweenAppletItems: " + myGeneralCode.ToString());
                }
            }
            catch (NullReferenceException ex)
            {
                // Log entries use ComponentName as their source and include the stack trace. The
                // IndexOutOfRangeException handler below writes the same two entries.
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception in CopyStringsBetweenAppletItems: " + ex.Message);
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception Trace: " + ex.StackTrace);
            }
            catch (IndexOutOfRangeException ex)
            {
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception in CopyStringsBetweenAppletItems: " + ex.Message);
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Takes a string and removes trailing zeros if any and returns
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        private static string StripAsciiZeros(string strData)
        {
            // Returns "" for null or empty input, and also when either caught exception occurs. A
            // caller therefore cannot tell an empty value from a failed strip.
            try
            {
                string result = string.Empty;
                // builder starts empty; result is overwritten only inside the non-empty branch
                // below.
                StringBuilder builder = new StringBuilder(result);

                if (!string.IsNullOrEmpty(strData))
                {
                    // Encoding.ASCII turns each character outside 0–127 into '?' (byte 63) rather
                    // than 0, so only a real '\0' character gives a zero byte. The loop indexes
                    // both arrays with the same i, which lines up when each character encodes to
                    // exactly one byte.
                    char[] charArray = strData.ToCharArray();
                    Byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(strData);

                    // Every NUL is dropped wherever it appears, not only at the end, so
                    // "AB\0C\0\0" becomes "ABC". Other characters, including non-ASCII ones, are
                    // copied from charArray unchanged.
                    for (int i = 0; i < charArray.Length; i++)
                    {
                        if (byteArray[i] != 0)
                            builder.Append(charArray[i]);
                    }

                    result = builder.ToString();
                    // Leading and trailing whitespace is then removed, so " TAG1 \0\0" ends up as
                    // "TAG1". Whitespace between words is kept.
                    result = result.TrimStart().TrimEnd();
                }

                return result;
            }
            catch (NullReferenceException ex)
            {
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception in StripZeros: " + ex.Message);
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception Trace: " + ex.StackTrace);
                return "";
            }
            catch (IndexOutOfRangeException ex)
            {
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception in StripZeros: " + ex.Message);
                DebugTrace.LogError(MethodHelper.ComponentName, "Exception Trace: " + ex.StackTrace);
                return "";
            }
        }

        /// <summary>
        /// Takes a string and chops it off to max 8 length if TAG operation or 16 if Descriptor 
        /// The resulting string is created from the characters from this string instance starting at a specified character 
        /// position and having a specified length. Then changes result to Upper case
        /// </summary>
        /// <param name="strBase"></param>
        /// <param name="bTag"></param>
        /// <returns></returns>
        private static string ChopString(string strBase, bool bTag, CultureInfo objCurrentCulture)
        {
            // bTag chooses the limit: 8 characters when true, 16 when false. Upper-casing happens
            // in both cases.
            if (bTag)
            {
                try
                {
                    // Substring(0, 8) throws ArgumentOutOfRangeException when the string is
                    // shorter than 8, and the catch then upper-cases the whole string. So "ft-101"
                    // (6 characters) becomes "FT-101", "flowmeter1" becomes "FLOWMETE", and a
                    // string of exactly 8 characters is kept whole.
                    strBase = strBase.Substring(0, 8).ToUpper(objCurrentCulture);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    // ToUpper uses objCurrentCulture, so casing follows that culture's rules;
                    // under a Turkish culture, for example, 'i' becomes 'İ'.
                    strBase = strBase.ToUpper(objCurrentCulture);
                }
            }
            else
            {
                try
                {
                    // Same pattern with a 16-character limit: a 20-character descriptor keeps its
                    // first 16 characters, and anything of 16 or fewer is only upper-cased.
                    strBase = strBase.Substring(0, 16).ToUpper(objCurrentCulture);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    strBase = strBase.ToUpper(objCurrentCulture);
                }
            }

            return strBase;
        }

        /// <summary>
        /// This Method Validates the item whether it is write able or not.
        /// </summary>
        /// <param name="dtgItems"></param>
        /// <param name="strSvdObjectName"></param>
        /// <returns></returns>
        public static bool SingleDataAccessCheckValidity(DTGSVItems dtgItems, string strSvdObjectName, int intCount,
                                                       ref StatusInformation[] statusInfo)
        {
            // Writability is checked by writing the item's current value back to itself through
            // PutItemValue. Any GeneralCodes other than OK counts as not valid.
            GeneralCodes PutItemResponse;
            bool blnStatus = true;
            Object svItemValue;

            // A name that is not registered gives null here. The method then returns true without
            // writing anything or touching statusInfo.
            DTGSVItem svItem = dtgItems.GetItemByName(strSvdObjectName);
            if (null != svItem)
            {
                svItemValue = dtgItems.GetItemCurrentValue(svItem);
                PutItemResponse = dtgItems.PutItemValue(strSvdObjectName, svItemValue);
                if (!(PutItemResponse == GeneralCodes.OK))
                {
                    blnStatus = false;
                    // The entry is filled at statusInfo[intCount], which must be in range.
                    // intCount is passed by value and is not advanced, so the caller must move to
                    // the next slot itself.
                    statusInfo[intCount].description = "Value not valid for '" + strSvdObjectName + "'";
                    statusInfo[intCount].name = strSvdObjectName;
                    statusInfo[intCount].index = intCount;
                }
            }
            // true both for a missing item and for a write-back that returned OK.
            return blnStatus;
        }


        /// <summary>
        /// Gives the Diagnosis items status like error message
        /// </summary>
        /// <param name="objAppletItemManager">applet item manager</param>
        /// <param name="dtgItems"> SVD class</param>
        /// <param name="objCurrentCulture"></param>
        /// <param name="enmDataTypeId">DTM item data type id</param>
        /// <param name="svdObject">DTM item </param>
        /// <param name="bStatus">Diagnosis Item value status</param>
        /// <param name="statusInfo">variable to get the several messages</param>
        /// <param name="intCount">used variable statusInfo index</param>
        /// <param name="bIdentify">weather it called from identify or online parameterize </param>
        /// <param name="bRegistered">whether the item is registered or not before calling this method</param>
        public static void GetOnlineDiagnosis(IAppletItemManager objAppletItemManager, DTGSVItems dtgItems, CultureInfo objCurrentCulture, DataTypeId enmDataTypeId, string svdObject, ref Boolean bStatus, ref StatusInformation[] statusInfo, ref Int32 intCount, Boolean bIdentify, Boolean bRegistered)
        {
            // When the caller has not registered the item, it is registered here and unregistered
            // at the end. If that registration returns null, the method returns at once and leaves
            // bStatus, statusInfo and intCount unchanged.
            if (!bRegistered)
                if (null == dtgItems.Register(enmDataTypeId,
                    svdObject, false, DTGSVItemType.dtgCmdOnlyParameter))
                    return;

            // Integer, float, word and long items are all compared as double.
            if (enmDataTypeId == DataTypeId.T_INTEGER || enmDataTypeId == DataTypeId.T_FLOAT ||
                enmDataTypeId == DataTypeId.T_WORD || enmDataTypeId == DataTypeId.T_LONG)
            {
                double databaseVal = Convert.ToDouble(dtgItems.GetItemCurrentValue(
                    svdObject), objCurrentCulture);

                double deviceVal = Convert.ToDouble(dtgItems.GetItemCurrentValue(
                    svdObject, true), objCurrentCulture);

                // A NaN on either side skips the check, so a pair involving NaN never reports a
                // mismatch. Device 2.5 and database 2.5 pass, while 2.5 and 3.0 clear bStatus and
                // add an entry.
                if ((deviceVal != databaseVal) && !double.IsNaN(deviceVal) && !double.IsNaN(databaseVal))
                {
                    bStatus = false;

                    // The message names the step: 'Identify' when bIdentify is true,
                    // 'Parameterize' otherwise. The same choice is repeated in every branch below.
                    if (bIdentify)
                        statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Identify'";
                    else
                        statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Parameterize'";

                    statusInfo[intCount].name = svdObject;
                    statusInfo[intCount].index = intCount;

                    // intCount is advanced by ref, so repeated calls fill consecutive slots of one
                    // array. Each mismatch uses exactly one slot.
                    intCount++;
                }
            }
            else
            {
                // Data types with no branch here, such as T_BOOLEAN, are not compared; they can
                // neither clear bStatus nor add an entry.
                if (enmDataTypeId == DataTypeId.T_STRING)
                {
                    string databaseString = Convert.ToString(dtgItems.GetItemCurrentValue(
                        svdObject), objCurrentCulture);

                    string deviceString = Convert.ToString(dtgItems.GetItemCurrentValue(
                        svdObject, true), objCurrentCulture);

                    // Both strings are trimmed before comparing. string.Compare is case-sensitive
                    // and uses the thread's current culture, not objCurrentCulture. So "Tank" and
                    // "tank" are a mismatch, while "Tank " and "Tank" are not.
                    if (string.Compare(databaseString.Trim(), deviceString.Trim()) != 0)
                    {
                        bStatus = false;

                        if (bIdentify)
                            statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Identify'";
                        else
                            statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Parameterize'";

                        statusInfo[intCount].name = svdObject;
                        statusInfo[intCount].index = intCount;

                        intCount++;
                    }
                }
                else if (enmDataTypeId == DataTypeId.T_STRING_ARRAY || enmDataTypeId == DataTypeId.T_OCTETS)
                {
                    // String arrays and octets are read as text through the applet item manager
                    // using the item's handle, with false for the database side and true for the
                    // device side. They are then trimmed and compared the same way as plain
                    // strings.
                    string databaseString = string.Empty;
                    string deviceString = string.Empty;

                    objAppletItemManager.fncGetAsString(dtgItems.GetItemByName(svdObject).ItemHandle,
                        ref databaseString, false);
                    objAppletItemManager.fncGetAsString(dtgItems.GetItemByName(svdObject).ItemHandle,
                        ref deviceString, true);

                    if (string.Compare(databaseString.Trim(), deviceString.Trim()) != 0)
                    {
                        bStatus = false;

                        // This branch records its entry through CheckDataTypesPcAandOctets, which
                        // writes the same message, name and index and advances intCount just as
                        // the inline code in the other branches does.
                        CheckDataTypesPcAandOctets(bIdentify, statusInfo, ref intCount, svdObject);
                    }
                }
                else if (enmDataTypeId == DataTypeId.T_HART_DATE)
                {
                    // Both arrays start null and are filled by fncGetHartDate. CompareArrayData
                    // treats two nulls as equal, so if neither read fills its array, no mismatch
                    // is reported.
                    int[] databaseValue = null;
                    int[] deviceValue = null;

                    objAppletItemManager.fncGetHartDate(dtgItems.GetItemByName(svdObject).ItemHandle, ref databaseValue, false);
                    objAppletItemManager.fncGetHartDate(dtgItems.GetItemByName(svdObject).ItemHandle, ref deviceValue, true);

                    if (!CompareArrayData(databaseValue, deviceValue))
                    {
                        bStatus = false;

                        if (bIdentify)
                            statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Identify'";
                        else
                            statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Parameterize'";

                        statusInfo[intCount].name = svdObject;
                        statusInfo[intCount].index = intCount;

                        intCount++;
                    }
                }
            }

            // Only what this call registered is unregistered. An item the caller registered
            // beforehand (bRegistered true) stays registered.
            if (!bRegistered)
                dtgItems.UnRegister(dtgItems.GetItemByName(svdObject));
        }


        /// <summary>
        /// performing the mismatches of the given data. 
        /// </summary>
        /// <param name="arrBase">source array</param>
        /// <param name="arrCmp">destination array</param>
        /// <returns></returns>
        public static bool CompareArrayData(Int32[] arrBase, Int32[] arrCmp)
        {
            // A true result means equal: the same length and the same values at every index, or
            // both missing. A length difference or only one missing returns false.
            if (arrBase == null && arrCmp == null)
                return true;
            else if (arrBase == null || arrCmp == null || arrCmp.Length != arrBase.Length)
                return false;

            // The loop stops at the first index that differs: {1, 2, 3} against {1, 2, 4} returns
            // false at index 2.
            for (int intindex = 0; intindex < arrCmp.Length; intindex++)
            {
                if ((arrBase != null) && arrCmp[intindex] != arrBase[intindex])
                    return false;
            }

            // Reached only when every index matched, which includes two empty arrays.
            return true;
        }

        /// <summary>
        /// Update the status information
        /// </summary>
        /// <param name="bIdentify">weather it called from identify or online parameterize </param>
        /// <param name="statusInfo">variable to get the several messages</param>
        /// <param name="intCount">used variable statusInfo index</param>
        /// <param name="svdObject">dtm item</param>
        public static void CheckDataTypesPcAandOctets(Boolean bIdentify, StatusInformation[] statusInfo, ref Int32 intCount, String svdObject)
        {
            // Writes one mismatch entry at statusInfo[intCount] and then advances intCount.
            // intCount must be below statusInfo.Length, or the write throws
            // IndexOutOfRangeException. No status flag is changed here; GetOnlineDiagnosis clears
            // bStatus before calling.
            if (bIdentify)
                statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Identify'";
            else
                statusInfo[intCount].description = "values mismatch for '" + svdObject + "' in 'Parameterize'";

            statusInfo[intCount].name = svdObject;
            statusInfo[intCount].index = intCount;

            intCount++;
        }


        /// <summary>
        /// Regiter menu items of DTM
        /// </summary>
        public static void RegisterMenus(DTGMenuManager objMenuManager, DTGSVItems dtgItems)
        {
            // Writes a start marker to the log through DebugTrace.LogError, with a free-text
            // source in place of ComponentName.
            DebugTrace.LogError("start RegisterMenus alwaysview", "!");


            // Eighteen menus are added by name, in this order. Connect is the only MenuHolder;
            // seven are MenuItem and ten are MenuItemNotTransparent.
            objMenuManager.AddMenu("Connect", DRAVEVIO.DTM500.Library.MenuType.MenuHolder);
            objMenuManager.AddMenu("Disconnect", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("Identification", DRAVEVIO.DTM500.Library.MenuType.MenuItem);
            objMenuManager.AddMenu("MainOperation", DRAVEVIO.DTM500.Library.MenuType.MenuItem);

            objMenuManager.AddMenu("About", DRAVEVIO.DTM500.Library.MenuType.MenuItem);
            objMenuManager.AddMenu("LoadFromDataBase", DRAVEVIO.DTM500.Library.MenuType.MenuItem);
            objMenuManager.AddMenu("SaveToDataBase", DRAVEVIO.DTM500.Library.MenuType.MenuItem);
            objMenuManager.AddMenu("Print", DRAVEVIO.DTM500.Library.MenuType.MenuItem);
            objMenuManager.AddMenu("Parameterize", DRAVEVIO.DTM500.Library.MenuType.MenuItem);
            objMenuManager.AddMenu("EasySetUp", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);

            objMenuManager.AddMenu("Calibration", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("Resets", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("MenuSetSlaveAddr", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("LoadFromDevice", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("SaveToDevice", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("Diagnosis", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("Operate", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);
            objMenuManager.AddMenu("Simulation", DRAVEVIO.DTM500.Library.MenuType.MenuItemNotTransparent);

            // intItemHandle receives the handle from fncRegisterViewAtAppletItem through ref, and
            // it is used only when that call returns OK.
            Int32 intItemHandle = 0;
            GeneralCodes result = dtgItems.AppletItemManager.fncRegisterViewAtAppletItem("&&Menu_State&&EasySetupDeviceType", false, dtgItems.ViewHandle, ref intItemHandle, 0, 0);
            // On OK the easy-setup menu-state item is set to 2.0 through fncPutUIntValue. Any
            // other result skips the write without logging it.
            if (result == GeneralCodes.OK)
                dtgItems.AppletItemManager.fncPutUIntValue(intItemHandle, 2.0);
        }


        /// <summary>
        /// Register private applet items required for DTM
        /// </summary>
        /// <param name="dtgItems"></param>
        /// <returns></returns>
        public static Boolean RegisterPRIV_AppletItem(DTGSVItems dtgItems)
        {
            DebugTrace.LogError("trace start RegisterPRIV_AppletItem alwaysview", "!");

            // Registration continues after a failure. Only failures for &&private&&Connect,
            // CountryCode, UserLevel and ImportActive make the result false; the two Menu_State
            // items, CommunicationActive and PRINT_FILE are only logged.
            Boolean bStatus = true;

            // SetConnectState reads this item's value, so it must be registered before the
            // connection menus are set.
            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "&&private&&Connect",
                false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register private applet item connect");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "&&Menu_State&&Connect",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to Register private applet item MenuStateConnect");

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "&&Menu_State&&EasySetUp",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to Register private applet item MenuStateEasySetup");


            if (null == dtgItems.Register(DataTypeId.T_BOOLEAN, "&&private&&CommunicationActive", false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to Register &&private&&CommunicationActive");

            if (null == dtgItems.Register(DataTypeId.T_STRING, "&&private&&PRINT_FILE",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to Register private applet item PrintFile");

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "&&private&&CountryCode",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register private applet item country code");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "&&private&&UserLevel",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register private applet item PRIV_APPLETITEM_USERLEVEL");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_BOOLEAN, "&&private&&ImportActive", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register private applet item PRIV_APPLETITEM_IMPORT_ACTIVE");
                bStatus = false;
            }

            DebugTrace.LogError("trace END RegisterPRIV_AppletItem alwaysview", "!");

            // true only when all four checked registrations succeeded. The other four may have
            // failed and only been logged.
            return bStatus;
        }

        /// <summary>
        /// Register svd objects in identify link 
        /// </summary>
        /// <param name="dtgItems"></param>
        /// <returns></returns>
        public static Boolean RegisterIdentifySvdObjects(DTGSVItems dtgItems)
        {
            // Every registration below is attempted even after one fails. Each failure is logged
            // and makes the result false, except ElectronicServices_hardwareRevision, whose result
            // is ignored.
            Boolean bStatus = true;

            // Several names are registered twice, once plain and once in a Dummy_ or _dummy form
            // (write protection, access level, sensor type, level and interface values). Each form
            // is a separate entry with its own result check.
            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                      "FrontEndInterface_levelDeviceType", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register level device type for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "Display_FrontEndInterface_levelDeviceType", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register level device type for DTM");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_STRING,
                    "ElettronicServices_feSerialNumber", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register ElettronicServices_feSerialNumber for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "LVLMeasurement_LIN_Table_Enabled_State", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_LIN_Table_Enabled_State for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_STRING,
                    "ElectronicServices_softwareRevision_ASCII", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Tag name for DTM ElectronicServices_softwareRevision_ASCII");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "LVLMeasurement_Level_Obj_value", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Level_Obj_value for DTM");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "LVLMeasurement_Interface_Obj_value", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Interface_Obj_value for DTM");
                bStatus = false;
            }

            //Dummy Svd Objects needed in Level Control Page
            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "LVLMeasurement_Level_Obj_value_dummy", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Level_Obj_value_dummy for DTM");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "LVLMeasurement_Interface_Obj_value_dummy", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Interface_Obj_value_dummy for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                       "ElettronicServices_swWriteProtection", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Sw Write Protection for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "Dummy_ElettronicServices_swWriteProtection", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Sw Write Protection for DTM");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "Dummy_Hart_HartAccessLevel", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Access level for DTM");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "Hart_HartAccessLevel", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Access level for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "Mapper_Sensor_Type", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Access level for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "Dummy_Mapper_Sensor_Type", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Access level for DTM");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "mfrId", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register mfrId");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "mfrDeviceType", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register mfrDeviceType");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_STRING, "DEVICE_ID_DISPLAY", false,
                    DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register DEVICE_ID_DISPLAY");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "IdenPollAddr", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register IdenPollAddr");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "pollAddr", true, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register pollAddr");
                bStatus = false;
            }


            // Its Register result is discarded, so a failure here is neither logged nor reflected
            // in the return value.
            dtgItems.Register(DataTypeId.T_STRING, "ElectronicServices_hardwareRevision",
                    false, DTGSVItemType.dtgCmdOnlyParameter);


            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "LVLMeasurement_UllageReferencePoint_Obj", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_UllageReferencePoint_Obj");
                bStatus = false;
            }


            // The &&CurrentLimitMax&& items are separate entries from the plain range items
            // registered further down under the same names without that prefix.
            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "&&CurrentLimitMax&&LVLMeasurement_LevelRange_Obj_Value_1", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register &&CurrentLimitMax&&LVLMeasurement_LevelRange_Obj_Value_1");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "&&CurrentLimitMax&&LVLMeasurement_Ullage_Range_Obj_Value_1", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Ullage_Range_Obj_Value_1");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "&&CurrentLimitMax&&LVLMeasurement_LinLevel_VolumeRange_Obj_Value_1", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_LinLevel_VolumeRange_Obj_Value_1");
                bStatus = false;
            }

                // Upper (_1) and lower (_0) values for the level, ullage and volume ranges follow,
                // all as T_FLOAT and all checked.
                if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                        "LVLMeasurement_LevelRange_Obj_Value_1", false, DTGSVItemType.dtgCmdOnlyParameter))
                {
                    DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_LevelRange_Obj_Value_1");
                    bStatus = false;
                }

                if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                        "LVLMeasurement_LevelRange_Obj_Value_0", false, DTGSVItemType.dtgCmdOnlyParameter))
                {
                    DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_LevelRange_Obj_Value_0");
                    bStatus = false;
                }

                if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                        "LVLMeasurement_Ullage_Range_Obj_Value_1", false, DTGSVItemType.dtgCmdOnlyParameter))
                {
                    DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Ullage_Range_Obj_Value_1");
                    bStatus = false;
                }

                if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                        "LVLMeasurement_Ullage_Range_Obj_Value_0", false, DTGSVItemType.dtgCmdOnlyParameter))
                {
                    DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Ullage_Range_Obj_Value_0");
                    bStatus = false;
                }

                if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                        "LVLMeasurement_LinLevel_VolumeRange_Obj_Value_1", false, DTGSVItemType.dtgCmdOnlyParameter))
                {
                    DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_LinLevel_VolumeRange_Obj_Value_1");
                    bStatus = false;
                }

                if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                        "LVLMeasurement_LinLevel_VolumeRange_Obj_Value_0", false, DTGSVItemType.dtgCmdOnlyParameter))
                {
                    DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_LinLevel_VolumeRange_Obj_Value_0");
                    bStatus = false;
                }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "LVLMeasurement_Lin_InputUnit_Obj_unit", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Lin_InputUnit_Obj_unit");
                bStatus = false;
            }



            // Mapper_PV_UpperRange and Mapper_PV_LowerRange are also registered in
            // RegisterParameterizeSvdObjects. The calls in each method are independent, and each
            // result is checked on its own.
            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "Mapper_PV_UpperRange", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Mapper_PV_UpperRange");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                        "Mapper_PV_LowerRange", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Mapper_PV_LowerRange");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "Mapper_LIN_UpperRange", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Mapper_LIN_UpperRange");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_FLOAT,
                    "Mapper_LIN_LowerRange", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Mapper_LIN_LowerRange");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "LVLMeasurement_Lin_Classification_LvlFamily", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register LVLMeasurement_Lin_Classification_LvlFamily");
                bStatus = false;
            }

            // true only when every checked registration in the method succeeded.
            return bStatus;
        }



        /// <summary>
        /// Resister DTM specific svd items
        /// </summary>
        /// <returns></returns>
        public static Boolean RegisterDtmSvdobjects(DTGSVItems dtgItems)
        {
            // The first six registrations ignore their results, so they cannot make this method
            // fail. From svUnit on, each failure is logged and makes the result false.
            Boolean bStatus = true;
            dtgItems.Register(DataTypeId.T_STRING, "descriptor", false, DTGSVItemType.dtgCmdOnlyParameter);
            dtgItems.Register(DataTypeId.T_STRING, "&&private_PM&&Descriptor", false, DTGSVItemType.dtgCmdOnlyParameter);
            dtgItems.Register(DataTypeId.T_STRING, "&&private_PM&&LongTagName", false, DTGSVItemType.dtgCmdOnlyParameter);
            dtgItems.Register(DataTypeId.T_INTEGER, "Hart_univCmdRev", true, DTGSVItemType.dtgCmdOnlyParameter);
            dtgItems.Register(DataTypeId.T_INTEGER, "Mapper_PV_RangeUnit", true, DTGSVItemType.dtgCmdOnlyParameter);
            dtgItems.Register(DataTypeId.T_BOOLEAN, "&&private_Fdt&&Locked", false, DTGSVItemType.dtgCmdOnlyParameter);

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "svUnit", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to register : svUnit");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    "Mapper_LIN_Units", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to register : Mapper_LIN_Units");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "Hart_transSpecRev", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Hart_transSpecRev");
                bStatus = false;
            }


            // TAG is registered as T_STRING_ARRAY, the type GetOnlineDiagnosis reads through
            // fncGetAsString; longTag below is a plain T_STRING.
            if (null == dtgItems.Register(DataTypeId.T_STRING_ARRAY, "TAG", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register TAG");
                bStatus = false;
            }

            // The private tag name registered here, and the private long-tag and descriptor items
            // registered above, are the items the Update methods copy to and from. This
            // registration must therefore come before those calls.
            if (null == dtgItems.Register(DataTypeId.T_STRING,
                    "&&private_PM&&TagName", false, DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register Tag name for Frame");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_STRING, "longTag", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register longTag");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "ElettronicServices_swWriteProtection", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register ElettronicServices_swWriteProtection");
                bStatus = false;
            }


            // deviceInstallDate is T_HART_DATE, the type GetOnlineDiagnosis reads with
            // fncGetHartDate and compares element by element with CompareArrayData.
            if (null == dtgItems.Register(DataTypeId.T_HART_DATE, "deviceInstallDate", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register deviceInstallDate");
                bStatus = false;
            }



            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "finalAssyNumber", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register finalAssyNumber");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "hardwareRevisionHART", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register hardwareRevisionHART");
                bStatus = false;
            }


            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "softwareRevisionHART", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register softwareRevisionHART");
                bStatus = false;
            }

            if (null == dtgItems.Register(DataTypeId.T_INTEGER, "sensorSerialNumber", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register sensorSerialNumber");
                bStatus = false;
            }

            return bStatus;
        }


        /// <summary>
        /// Gives the status string based on messages from HCF_DIAG_DIAGNOSIS
        /// </summary>
        /// <param name="statusInfo">Local SD _statusinfo . 
        /// here we take all SVDobjects whose values are error values </param>
        /// <param name="dtgItems">This holds all SVD items and corresponding DD items of the selected device </param>
        /// <param name="objCurrentCulture">based on the current language in the system we have to set the objCurrentCulture.based upon language some thinhs has to be converted.</param>
        /// <returns></returns>
        public static Boolean DiagnosisParamsOnlineDeviceStatus(StatusInformation[] statusInfo
           , DTGSVItems dtgItems, CultureInfo objCurrentCulture)
        {
            Boolean bStatus = true;

            // Entries start at index 1, so statusInfo[0] is never written here. At most six flags
            // can be set (three in byte 0, two in byte 1, one in byte 2), using indices 1 to 6, so
            // statusInfo needs at least seven elements.
            Int32 intCount = 1;
            Int32 intValue;
            // intResult is passed to CheckDiagnosisByte0 by value and overwritten there before
            // use, so its starting value of 1 does not change any outcome.
            Int32 intResult = 1;
            String svItemName;

            // The loop builds the item names diagnosisByte0, diagnosisByte1 and diagnosisByte2
            // from i.
            for (int i = 0; i < 3; i++)
            {
                svItemName = "diagnosisByte" + i;
                // A byte whose registration fails is skipped with continue. It is neither read nor
                // unregistered, and it reports nothing.
                if (null == dtgItems.Register(DataTypeId.T_INTEGER,
                    svItemName, true, DTGSVItemType.dtgCmdOnlyParameter))
                {
                    continue;
                }

                // Convert.ToInt32 with objCurrentCulture parses a string value using that culture.
                // Each flag is then tested with a single-bit mask.
                intValue = Convert.ToInt32(dtgItems.GetItemCurrentValue(svItemName), objCurrentCulture);

                //For Diagnosis one byte
                MethodHelper.CheckDiagnosisByte0(i, intValue, intResult, ref bStatus, ref statusInfo, ref intCount);

                //Sensors status for Diagnosis byte_1
                if (i == 1)
                {
                    // Byte 1: the bits with values 1 and 2 each add one entry. A value of 3 adds
                    // both, DAC Zero first and DAC Gain second.
                    intResult = intValue & 1;
                    if (intResult != 0)
                    {
                        bStatus = false;
                        statusInfo[intCount].description = "Byte One :DAC Zero Status'";
                        statusInfo[intCount].name = "DAC Zero Status";
                        statusInfo[intCount].index = intCount;

                        intCount++;
                    }

                    intResult = intValue & 2;
                    if (intResult != 0)
                    {
                        bStatus = false;
                        statusInfo[intCount].description = "Byte One :DAC Gain Status'";
                        statusInfo[intCount].name = "DAC Gain Status";
                        statusInfo[intCount].index = intCount;

                        intCount++;
                    }
                }

                // Byte 2 tests only the bit with value 1. Its other bits are ignored, as are bits
                // above 4 in byte 0 and bits above 2 in byte 1.
                if (i == 2)
                {
                    intResult = intValue & 1;
                    if (intResult != 0)
                    {
                        bStatus = false;
                        statusInfo[intCount].description = "Byte Two :Floating Point Status'";
                        statusInfo[intCount].name = "Floating Point Status";
                        statusInfo[intCount].index = intCount;

                        intCount++;
                    }
                }

                // Each byte's item is unregistered after it is read, so the next call registers it
                // again from scratch.
                dtgItems.UnRegister(dtgItems.GetItemByName(svItemName));
            }

            // true only when no tested bit was set in any byte that could be registered and read.
            return bStatus;
        }

        /// <summary>
        /// Handeles the Diagonosis First byte .
        /// </summary>
        /// <param name="i"></param>
        /// <param name="iValue"></param>
        /// <param name="intResult"></param>
        /// <param name="blnStatus"></param>
        /// <param name="statusInfo"></param>
        /// <param name="intCount"></param>
        public static void CheckDiagnosisByte0(Int32 i, Int32 iValue, Int32 intResult, ref Boolean blnStatus, ref StatusInformation[] statusInfo, ref Int32 intCount)
        {
            // Does nothing unless i is 0, so the loop can call it for every byte. A byte-0 value
            // of 5 (bits 1 and 4) adds the Typecode entry at intCount and the final assembly
            // number entry at intCount + 1, leaving intCount two higher.
            if (i == 0)
            {
                intResult = iValue & 1;
                if (intResult != 0)
                {
                    blnStatus = false;
                    statusInfo[intCount].description = "Byte Zero :Typecode Status'";
                    statusInfo[intCount].name = "Typecode Status";
                    statusInfo[intCount].index = intCount;

                    intCount++;

                }

                intResult = iValue & 2;
                if (intResult != 0)
                {
                    blnStatus = false;
                    statusInfo[intCount].description = "Byte Zero :Sensor status'";
                    statusInfo[intCount].name = "Sensor status";
                    statusInfo[intCount].index = intCount;

                    intCount++;
                }

                intResult = iValue & 4;
                if (intResult != 0)
                {
                    blnStatus = false;
                    statusInfo[intCount].description = "Byte Zero :Final assembly number status'";
                    statusInfo[intCount].name = "Final assembly number status";
                    statusInfo[intCount].index = intCount;

                    intCount++;
                }
            }


        }

        /// <summary>
        /// To set Connect, DisConnect enabled/Disabled
        /// </summary>
        /// <param name="objMenuManager"></param>
        /// <param name="dtgItems"></param>
        /// <param name="blnIsConnected"></param>
        /// <param name="objCurrentCulture"></param>
        public static void SetConnectionStateMenus(DTGMenuManager objMenuManager, DTGSVItems dtgItems, ref Boolean blnIsConnected, CultureInfo objCurrentCulture)
        {

            // Reads the connection state and updates blnIsConnected through SetConnectState, then
            // passes that same state to EnableDisableMenus.
            objMenuManager.EnableDisableMenus(SetConnectState(dtgItems, ref blnIsConnected, objCurrentCulture));
        }

        public static ConnectState SetConnectState(DTGSVItems dtgItems, ref Boolean blnIsConnected, CultureInfo objCurrentCulture)
        {
            // &&private&&Connect must be registered before this runs. Its value is converted to
            // Int16 with the culture's number format, and the cast to ConnectState accepts any
            // number, named member or not.
            ConnectState eConnectionState = (ConnectState)Convert.ToInt16(dtgItems.GetItemCurrentValue("&&private&&Connect"), objCurrentCulture.NumberFormat);

            // Only ecsConnectOnline sets blnIsConnected to true. Every other state, including
            // values with no named member, sets it to false.
            if (eConnectionState == ConnectState.ecsConnectOnline)
                blnIsConnected = true;
            else
                blnIsConnected = false;
            return eConnectionState;

        }

        /// <summary>
        /// Registers svd items used by DTM only
        /// </summary>
        /// <param name="svItems"></param>
        public static void RegisterParameterizeSvdObjects(DTGSVItems svItems)
        {
            // Returns nothing and only logs each failure, so a caller cannot tell from this call
            // whether any registration failed.
            if (null == svItems.Register(DataTypeId.T_INTEGER, "sensorSerialNumber",
                         false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : sensorSerialNumber");

            if (null == svItems.Register(DataTypeId.T_INTEGER, "primaryValueUnit",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : primaryValueUnit");


            if (null == svItems.Register(DataTypeId.T_INTEGER, "primaryValueUnit_seq",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : primaryValueUnit_seq");

            if (null == svItems.Register(DataTypeId.T_INTEGER, "sensorUnits",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : sensorUnits");

            //Required to get lower/upper range values
            if (null == svItems.Register(DataTypeId.T_FLOAT, "sensorLimit_hiLim",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : sensorLimit_hiLim");

            if (null == svItems.Register(DataTypeId.T_FLOAT, "sensorLimit_loLim",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : sensorLimit_loLim");

            if (null == svItems.Register(DataTypeId.T_FLOAT, "minSpan",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : minSpan");

            //required to write lower/upper range values.
            if (null == svItems.Register(DataTypeId.T_FLOAT, "Mapper_PV_UpperRange",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : Mapper_PV_UpperRange");

            if (null == svItems.Register(DataTypeId.T_FLOAT, "Mapper_PV_LowerRange",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : Mapper_PV_LowerRange");


            if (null == svItems.Register(DataTypeId.T_FLOAT, "damping",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : damping");


            // mfrId, mfrDeviceType and DEVICE_ID_DISPLAY are also registered by
            // RegisterIdentifySvdObjects; here they are registered again with the same types.
            if (null == svItems.Register(DataTypeId.T_INTEGER, "mfrId", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register mfrId");
                //Not treated as a failure
            }

            if (null == svItems.Register(DataTypeId.T_INTEGER, "mfrDeviceType", true,
                   DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register mfrDeviceType");
                //Not treated as a failure
            }

            if (null == svItems.Register(DataTypeId.T_STRING, "DEVICE_ID_DISPLAY", false,
                    DTGSVItemType.dtgCmdOnlyParameter))
            {
                DebugTrace.LogError(ComponentName, "Failed to Register DEVICE_ID_DISPLAY");
                //Not treated as a failure
            }


            //Required to populate LVL_PV Unit DD item
            if (null == svItems.Register(DataTypeId.T_FLOAT, "Mapper_PV",
                    false, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : Mapper_PV");

            //Required for Clearing the Current Mode
            if (null == svItems.Register(DataTypeId.T_INTEGER, "&&private&&CurrentSource",
                    true, DTGSVItemType.dtgCmdOnlyParameter))
                DebugTrace.LogError(ComponentName, "Failed to register : &&private&&CurrentSource");
        }

        /// <summary>
        /// Gets New Key to sort the dictionary as per the predefined Order by inserting the order index infront of the Key
        /// </summary>
        /// <param name="strPresentKey">Present Key which should be formatted to set the Order value infront of the Prsent Key</param>
        /// <returns>
        /// Returns New Key .
        /// </returns>
        public static string GetOrderIndexBasedOnKeyandReturnNewKey(string strPresentKey)
        {
            // Maps a key to a fixed order index and returns the index and the key joined together.
            // "Mapper_SV_Value" becomes "1Mapper_SV_Value", and "DTM_Status" becomes
            // "4DTM_Status".
            char[] delimiterChars = { '_' };
            // Only the text before the first underscore is matched, and for a Mapper key the text
            // before the second one, such as "Mapper_PV". A key with no underscore is matched whole.
            string[] keyList = strPresentKey.Split(delimiterChars);
            int KeyFormatOrderIndex = -1;

            // A key that is "Mapper" with nothing after it falls back to keyList[0] and matches no
            // case.
            switch (keyList[0] == "Mapper" && keyList.Length > 1 ? keyList[0] + "_" + keyList[1] : keyList[0])
            {
                case "Mapper_PV":
                    {
                        KeyFormatOrderIndex = 0;
                        break;
                    }
                case "Mapper_SV":
                    {
                        KeyFormatOrderIndex = 1;
                        break;
                    }
                case "Mapper_TV":
                    {
                        KeyFormatOrderIndex = 2;
                        break;
                    }
                case "Mapper_QV":
                    {
                        KeyFormatOrderIndex = 3;
                        break;
                    }
                case "DTM":
                    {
                        KeyFormatOrderIndex = 4;
                        break;
                    }
                // A key reaches this case only when its text before the first underscore is
                // exactly "Output current[%]".
                case "Output current[%]":
                    {
                        KeyFormatOrderIndex = 5;
                        break;
                    }
            }
            // Unmatched keys keep -1 and come back as "-1" followed by the key, so "Temp_1"
            // becomes "-1Temp_1". Each matched index is one digit, so matched keys differ in their
            // first character, and keys with the same index then order by the original key.
            return KeyFormatOrderIndex + strPresentKey;
        }

        /// <summary>
        /// Dictionary which holds the all the DTGAnalog and DTGLargeDigital User controls
        /// </summary>
        public static SortedDictionary<string, Control> ObjDictObservePanelLayoutVisibility
        {
            // The getter returns the shared dictionary itself, so a change made by one caller is
            // seen by all. The setter replaces it for every caller and accepts null.
            get { return _objDictObservePanelLayoutVisibility; }
            set { _objDictObservePanelLayoutVisibility = value; }
        }

        // Creating object for DTG controls
        public static DTGAnalog ObjAnalog 
        {
            // Plain static accessors: one analog, one bar graph and one digital control reference
            // shared across the process, each null until set.
            get { return MethodHelper._objAnalog; } 
            set { MethodHelper._objAnalog = value; }
        }

        public static DTGBarGraph Graph 
        {
            get { return MethodHelper._graph; }
            set { MethodHelper._graph = value; }
        }

        public static DTGDigital ObjDigital 
        {
            get { return MethodHelper._objDigital; }
            set { MethodHelper._objDigital = value; }
        }

        /// <summary>
        /// Control X coordinate
        /// </summary>
        public static int IntXDimension 
        {
            // Coordinates and counters kept between calls. Nothing in this class reads them, so
            // their meaning comes from the code that assigns them.
            get { return MethodHelper._intXDimension; } 
            set { MethodHelper._intXDimension = value; }
        }

        /// <summary>
        /// Control Y coordinate
        /// </summary>
        public static int IntYDimension 
        {
            get { return MethodHelper._intYDimension; }
            set { MethodHelper._intYDimension = value; }
        }
        
        /// <summary>
        /// It Store the previous Graph type
        /// </summary>
        public static int IntPreGraphType 
        {
            // Holds whatever graph type a caller last stored; like the other int fields, it starts
            // at 0.
            get { return MethodHelper._intPreGraphType; } 
            set { MethodHelper._intPreGraphType = value; }
        }

        /// <summary>
        /// Analog count
        /// </summary>
        public static int IntAnalogCount 
        { 
            get { return MethodHelper._intAnalogCount; }
            set { MethodHelper._intAnalogCount = value; }
        }
        
        /// <summary>
        /// Graph Y coordinate
        /// </summary>
        public static int IntPreviousY 
        {
            get { return MethodHelper._intPreviousY; }
            set { MethodHelper._intPreviousY = value; }
        }
    }
}
