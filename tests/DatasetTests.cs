/*
 * Exercises the queries the frame makes through IDTMStartAlwaysCallback: fetching the diagnosis
 * and single-access datasets, comparing stored values with the device, reading the online status
 * and verifying ranges. Each test builds its own Dtm in a using block, so the temporary data
 * folder is disconnected and deleted even when an assertion fails. Most tests call Upload first so
 * the stored items match the device. They then change stored items with Set, or device values
 * through Device, to move a query from its agreeing result to its differing one.
 */
using System.Linq;
using DRAVEVIO.DTM500.Library;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The frame's dataset, diagnosis, status and verify queries.
    /// </summary>
    public class DatasetTests
    {
        [Fact]
        public void TheDiagnosisDatasetHoldsTheTwentyThreeItems()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                DatasetItem[] dataset = null;
                // The dataset comes back through the ref parameter, so starting from null shows
                // the call really filled it; the bool result only reports that the call succeeded.
                Assert.True(((IDTMStartAlwaysCallback)dtm.View).FetchDatasetforDiagnosisComparison(ref dataset));
                Assert.Equal(23, dataset.Length);
                // DEVICE_ID and qvUnit are checked by position as the first and last of the 23
                // items; TAG is looked up by name because its position is not part of what is
                // asserted.
                Assert.Equal("DEVICE_ID", dataset[0].Parameter);
                Assert.Equal("1234567", dataset[0].Value);
                Assert.Equal("LLT-1", dataset.Single(item => item.Parameter == "TAG").Value);
                Assert.Equal("qvUnit", dataset[22].Parameter);
            }
        }

        [Fact]
        public void TheComparisonFindsStoredValuesThatDifferFromTheDevice()
        {
            using (Dtm dtm = new Dtm())
            {
                IDTMStartAlwaysCallback callback = dtm.View;
                // The flag starts at the opposite of the expected result, so the identical status
                // after the upload can only have been written by the call.
                DatasetComparisonStatusFlag status = DatasetComparisonStatusFlag.DatasetDifferent;
                StatusInformation[] statusInfo = null;
                dtm.Upload();
                Assert.True(callback.CompareOnlineDiagnosisDataset(ref status, ref statusInfo));
                Assert.Equal(DatasetComparisonStatusFlag.DatasetIdentical, status);

                // Set changes only the stored items while the device keeps its uploaded values, so
                // exactly these two items now differ.
                dtm.Set("TAG", "OTHER");
                dtm.Set("Hart_univCmdRev", "5");
                Assert.True(callback.CompareOnlineDiagnosisDataset(ref status, ref statusInfo));
                Assert.Equal(DatasetComparisonStatusFlag.DatasetDifferent, status);
                // Entries without a name are skipped; the named ones must be exactly these two
                // items, in this order.
                Assert.Equal(new[] { "Hart_univCmdRev", "TAG" }, statusInfo.Where(info => info.name != null).Select(info => info.name));
            }
        }

        [Fact]
        public void TheOnlineStatusListsTheDiagnosisBits()
        {
            using (Dtm dtm = new Dtm())
            {
                IDTMStartAlwaysCallback callback = dtm.View;
                DeviceStatusFlag status = DeviceStatusFlag.DeviceError;
                StatusInformation[] statusInfo = null;
                dtm.Upload();
                Assert.True(callback.GetOnlineDeviceStatus(ref status, ref statusInfo));
                Assert.Equal(DeviceStatusFlag.OnlineDeviceIdentical, status);

                // Changing device values alone does not change the status; the diagnosis sequence
                // has to read them into the items first. 255 sets all eight bits of byte 0, and 3
                // sets the two lowest bits of byte 1.
                dtm.Device["diagnosisByte0"] = "255";
                dtm.Device["diagnosisByte1"] = "3";
                dtm.Always.StartSequence("Seq_Read_Diagnosis", false);
                Assert.True(callback.GetOnlineDeviceStatus(ref status, ref statusInfo));
                Assert.Equal(DeviceStatusFlag.DeviceError, status);
                Assert.Equal("DAC Gain Status", statusInfo.Last(info => info.name != null).name);
            }
        }

        [Fact]
        public void TheDatasetVerifiesOnlyInsideItsRanges()
        {
            using (Dtm dtm = new Dtm())
            {
                IDTMStartAlwaysCallback callback = dtm.View;
                dtm.Upload();
                // 21 response preambles must make verification fail. Restoring 20 means the next
                // failure can only come from the fixed output value of 21.6.
                Assert.True(callback.VerifyDataset());
                dtm.Set("numberRespPream", "21");
                Assert.False(callback.VerifyDataset());
                dtm.Set("numberRespPream", "20");
                dtm.Set("Current_Out_fixedOutputValue", "21.6");
                Assert.False(callback.VerifyDataset());
            }
        }

        /// <summary>
        /// Each row pairs an access type with the item list type the frame must receive when the
        /// list changes later in the test.
        /// </summary>
        [Theory]
        [InlineData(SingleDataAccessType.ReadSeparatorParameters, ItemListtype.OtherSequence)]
        [InlineData(SingleDataAccessType.WriteUAL_LDLParameters, ItemListtype.NormalSequence)]
        public void SingleDataAccessGivesTheItemsAndMarksRefusedWrites(SingleDataAccessType type, ItemListtype listType)
        {
            using (Dtm dtm = new Dtm())
            {
                IDTMStartAlwaysCallback callback = dtm.View;
                DatasetItem[] dataset = null;
                StatusInformation[] statusInfo = null;
                // Before any upload the fetch still returns 21 items, but verification fails and
                // reports every one of them in statusInfo.
                Assert.True(callback.FetchDatasetforSingleDataAccess(ref dataset, type));
                Assert.Equal(21, dataset.Length);
                Assert.False(callback.VerifyDatasetandUpdateforSingleDataAccess(ref dataset, ref statusInfo, type));
                Assert.Equal(21, statusInfo.Count(info => info.name != null));

                dtm.Upload();
                // After the upload the same dataset verifies, and a fresh fetch carries the
                // uploaded device values, such as 10.4 for the actual output value at index 20.
                Assert.True(callback.VerifyDatasetandUpdateforSingleDataAccess(ref dataset, ref statusInfo, type));
                Assert.True(callback.FetchDatasetforSingleDataAccess(ref dataset, type));
                Assert.Equal("Current_Out_actualOutputValue", dataset[20].Parameter);
                Assert.Equal("10.4", dataset[20].Value);
                // A forced list change followed by NotifyChanged with handle 5 and zero flags must
                // reach the frame. The frame's last entry then names the list type paired with
                // this access type.
                dtm.Always.CallFDTItemListChanged();
                ((IView)dtm.View).NotifyChanged(5, false, 0, 0);
                Assert.Equal("list " + listType, dtm.Frame.Last());
            }
        }
    }
}
