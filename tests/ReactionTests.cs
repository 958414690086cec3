/*
 * Drives AlwaysView through the Dtm fixture and checks what follows from each change. Changes come
 * from writing items with Set, changing device values and then uploading, running a named
 * sequence, or calling NotifyChanged directly. Covered are mirrored items (tags, descriptor, write
 * protection, sensor type, access level), identity and firmware checks, level classification, unit
 * and range propagation, culture and lock events, routing of change flags to the frame, texts and
 * menus, and tear-down. Each test owns a fresh Dtm, so event handlers and the fixture's dialog
 * instance do not carry over into other tests.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.DTM500.Library;
using LLTHART;
using Xunit;

namespace Tests
{
    /// <summary>
    /// AlwaysView's reactions to item changes, its texts and menus, and its tear-down.
    /// </summary>
    public class ReactionTests
    {
        [Fact]
        public void TagsAndDescriptorAreMirroredBothWaysWithTheirLengthRules()
        {
            using (Dtm dtm = new Dtm())
            {
                // The descriptor is copied as is in one direction. In the other it is upper-cased
                // and cut to 16 characters, so the 19 characters of longer-than-sixteen become
                // LONGER-THAN-SIXT.
                dtm.Set("descriptor", "abc");
                Assert.Equal("abc", dtm.Get("&&private_PM&&Descriptor"));
                dtm.Set("&&private_PM&&Descriptor", "longer-than-sixteen");
                Assert.Equal("LONGER-THAN-SIXT", dtm.Get("descriptor"));
                // The tag is upper-cased and cut to 8 characters, while the long tag is copied
                // unchanged, spaces and lower case included.
                dtm.Set("&&private_PM&&TagName", "level-transmitter");
                Assert.Equal("LEVEL-TR", dtm.Get("TAG"));
                dtm.Set("longTag", "tank farm east");
                Assert.Equal("tank farm east", dtm.Get("&&private_PM&&LongTagName"));
            }
        }

        [Fact]
        public void TheStoryBitKeepsTheMirrorFromCopying()
        {
            using (Dtm dtm = new Dtm())
            {
                int handle;
                dtm.Set("TAG", "AAA");
                // With the view unregistered at the private tag item, the Set is not mirrored
                // right away. The two NotifyChanged calls then differ only in their flags: 8
                // leaves TAG at AAA, and 0 copies bbb upper-cased.
                dtm.Manager.GetItemHandle("&&private_PM&&TagName", out handle);
                dtm.Manager.fncUnRegisterViewAtAppletItem(1, handle, false);
                dtm.Set("&&private_PM&&TagName", "bbb");
                ((IView)dtm.View).NotifyChanged(handle, false, 8, 0);
                Assert.Equal("AAA", dtm.Get("TAG"));
                ((IView)dtm.View).NotifyChanged(handle, false, 0, 0);
                Assert.Equal("BBB", dtm.Get("TAG"));
            }
        }

        [Fact]
        public void IdentityItemsSetTheDeviceIdFirmwareFlagAndRevision()
        {
            using (Dtm dtm = new Dtm())
            {
                // The device reports revision 6 before the upload, so the view's revision must
                // come from uploaded data.
                dtm.Device["Hart_univCmdRev"] = "6";
                dtm.Upload();
                Assert.Equal("0x1A5", dtm.Get("DEVICE_ID_DISPLAY"));
                Assert.Equal(5, dtm.Always.DEVICE_MFR_TYPE);
                Assert.Equal(6, dtm.View.CurrentDeviceRevision);
                Assert.True(dtm.Always.IsFirmware_01_00_03_Plus);
                // The flag is false for 01.00.03 itself and for 00.09.09, and true for 02.00.00,
                // so it is expected only above 01.00.03.
                dtm.Set("ElectronicServices_softwareRevision_ASCII", "01.00.03");
                Assert.False(dtm.Always.IsFirmware_01_00_03_Plus);
                dtm.Set("ElectronicServices_softwareRevision_ASCII", "02.00.00");
                Assert.True(dtm.Always.IsFirmware_01_00_03_Plus);
                dtm.Set("ElectronicServices_softwareRevision_ASCII", "00.09.09");
                Assert.False(dtm.Always.IsFirmware_01_00_03_Plus);
            }
        }

        [Fact]
        public void LevelClassificationAndLinStateFollowTheDevice()
        {
            using (Dtm dtm = new Dtm())
            {
                // Handlers are attached before the upload, so events raised while uploading are
                // recorded.
                List<string> raised = new List<string>();
                dtm.Always.OnClassificationChanged += (s, e) => raised.Add("classification");
                dtm.Always.OnLinClassificationChanged += (s, e) => raised.Add("lin " + e.CurrentLinClassification);
                dtm.Device["LVLMeasurement_Lin_Classification"] = "68";
                dtm.Upload();
                Assert.Equal(4.25f, dtm.Always.LevelValue);
                Assert.Equal("4.25", dtm.Get("LVLMeasurement_Level_Obj_value_dummy"));
                Assert.Equal(68, dtm.Always.ClassificationType);
                Assert.Equal("DRAVEVIO DTM LLT HART Print.XML", dtm.Get("&&private&&PRINT_FILE"));
                Assert.Contains("classification", raised);
                Assert.Contains("lin 68", raised);
                // With classification 68, the family item is 68 while the linearization table is
                // enabled and 69 while it is disabled.
                dtm.Set("LVLMeasurement_LIN_Table_Enabled_State", "1");
                Assert.Equal("68", dtm.Get("LVLMeasurement_Lin_Classification_LvlFamily"));
                dtm.Set("LVLMeasurement_LIN_Table_Enabled_State", "0");
                Assert.Equal("69", dtm.Get("LVLMeasurement_Lin_Classification_LvlFamily"));
            }
        }

        [Fact]
        public void WriteProtectionAccessLevelAndSensorTypeAreMirrored()
        {
            using (Dtm dtm = new Dtm())
            {
                int accessChanges = 0;
                dtm.Always.OnHartAccessLevelChanged += (s, e) => accessChanges++;
                // Device values are set before the upload so the dummy mirrors and AccessType can
                // be checked against them.
                dtm.Device["ElettronicServices_swWriteProtection"] = "1";
                dtm.Device["Mapper_Sensor_Type"] = "3";
                dtm.Device["Hart_HartAccessLevel"] = "4";
                dtm.Device["Dummy_Hart_HartAccessLevel"] = "4";
                dtm.Upload();
                Assert.Equal("1", dtm.Get("Dummy_ElettronicServices_swWriteProtection"));
                Assert.Equal("3", dtm.Get("Dummy_Mapper_Sensor_Type"));
                Assert.Equal("4", dtm.Get("Hart_HartAccessLevel"));
                Assert.Equal(4, dtm.Always.AccessType);
                Assert.NotEqual(0, accessChanges);
                // Only the device's dummy access level drops to 0. After the access-level sequence
                // AccessType follows it, while Hart_HartAccessLevel keeps 4.
                dtm.Device["Dummy_Hart_HartAccessLevel"] = "0";
                dtm.Always.StartSequence("Seq_Read_Access_Lvl", false);
                Assert.Equal(0, dtm.Always.AccessType);
                Assert.Equal("4", dtm.Get("Hart_HartAccessLevel"));
            }
        }

        [Theory]
        [InlineData("1", "1")]
        [InlineData("4", "3")]
        public void AConnectedMaintenanceOrOperatorUserLosesTheFirmwareUpdateMenu(string userLevel, string menuState)
        {
            // The fixture starts disconnected so the user level can be set before the connect that
            // decides the menu state: level 1 gives state 1 and level 4 gives state 3.
            using (Dtm dtm = new Dtm(connect: false))
            {
                dtm.Set("&&private&&UserLevel", userLevel);
                dtm.Set("&&private&&Connect", "1");
                Assert.Equal(menuState, dtm.Get("&&Menu_State&&FirmwareUpdate"));
                Assert.Equal((SV4USER)int.Parse(userLevel), dtm.Always.UserLevel);
            }
        }

        [Fact]
        public void CountryCodeLockAndImportReachTheView()
        {
            using (Dtm dtm = new Dtm())
            {
                List<int> cultures = new List<int>();
                List<int> locks = new List<int>();
                // One country code write must raise exactly one culture event. The two lock writes
                // must raise their values in order.
                dtm.Always.OnCultureChanged += (s, e) => cultures.Add(e.CountryCode());
                dtm.Always.FdtLockStatus += (s, e) => locks.Add(e.GetValue);
                dtm.Set("&&private&&CountryCode", "1031");
                Assert.Equal(new[] { 1031 }, cultures);
                Assert.Equal(1031, dtm.Always.CurrentFrameCulture.LCID);
                Assert.Equal(1031, dtm.Always.GetCountryCode);
                dtm.Set("&&private_Fdt&&Locked", "1");
                dtm.Set("&&private_Fdt&&Locked", "0");
                Assert.Equal(new[] { 1, 0 }, locks);
            }
        }

        [Fact]
        public void ALengthUnitChangeClampsTheRangesAndMovesThePvUnit()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                // Both ranges are set to 12 and 15 first. Changing the level unit to 44 must clamp
                // both to 10 and copy 44 to the PV unit, and a later PV unit change must be copied
                // back to the level unit.
                dtm.Set("LVLMeasurement_LevelRange_Obj_Value_1", "12");
                dtm.Set("LVLMeasurement_Ullage_Range_Obj_Value_1", "15");
                dtm.Set("LVLMeasurement_Level_Obj_unit", "44");
                Assert.Equal("10", dtm.Get("LVLMeasurement_LevelRange_Obj_Value_1"));
                Assert.Equal("10", dtm.Get("LVLMeasurement_Ullage_Range_Obj_Value_1"));
                Assert.Equal("44", dtm.Get("Mapper_PV_Unit"));
                dtm.Set("Mapper_PV_Unit", "49");
                Assert.Equal("49", dtm.Get("LVLMeasurement_Level_Obj_unit"));
            }
        }

        [Fact]
        public void ANonLengthUnitIsNotPropagated()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                dtm.Set("LVLMeasurement_LevelRange_Obj_Value_1", "12");
                // Unit 32 leaves the range at 12 and the PV unit at its uploaded 45.
                dtm.Set("LVLMeasurement_Level_Obj_unit", "32");
                Assert.Equal("12", dtm.Get("LVLMeasurement_LevelRange_Obj_Value_1"));
                Assert.Equal("45", dtm.Get("Mapper_PV_Unit"));
                // With PV assignment 4, the PV unit is copied to the linearization and volume
                // units. Of the two writes, 41 and then 40, the last one is what they hold.
                dtm.Set("Mapper_PV_Assignment", "4");
                dtm.Set("Mapper_PV_Unit", "41");
                dtm.Set("Mapper_PV_Unit", "40");
                Assert.Equal("40", dtm.Get("Mapper_LIN_Units"));
                Assert.Equal("40", dtm.Get("LVLMeasurement_LinLevel_VolumeObj_unit"));
            }
        }

        [Fact]
        public void TheRangeUnitSetsThePvUnitAndLinPointsAreAnnounced()
        {
            using (Dtm dtm = new Dtm())
            {
                int linPoints = 0;
                dtm.Always.OnLinPointsRead += (s, e) => linPoints++;
                dtm.Upload();
                // The range unit changes only on the device, so the PV unit can only become 47
                // through the range-value sequence.
                dtm.Device["Mapper_PV_RangeUnit"] = "47";
                dtm.Always.StartSequence("Calib_RangeValue_Upload", false);
                Assert.Equal("47", dtm.Get("Mapper_PV_Unit"));
                // A single write to the lin-points item must announce the points exactly once.
                dtm.Set("DataSet_dummy_LinPoints", "1");
                Assert.Equal(1, linPoints);
            }
        }

        [Fact]
        public void OtherItemsAreRoutedAndItemListChangesReachTheFrame()
        {
            using (Dtm dtm = new Dtm())
            {
                // The unit item is routed to the shared helper, which must now name it as the
                // current object.
                dtm.Set("LVLMeasurement_T_Obj_unit", "33");
                Assert.Equal("LVLMeasurement_T_Obj_unit", Helper.CurrentObjectName);
                IView view = dtm.View;
                // Flags decide what reaches the frame: 0 sends one list change, 16 sends nothing.
                // Flag 8 followed by two forced list changes adds only one more entry in total.
                view.NotifyChanged(5, false, 0, 0);
                Assert.Equal(new[] { "list NormalSequence" }, dtm.Frame);
                view.NotifyChanged(5, false, 16, 0);
                Assert.Single(dtm.Frame);
                view.NotifyChanged(5, false, 8, 0);
                dtm.Always.CallFDTItemListChanged();
                dtm.Always.CallFDTItemListChanged();
                Assert.Equal(2, dtm.Frame.Count);
            }
        }

        [Fact]
        public void TextsAndMenusComeFromTheView()
        {
            using (Dtm dtm = new Dtm())
            {
                // The resource text and the Connect menu must come from the view. The view's
                // dialog must be the fixture, which the fixture registered as the dialog instance.
                IResource resource = dtm.View;
                Assert.Equal("Bar Graph", resource.GetTextFromResource("BARGRAPH"));
                Assert.Equal(MenuType.MenuHolder, dtm.Always.GetMenu("Connect").Type);
                Assert.Same(dtm, dtm.Always.GetDtgDlg);
            }
        }

        [Fact]
        public void DisposeUnregistersTheViewAndReleasesTheFrame()
        {
            using (Dtm dtm = new Dtm())
            {
                // Dispose must release the frame and then clean up the dialog, in that order.
                // Afterwards a TAG write is no longer mirrored, and a later Destroy adds no
                // further frame entry.
                dtm.View.Dispose();
                Assert.Equal(new[] { "released", "dialog cleaned up" }, dtm.Frame);
                dtm.Set("TAG", "AFTER");
                Assert.NotEqual("AFTER", dtm.Get("&&private_PM&&TagName"));
                ((IView)dtm.View).Destroy();
                Assert.Equal(2, dtm.Frame.Count);
            }
        }
    }
}
