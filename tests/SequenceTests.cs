/*
 * Exercises the sequence machinery end to end, both through the view's parameterize requests and
 * through StartSequence and StartSequenceUsingQueue on the always view. The tests check which
 * device values are read or written, which completion callbacks and view events fire and in what
 * order, and which follow-up sequences run after certain writes. They also check that starting is
 * refused while disconnected, while an import is active, or for an unknown name. The Listen helper
 * turns the view's events into a list of strings so that the order of events can be compared as
 * one joined string.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using DRAVEVIO.DTM500.Library;
using LLTHART;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Upload, download and cancel through the frame's Do, and the sequence state machines.
    /// </summary>
    public class SequenceTests
    {
        /// <summary>
        /// Upload returns 1 here and copies the device's tag, PV unit and operation state into the
        /// stored items.
        /// </summary>
        [Fact]
        public void UploadReadsTheDeviceAndCompletesOnce()
        {
            using (Dtm dtm = new Dtm())
            {
                Assert.Equal(1, dtm.Upload());
                Assert.Equal("LLT-1", dtm.Get("TAG"));
                Assert.Equal("45", dtm.Get("Mapper_PV_Unit"));
                Assert.Equal("14", dtm.Get("&&private&&OperationState"));
            }
        }

        /// <summary>
        /// The Upload is done first so that the items exist before being changed. The completion
        /// callback must fire exactly once, and the changed values must reach the device.
        /// </summary>
        [Fact]
        public void DownloadWritesTheStoredValuesToTheDevice()
        {
            using (Dtm dtm = new Dtm())
            {
                int completions = 0;
                dtm.Upload();
                dtm.Set("TAG", "X");
                dtm.Set("damping", "2.5");
                dtm.View.Do(OnlineParameterizeRequest.Download, success => completions++, null);
                Assert.Equal(1, completions);
                Assert.Equal("X", dtm.Device["TAG"]);
                Assert.Equal("2.5", dtm.Device["damping"]);
            }
        }

        [Fact]
        public void ADisconnectedDownloadFailsAtOnceAndCancelCompletes()
        {
            // With connect false, the Download request completes at once with false. A Cancel
            // request then completes with true, so the list records both outcomes in order.
            using (Dtm dtm = new Dtm(connect: false))
            {
                List<bool> completions = new List<bool>();
                dtm.View.Do(OnlineParameterizeRequest.Download, completions.Add, null);
                Assert.Equal(new[] { false }, completions);
                dtm.View.Do(OnlineParameterizeRequest.Cancel, completions.Add, null);
                Assert.Equal(new[] { false, true }, completions);
            }
        }

        /// <summary>
        /// Each case names a sequence and the exact space-joined events it must raise, in order.
        /// SeqReadPVParameters, for instance, raises OnReadLinPoints and then DeviceSetupCommit.
        /// </summary>
        [Theory]
        [InlineData("Parameterize_Upload", "OnParameterizeUploadCompleted")]
        [InlineData("SIM_UPLOAD_1", "OnSimulationReadSequenceComplete SIM_UPLOAD_1")]
        [InlineData("Service_Lvl_Upload", "OnServiceLevelUploadReadSequenceComplete Service_Lvl_Upload")]
        [InlineData("SeqReadPVParameters", "OnReadLinPoints DeviceSetupCommit")]
        [InlineData("Seq_Read_Diagnosis", "OnDiagnosisReadSequenceComplete")]
        public void AReadAdjustsOnTheFirstInactiveAndRaisesItsEventOnTheSecond(string sequence, string events)
        {
            using (Dtm dtm = new Dtm())
            {
                List<string> raised = Listen(dtm.Always);
                // The connection is toggled off and on before the read, which resets the
                // connection state the sequence sees when it starts.
                dtm.Set("&&private&&Connect", "0");
                dtm.Set("&&private&&Connect", "1");
                dtm.Device["Current_Out_actualOutputValue"] = "12.5";
                Assert.Equal(GeneralCodes.DTG_SUCCESS, dtm.Always.StartSequence(sequence, false));
                Assert.Equal(events, string.Join(" ", raised));
                // Only the simulation read copies the device's output value into the stored item,
                // so that value is checked just for SIM_UPLOAD_1.
                if (sequence == "SIM_UPLOAD_1")
                    Assert.Equal("12.5", dtm.Get("Current_Out_actualOutputValue"));
            }
        }

        /// <summary>
        /// After the parameterize download writes damping, a PV read follows. That read brings the
        /// device's Mapper_PV of 7.5 into the stored items and raises OnReadLinPoints.
        /// </summary>
        [Fact]
        public void AParameterizeDownloadIsFollowedByThePvRead()
        {
            using (Dtm dtm = new Dtm())
            {
                List<string> raised = Listen(dtm.Always);
                dtm.Device["Mapper_PV"] = "7.5";
                dtm.Set("damping", "3");
                Assert.Equal(GeneralCodes.DTG_SUCCESS, dtm.Always.StartSequence("Parameterize_Download", false));
                Assert.Equal("3", dtm.Device["damping"]);
                Assert.Contains("OnReadLinPoints", raised);
                Assert.Equal("7.5", dtm.Get("Mapper_PV"));
            }
        }

        /// <summary>
        /// Writing the lock item triggers Service_Lvl_Upload. That upload copies the device's
        /// access level 4 back into the stored item.
        /// </summary>
        [Fact]
        public void ALockWriteIsFollowedByTheServiceLevelUpload()
        {
            using (Dtm dtm = new Dtm())
            {
                List<string> raised = Listen(dtm.Always);
                dtm.Device["Hart_HartAccessLevel"] = "4";
                dtm.Device["Dummy_Hart_HartAccessLevel"] = "4";
                dtm.Set("Hart_LockDevice", "1");
                dtm.Always.StartSequence("Seq_Wr_lockUnlockDev", false);
                Assert.Equal("1", dtm.Device["Hart_LockDevice"]);
                Assert.Contains("OnServiceLevelUploadReadSequenceComplete Service_Lvl_Upload", raised);
                Assert.Equal("4", dtm.Get("Hart_HartAccessLevel"));
            }
        }

        /// <summary>
        /// After Parameterize_Upload reads the classification, the records of Parameterize_Download
        /// are listed. Slots 0 and 2 are always present, while 181_R_SLOT4 appears for 68 and not
        /// for 69.
        /// </summary>
        [Theory]
        [InlineData("69", false)]
        [InlineData("68", true)]
        public void ThePvReadRecordsFollowTheClassification(string classification, bool slot4)
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Device["LVLMeasurement_Lin_Classification"] = classification;
                dtm.Always.StartSequence("Parameterize_Upload", false);
                List<string> records;
                dtm.Manager.GetAllRecordsOfSequence("Parameterize_Download", out records);
                Assert.Contains("181_R_SLOT0", records);
                Assert.Contains("181_R_SLOT2", records);
                Assert.Equal(slot4, records.Contains("181_R_SLOT4"));
            }
        }

        [Fact]
        public void StartingIsRefusedWhileDisconnectedOrImportingOrForAnUnknownSequence()
        {
            using (Dtm dtm = new Dtm(connect: false))
            {
                // Both the direct and the queued start fail while disconnected, and the queued one
                // adds nothing to the frame.
                Assert.Equal(GeneralCodes.DTG_ERROR, dtm.Always.StartSequence("Upload", false));
                Assert.Equal(GeneralCodes.DTG_ERROR, dtm.Always.StartSequenceUsingQueue("Upload"));
                Assert.Empty(dtm.Frame);
                dtm.Set("&&private&&Connect", "1");
                // Once connected, an unknown name still fails.
                Assert.Equal(GeneralCodes.DTG_ERROR, dtm.Always.StartSequence("Unknown", false));
                dtm.Set("&&private&&ImportActive", "1");
                // An active import also blocks a known sequence, even while connected.
                Assert.Equal(GeneralCodes.DTG_ERROR, dtm.Always.StartSequence("Upload", false));
            }
        }

        [Fact]
        public void AQueuedSequenceGoesToTheFrame()
        {
            using (Dtm dtm = new Dtm())
            {
                // A queued start only hands the name to the frame, recorded as "queue <name>", and
                // reports success.
                Assert.Equal(GeneralCodes.DTG_SUCCESS, dtm.Always.StartSequenceUsingQueue("Seq_Read_Diagnosis"));
                Assert.Equal(new[] { "queue Seq_Read_Diagnosis" }, dtm.Frame);
            }
        }

        [Theory]
        [InlineData("Seq_Set_Range", "Mapper_PV_UpperRange")]
        [InlineData("DownloadUserCurve", "Linearizationpoint_OutputValue_01")]
        public void TheRangeAndUserCurveWritesTraceTheDownloadSequence(string sequence, string item)
        {
            using (Dtm dtm = new Dtm())
            using (StringWriter trace = new StringWriter())
            using (TextWriterTraceListener listener = new TextWriterTraceListener(trace))
            {
                dtm.Upload();
                dtm.Set(item, "12");
                // Trace.Listeners is process-wide, so the listener is added only around the run
                // and is removed in finally. This keeps it from collecting output from other tests
                // or outliving the StringWriter.
                Trace.Listeners.Add(listener);
                try
                {
                    Assert.Equal(GeneralCodes.DTG_SUCCESS, dtm.Always.StartSequence(sequence, false));
                }
                finally
                {
                    Trace.Listeners.Remove(listener);
                }
                // The listener is flushed so that buffered trace text is in the StringWriter
                // before it is searched.
                listener.Flush();
                Assert.Equal("12", dtm.Device[item]);
                // Both the range write and the user curve write are expected to report their state
                // through the download sequence's state-changed trace line.
                Assert.Contains("toma objDownloadSeq_SequenceStateChanged alwaysview: Download", trace.ToString());
            }
        }

        [Fact]
        public void ATableActionSendsTheCompletion()
        {
            using (Dtm dtm = new Dtm())
            {
                int completions = 0;
                // The callback field is set directly, because StartSequence takes no completion.
                // The table action must call it exactly once.
                dtm.View._callback = success => completions++;
                dtm.Set("LinearizationTable_Action", "1");
                Assert.Equal(GeneralCodes.DTG_SUCCESS, dtm.Always.StartSequence("Seq_LinearizationTable_Action", false));
                Assert.Equal("1", dtm.Device["LinearizationTable_Action"]);
                Assert.Equal(1, completions);
            }
        }

        /// <summary>
        /// Subscribes to six view events and records each as its name. For three of them the
        /// e.Object value is appended, which lets tests compare the order of events as one string.
        /// </summary>
        private static List<string> Listen(IAlwaysView view)
        {
            List<string> raised = new List<string>();
            view.OnParameterizeUploadCompleted += (s, e) => raised.Add("OnParameterizeUploadCompleted");
            view.OnSimulationReadSequenceComplete += (s, e) => raised.Add("OnSimulationReadSequenceComplete " + e.Object);
            view.OnServiceLevelUploadReadSequenceComplete += (s, e) => raised.Add("OnServiceLevelUploadReadSequenceComplete " + e.Object);
            view.OnReadLinPoints += (s, e) => raised.Add("OnReadLinPoints");
            view.DeviceSetupCommit += (s, e) => raised.Add("DeviceSetupCommit");
            view.OnDiagnosisReadSequenceComplete += (s, e) => raised.Add("OnDiagnosisReadSequenceComplete");
            return raised;
        }
    }
}
