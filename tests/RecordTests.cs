/*
 * Drives sequences against a scripted or default device and checks how RecordMgr turns each reply
 * byte into dialogs, retries, abort events or result texts. Each test builds a Dtm, queues the
 * DialogResult answers the dialogs will receive in order, starts a sequence, and then inspects the
 * recorded dialog texts, the raised events and the device's stored values. The last test reads
 * response code texts from the built-in file and from one written into the Dtm folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.DTM500.Library;
using LLTHART;
using Xunit;

namespace Tests
{
    /// <summary>
    /// How RecordMgr interprets the device's replies while a sequence runs.
    /// </summary>
    public class RecordTests
    {
        /// <summary>
        /// With write protection set on the device, the first write record fails. The queued Abort
        /// answer ends the run before TAG is written, so the device keeps its original tag.
        /// </summary>
        [Fact]
        public void AWriteProtectedDeviceAsksAndAbortEndsTheSequence()
        {
            using (Dtm dtm = new Dtm())
            {
                // One abort answer leads to two OnAbortSequence events here, so the count checked
                // below is 2, not 1.
                List<AbortSeqEventArgs> aborts = new List<AbortSeqEventArgs>();
                dtm.Always.OnAbortSequence += (s, e) => aborts.Add(e);
                dtm.Device["ElettronicServices_swWriteProtection"] = "1";
                dtm.Set("Hart_deviceMessage", "CHANGED");
                dtm.Set("TAG", "CHANGED");
                // Only one answer is queued, which matches the single dialog asserted below.
                dtm.Answers.Enqueue(DialogResult.Abort);
                dtm.View.Do(OnlineParameterizeRequest.Download, null, null);
                Assert.Single(dtm.Dialogs);
                Assert.Contains("In Write Protect Mode", dtm.Dialogs[0]);
                // The dialog text names the failing record's command number, 17 here.
                Assert.Contains("17", dtm.Dialogs[0]);
                Assert.Equal(2, aborts.Count);
                Assert.Equal("LLT-1", dtm.Device["TAG"]);
            }
        }

        /// <summary>
        /// The three answers are consumed in order. Retry repeats the command 17 record, so dialogs
        /// 0 and 1 both come from it. Ignore moves on to the command 18 record, which fails too,
        /// and Abort then ends the sequence.
        /// </summary>
        [Fact]
        public void RetryRunsTheRecordAgainAndIgnoreGoesOn()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Device["ElettronicServices_swWriteProtection"] = "1";
                dtm.Set("TAG", "CHANGED");
                dtm.Answers.Enqueue(DialogResult.Retry);
                dtm.Answers.Enqueue(DialogResult.Ignore);
                dtm.Answers.Enqueue(DialogResult.Abort);
                dtm.Always.StartSequence("Identify_Download", false);
                Assert.Equal(3, dtm.Dialogs.Count);
                Assert.Contains("Command: 17", dtm.Dialogs[1]);
                Assert.Contains("Command: 18", dtm.Dialogs[2]);
            }
        }

        /// <summary>
        /// The scripted replies trace as follows. Command 3 gets 32 three times and then 0, so it
        /// is sent four times and succeeds. Command 181 gets 32 on all four tries, so after three
        /// repeats it is given up. No dialog is shown for either.
        /// </summary>
        [Fact]
        public void ABusyDeviceIsAskedAgainThreeTimesThenGivenUp()
        {
            ScriptedDevice device = new ScriptedDevice(32, 32, 32, 0, 32, 32, 32, 32);
            using (Dtm dtm = new Dtm(device: device))
            {
                dtm.Always.StartSequence("SeqReadPVParameters", false);
                Assert.Equal(new[] { 3, 3, 3, 3, 181, 181, 181, 181 }, device.Commands);
                Assert.Empty(dtm.Dialogs);
            }
        }

        [Fact]
        public void AccessRestrictedAbortsAndAnInvalidPasswordSaysSo()
        {
            // The replies 16, 16 and 2 go, in order, to the three sequences started below, one
            // record reply each.
            using (Dtm dtm = new Dtm(device: new ScriptedDevice(16, 16, 2)))
            {
                List<AbortSeqEventArgs> aborts = new List<AbortSeqEventArgs>();
                dtm.Always.OnAbortSequence += (s, e) => aborts.Add(e);
                dtm.Answers.Enqueue(DialogResult.Abort);
                dtm.Answers.Enqueue(DialogResult.Retry);
                dtm.Answers.Enqueue(DialogResult.Ignore);
                dtm.Always.StartSequence("Seq_Write_Service_Lvl", false);
                Assert.Contains("Access Restricted Please login as Service", dtm.Dialogs[0]);
                Assert.Equal(2, aborts.Count);
                Assert.Equal("Seq_Write_Service_Lvl", aborts[0].SequenceName);
                // The abort event carries both the sequence name and the device's response code.
                Assert.Equal(16, aborts[0].ResponseCode);

                // Retry does not run the record of the cancelled sequence again.
                dtm.Always.StartSequence("Seq_Write_Service_Lvl", false);
                // The second Seq_Write_Service_Lvl run used dialog 1, so the password reply
                // produces dialog 2. The two runs together add two more abort events.
                dtm.Always.StartSequence("Seq_Log_In_Access_Lvl", false);
                Assert.Contains("Invalid Password", dtm.Dialogs[2]);
                Assert.Equal(4, aborts.Count);
            }
        }

        [Fact]
        public void TheSelfTestResultIsReported()
        {
            // Reply 6 to the self-test record is turned into this description text and passed
            // through OnSelfTestSequenceComplete as e.Object.
            using (Dtm dtm = new Dtm(device: new ScriptedDevice(6)))
            {
                List<string> results = new List<string>();
                dtm.Always.OnSelfTestSequenceComplete += (s, e) => results.Add(e.Object);
                dtm.Always.StartSequence("Seq_Self_Test", false);
                Assert.Equal(new[] { "Field device has malfunctioned due to a hardware error or failure" }, results);
            }
        }

        [Fact]
        public void ACommunicationErrorNamesItsBit()
        {
            // 0x88 has the top bit set, so it is read as a communication-error byte, and the
            // remaining bit is named in the single dialog.
            using (Dtm dtm = new Dtm(device: new ScriptedDevice(0x88)))
            {
                dtm.Always.StartSequence("Seq_Write_Lin_State", false);
                Assert.Contains("CheckSum Error", Assert.Single(dtm.Dialogs));
            }
        }

        [Fact]
        public void SuppressedRepliesShowNoDialog()
        {
            // Reply 80 goes to SIM_UPLOAD_1 and 0x80 to Seq_Write_Lin_State, and neither run may
            // show a dialog.
            using (Dtm dtm = new Dtm(device: new ScriptedDevice(80, 0x80)))
            {
                dtm.Always.StartSequence("SIM_UPLOAD_1", false);
                dtm.Always.StartSequence("Seq_Write_Lin_State", false);
                Assert.Empty(dtm.Dialogs);
            }
        }

        [Fact]
        public void ResponseCodeTextsComeFromTheResponseCodeFile()
        {
            using (Dtm dtm = new Dtm())
            {
                Assert.Equal("Command Not Implemented", dtm.Always.ResCodeReader.GetDescription(48, 64));
                // An unknown code for a known command, and an unknown command, both yield an empty
                // string rather than an exception.
                Assert.Equal(string.Empty, dtm.Always.ResCodeReader.GetDescription(48, 99));
                Assert.Equal(string.Empty, dtm.Always.ResCodeReader.GetDescription(9999, 7));

                File.WriteAllText(Path.Combine(dtm.Folder, "ResponseCode.xml"), "<ResponseCodes><ResponseCode command=\"1\"><Code value=\"32\" Description=\"RESP_BUSY\"/></ResponseCode><ResponseCode command=\"2\"/><ResponseCode command=\"3\"><Code value=\"7\" Description=\"RESP_WRITE_PROTECTED\"/></ResponseCode></ResponseCodes>");
                // The reader is given the path of a DLL in the folder and picks up the
                // ResponseCode.xml written beside it. The Description attributes are keys that
                // come back translated, such as RESP_BUSY giving "Device Busy".
                ResponseCodesReader reader = new ResponseCodesReader(dtm.Folder + "\\LLTHART.dll", dtm.View);
                Assert.Equal("Device Busy", reader.GetDescription(1, 32));
                // Command 2 is listed but has no Code elements, so every code under it is empty.
                Assert.Equal(string.Empty, reader.GetDescription(2, 32));
                Assert.Equal("In Write Protect Mode", reader.GetDescription(3, 7));
            }
        }
    }
}
