using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Device;
using DRAVEVIO.DTM500.Library;
using LLTHART;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The DTM as the frame starts it: the applet item manager over a copy of the device's data
    /// file, AlwaysView registered and initialized with a recording frame callback. Dialogs are
    /// answered by the test.
    /// </summary>
    public sealed class Dtm : IDisposable, IFDTManagerCallback, IDlg
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        public readonly AppletItemManager Manager;
        public readonly AlwaysView View;
        public readonly HartDevice Device;
        public readonly List<string> Frame = new List<string>();
        public readonly List<string> Dialogs = new List<string>();
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();

        public Dtm(bool connect = true, IHartDevice device = null)
        {
            Directory.CreateDirectory(Folder);
            string deviceFile = Path.Combine(Folder, "device.txt");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"), deviceFile);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "observe.xml"), Path.Combine(Folder, "observe.xml"));
            Device = new HartDevice(deviceFile);
            Dlg.GetInstance = this;
            Manager = new AppletItemManager(device ?? Device, Path.Combine(Folder, "dataset.txt"));
            View = new AlwaysView();
            Manager.fncRegisterView(View);
            ((IDTMStartAlwaysCallback)View).Initialize(this);
            if (connect)
                Set("&&private&&Connect", "1");
        }

        public IAlwaysView Always
        {
            get { return View; }
        }

        public GeneralCodes Set(string name, string value)
        {
            int handle;
            Assert.Equal(GeneralCodes.OK, Manager.GetItemHandle(name, out handle));
            return Manager.fncPutValueAsString(handle, value);
        }

        public string Get(string name, bool shadow = false)
        {
            int handle;
            string value = null;
            Assert.Equal(GeneralCodes.OK, Manager.GetItemHandle(name, out handle));
            Manager.fncGetAsString(handle, ref value, shadow);
            return value;
        }

        /// <summary>
        /// Runs an upload through the frame's Do and tells how often the completion came.
        /// </summary>
        public int Upload()
        {
            int completions = 0;
            View.Do(OnlineParameterizeRequest.Upload, success => completions++, null);
            return completions;
        }

        /// <summary>
        /// Disconnects first, so that the cycles of controls a test left registered stop reading
        /// the device whose folder goes.
        /// </summary>
        public void Dispose()
        {
            Set("&&private&&Connect", "0");
            Dlg.GetInstance = new Dlg();
            Directory.Delete(Folder, true);
        }

        void IFDTManagerCallback.OnItemListChanged(ItemListtype listType)
        {
            Frame.Add("list " + listType);
        }

        bool IFDTManagerCallback.NormalSequenceRequest(string requestId, string sequenceName)
        {
            Frame.Add("queue " + sequenceName);
            return true;
        }

        void IFDTManagerCallback.ReleaseStartAlwaysViewRef()
        {
            Frame.Add("released");
        }

        IAppletItemManager IDlg.AppletItemMngRef
        {
            set { }
        }

        string IDlg.GetInstallationRoot
        {
            get { return new Dlg().GetInstallationRoot; }
        }

        DialogResult IDlg.DTGMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, int options, string caption, string helpFile, int helpId)
        {
            Dialogs.Add(text);
            return Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Abort;
        }

        void IDlg.CleanUp()
        {
            Frame.Add("dialog cleaned up");
        }
    }

    /// <summary>
    /// A device that answers each command with the next response code of its script (then 0),
    /// and counts the commands it was given.
    /// </summary>
    public sealed class ScriptedDevice : IHartDevice
    {
        public readonly Queue<int> Codes = new Queue<int>();
        public readonly List<int> Commands = new List<int>();

        public ScriptedDevice(params int[] codes)
        {
            foreach (int code in codes)
                Codes.Enqueue(code);
        }

        public int[] Execute(int command, bool write, IDictionary<string, object> values)
        {
            Commands.Add(command);
            return new[] { command, Codes.Count > 0 ? Codes.Dequeue() : 0, 0 };
        }
    }
}
