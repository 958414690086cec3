// Stand-in for the frame application that loads the DTM: it starts the applet item manager over
// the device stand-in, registers AlwaysView and takes typed commands from standard input.
using System;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.DTM500.Library;
using LLTHART;

namespace Frame
{
    public static class Program
    {
        private static AppletItemManager _objManager;
        private static AlwaysView _objView;
        private static DatasetItem[] _arrSingleDataset;

        /// <summary>
        /// Options: --device FILE (the device's data file), --database FILE (values kept for the
        /// next session).
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            string deviceFile = Option(args, "--device", Path.Combine(folder, "device.txt"));
            string dataBaseFile = Option(args, "--database", Path.Combine(folder, "dataset.txt"));
            _objManager = new AppletItemManager(new Device.HartDevice(deviceFile), dataBaseFile);
            _objView = new AlwaysView();
            _objManager.fncRegisterView(_objView);
            ((IDTMStartAlwaysCallback)_objView).Initialize(new FrameCallback());
            Console.WriteLine("DTM started; type commands, 'quit' to end.");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Execute(line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
            }
            _objView.Dispose();
            return 0;
        }

        private static string Option(string[] args, string name, string fallback)
        {
            int index = Array.IndexOf(args, name);
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : fallback;
        }

        private static void Execute(string[] words)
        {
            if (words.Length == 0)
                return;
            IUploadDownloadHandlingByDriver driver = _objView;
            IAlwaysView alwaysView = _objView;
            IDTMStartAlwaysCallback callback = _objView;
            StatusInformation[] statusInfo = null;
            switch (words[0])
            {
                case "connect":
                case "disconnect":
                    Console.WriteLine(Put("&&private&&Connect", words[0] == "connect" ? "1" : "0"));
                    break;
                case "upload":
                case "download":
                case "cancel":
                    OnlineParameterizeRequest request = (OnlineParameterizeRequest)Enum.Parse(typeof(OnlineParameterizeRequest), words[0], true);
                    Console.WriteLine(words[0] + ": " + driver.Do(request, success => Console.WriteLine("completed: " + success), null));
                    break;
                case "start":
                    Console.WriteLine(alwaysView.StartSequence(words[1], false));
                    break;
                case "queue":
                    Console.WriteLine(alwaysView.StartSequenceUsingQueue(words[1]));
                    break;
                case "set":
                    Console.WriteLine(Put(words[1], words.Length > 2 ? words[2] : string.Empty));
                    break;
                case "get":
                    int handle;
                    string value = null;
                    if (_objManager.GetItemHandle(words[1], out handle) == GeneralCodes.OK)
                        _objManager.fncGetAsString(handle, ref value, false);
                    Console.WriteLine(value ?? "unknown item");
                    break;
                case "fetch":
                    DatasetItem[] dataset = null;
                    Console.WriteLine(callback.FetchDatasetforDiagnosisComparison(ref dataset));
                    Print(dataset);
                    break;
                case "compare":
                    DatasetComparisonStatusFlag comparison = DatasetComparisonStatusFlag.DatasetIdentical;
                    Console.WriteLine(callback.CompareOnlineDiagnosisDataset(ref comparison, ref statusInfo) + " " + comparison);
                    Print(statusInfo);
                    break;
                case "status":
                    DeviceStatusFlag status = DeviceStatusFlag.DeviceError;
                    Console.WriteLine(callback.GetOnlineDeviceStatus(ref status, ref statusInfo) + " " + status);
                    Print(statusInfo);
                    break;
                case "verify":
                    Console.WriteLine(callback.VerifyDataset());
                    break;
                case "single":
                    SingleDataAccessType type = (SingleDataAccessType)Enum.Parse(typeof(SingleDataAccessType), words[2]);
                    if (words[1] == "fetch")
                        Console.WriteLine(callback.FetchDatasetforSingleDataAccess(ref _arrSingleDataset, type));
                    else
                        Console.WriteLine(callback.VerifyDatasetandUpdateforSingleDataAccess(ref _arrSingleDataset, ref statusInfo, type));
                    Print(_arrSingleDataset);
                    Print(statusInfo);
                    break;
                case "observe":
                    // The frame's window fills the screen. The view is given that size before it
                    // registers, because it places its two columns of rows from its width then
                    // (at its own width of 834 the columns overlap).
                    Observe observe = new Observe { ObjectNameObserve = "ObserveSettings", Dock = DockStyle.Fill, Size = Screen.PrimaryScreen.WorkingArea.Size };
                    observe.Init(_objManager, _objView);
                    ((IRegUnregister)observe).Register(_objManager, _objView);
                    Show(observe, words);
                    break;
                case "curve":
                case "print":
                    DRAVEVIO.DTM500.Library.BralaNor curve = new DRAVEVIO.DTM500.Library.BralaNor { Dock = DockStyle.Fill };
                    ((IRegUnregister)curve).Register(_objManager, _objView);
                    if (words[0] == "print")
                    {
                        ToolStripOf(curve).Items["Print"].PerformClick();
                        ((IRegUnregister)curve).UnRegister();
                    }
                    else
                        Show(curve, words);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        /// <summary>
        /// Shows the view at its size in a modal window at the screen's top left for the seconds the
        /// command gives, or until it is closed. The view is unregistered while its controls still
        /// stand, then the window is disposed.
        /// </summary>
        public static void Show(Control view, string[] words)
        {
            using (Form form = new Form { Text = view.GetType().Name, ClientSize = view.Size, StartPosition = FormStartPosition.Manual, Location = Screen.PrimaryScreen.WorkingArea.Location })
            using (Timer timer = new Timer())
            {
                form.Controls.Add(view);
                if (words.Length > 1)
                {
                    timer.Interval = int.Parse(words[1]) * 1000;
                    timer.Tick += (sender, e) => form.Close();
                    timer.Start();
                }
                form.ShowDialog();
                ((IRegUnregister)view).UnRegister();
            }
        }

        /// <summary>
        /// The tool strip among the control's children.
        /// </summary>
        private static ToolStrip ToolStripOf(Control control)
        {
            foreach (Control child in control.Controls)
                if (child is ToolStrip)
                    return (ToolStrip)child;
            return null;
        }

        private static void Print(DatasetItem[] dataset)
        {
            foreach (DatasetItem item in dataset ?? new DatasetItem[0])
                Console.WriteLine("  " + item.Parameter + " = " + item.Value);
        }

        private static void Print(StatusInformation[] statusInfo)
        {
            foreach (StatusInformation info in statusInfo ?? new StatusInformation[0])
                if (info.name != null)
                    Console.WriteLine("  " + info.index + " " + info.name + ": " + info.description);
        }

        private static GeneralCodes Put(string itemName, string value)
        {
            int handle;
            GeneralCodes result = _objManager.GetItemHandle(itemName, out handle);
            return result == GeneralCodes.OK ? _objManager.fncPutValueAsString(handle, value) : result;
        }

        /// <summary>
        /// The frame's side: prints what the DTM tells it and runs queued sequences at once.
        /// </summary>
        private class FrameCallback : IFDTManagerCallback
        {
            public void OnItemListChanged(ItemListtype listType)
            {
                Console.WriteLine("item list changed: " + listType);
            }

            public bool NormalSequenceRequest(string requestId, string sequenceName)
            {
                Console.WriteLine("sequence request " + requestId + ": " + sequenceName);
                return ((IAlwaysView)_objView).StartSequence(sequenceName, false) == GeneralCodes.DTG_SUCCESS;
            }

            public void ReleaseStartAlwaysViewRef()
            {
                Console.WriteLine("view released");
            }
        }
    }
}
