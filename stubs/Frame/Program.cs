// Stand-in for the frame application that loads the DTM: it starts the applet item manager over
// the device stand-in, registers AlwaysView and takes typed commands from standard input.
using System;
using System.IO;
using System.Linq;
using DRAVEVIO.DTM500.Library;
using LLTHART;

namespace Frame
{
    public static class Program
    {
        private static AppletItemManager _manager;
        private static AlwaysView _view;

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
            _manager = new AppletItemManager(new Device.HartDevice(deviceFile), dataBaseFile);
            _view = new AlwaysView();
            _manager.fncRegisterView(_view);
            ((IDTMStartAlwaysCallback)_view).Initialize(new FrameCallback());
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
            _view.Dispose();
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
            IUploadDownloadHandlingByDriver driver = _view;
            IAlwaysView alwaysView = _view;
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
                    if (_manager.GetItemHandle(words[1], out handle) == GeneralCodes.OK)
                        _manager.fncGetAsString(handle, ref value, false);
                    Console.WriteLine(value ?? "unknown item");
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        private static GeneralCodes Put(string itemName, string value)
        {
            int handle;
            GeneralCodes result = _manager.GetItemHandle(itemName, out handle);
            return result == GeneralCodes.OK ? _manager.fncPutValueAsString(handle, value) : result;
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
                return ((IAlwaysView)_view).StartSequence(sequenceName, false) == GeneralCodes.DTG_SUCCESS;
            }

            public void ReleaseStartAlwaysViewRef()
            {
                Console.WriteLine("view released");
            }
        }
    }
}
