using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The applet item manager: named items with a handle, a current value (the DTM's dataset), a
    /// shadow value (the device side), the previous value and the views registered on them.
    /// Sequences and records are items too; their value is their state. Which records and
    /// sequences exist, and the types of items, comes from the DTM's configuration file. The
    /// records run synchronously on the caller's thread against the device.
    /// </summary>
    public class AppletItemManager : IAppletItemManager, ISequence
    {
        private const string ConfigurationFile = "DRAVEVIO DTM LLT HART Configuration.xml";
        private const string ConnectItem = "&&private&&Connect";
        private const string OperationStateItem = "&&private&&OperationState";

        private class Registration
        {
            public int View;
            public bool Shadow;
            public int UserData;
        }

        private class Item
        {
            public string Name;
            public int Handle;
            public Type Type;
            public object Value;
            public object Shadow;
            public object OldValue;
            public List<Registration> Views = new List<Registration>();
        }

        private class Record
        {
            public string Name;
            public int Command;
            public bool Write;
            public string[] Items;
            public int[] Response = new int[3];
            public RecordState Action;
        }

        private readonly Dictionary<string, Item> _objItems = new Dictionary<string, Item>();
        private readonly List<Item> _objHandles = new List<Item>();
        private readonly Dictionary<int, IView> _objViews = new Dictionary<int, IView>();
        private readonly Dictionary<string, Record> _objRecords = new Dictionary<string, Record>();
        private readonly Dictionary<string, List<string>> _objSequences = new Dictionary<string, List<string>>();
        private readonly List<string> _objQueue = new List<string>();
        private readonly IHartDevice _objDevice;
        private readonly string _strDataBaseFile;
        private int _intLastViewHandle;
        private string _strRunning;
        private bool _blnCancelRequest;

        /// <summary>
        /// Reads the configuration beside the library, then the values kept in the data base file
        /// from the last session.
        /// </summary>
        public AppletItemManager(IHartDevice device, string dataBaseFile)
        {
            _objDevice = device;
            _strDataBaseFile = dataBaseFile;
            XmlDocument configuration = new XmlDocument();
            configuration.Load(Path.Combine(Dlg.Folder, ConfigurationFile));
            foreach (XmlElement element in configuration.SelectNodes("//Item"))
            {
                Item item = Define(element.GetAttribute("Name"), TypeOf(element.GetAttribute("Type")));
                if (element.HasAttribute("Value"))
                    item.Value = Convert(element.GetAttribute("Value"), item.Type);
            }
            foreach (XmlElement element in configuration.SelectNodes("//Record"))
            {
                Record record = new Record();
                record.Name = element.GetAttribute("Name");
                record.Command = int.Parse(element.GetAttribute("Command"), CultureInfo.InvariantCulture);
                record.Write = element.GetAttribute("Write") == "true";
                record.Items = element.GetAttribute("Items").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                _objRecords[record.Name] = record;
                Define(record.Name, typeof(int));
                foreach (string name in record.Items)
                    Define(name, null);
            }
            foreach (XmlElement element in configuration.SelectNodes("//Sequence"))
            {
                _objSequences[element.GetAttribute("Name")] = new List<string>(element.GetAttribute("Records").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                Define(element.GetAttribute("Name"), typeof(int)).Value = (int)Sequence.Inactive;
            }
            IDDManager ddManager = DDManagInst;
            if (ddManager != null)
            {
                List<ObserveObjects> observeObjects;
                ddManager.GetObserveObjects(out observeObjects);
                foreach (ObserveObjects observeObject in observeObjects)
                    foreach (KeyValuePair<string, string> key in observeObject.objDictObserveObjects)
                        if (key.Key.StartsWith("ObjectName", StringComparison.Ordinal) && key.Key != "ObjectNameDisplay")
                            Define(key.Value, null);
            }
            if (File.Exists(_strDataBaseFile))
            {
                foreach (string line in File.ReadAllLines(_strDataBaseFile))
                {
                    string[] parts = line.Split(new[] { '\t' }, 2);
                    if (parts.Length == 2)
                        Define(parts[0], null).Value = parts[1];
                }
            }
        }

        #region Items

        /// <summary>
        /// Gives the item of the name, made with the type when it is new. A type is only set once.
        /// </summary>
        private Item Define(string name, Type type)
        {
            Item item;
            if (!_objItems.TryGetValue(name, out item))
            {
                item = new Item();
                item.Name = name;
                _objHandles.Add(item);
                item.Handle = _objHandles.Count;
                _objItems[name] = item;
            }
            if (item.Type == null && type != null)
            {
                item.Type = type;
                if (item.Value != null)
                    item.Value = Convert(item.Value, type);
            }
            return item;
        }

        internal void DefineItem(string name, Type type)
        {
            Define(name, type);
        }

        private static Type TypeOf(string typeName)
        {
            switch (typeName)
            {
                case "int": return typeof(int);
                case "float": return typeof(float);
                case "double": return typeof(double);
                case "bool": return typeof(bool);
                case "string": return typeof(string);
                default: return null;
            }
        }

        private Item ItemOf(int itemHandle)
        {
            return itemHandle > 0 && itemHandle <= _objHandles.Count ? _objHandles[itemHandle - 1] : null;
        }

        private Item ItemOf(string itemName)
        {
            Item item;
            return itemName != null && _objItems.TryGetValue(itemName, out item) ? item : null;
        }

        /// <summary>
        /// Converts a value to the item's type; text is read with the invariant culture. An item
        /// without a type keeps the value as it is.
        /// </summary>
        private static object Convert(object value, Type type)
        {
            if (value == null || type == null || type.IsInstanceOfType(value))
                return value;
            string text = value as string;
            if (type == typeof(bool) && text != null)
            {
                int number;
                return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number != 0 : bool.Parse(text);
            }
            if (type == typeof(int) && text == null && !(value is bool))
                return System.Convert.ToInt32(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value as text of the current culture, the one a view shows.
        /// </summary>
        private static string ToText(object value)
        {
            if (value is float)
                return ((float)value).ToString("R", CultureInfo.CurrentCulture);
            return System.Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        internal object GetValue(string itemName, bool shadow)
        {
            Item item = ItemOf(itemName);
            if (item == null)
                return null;
            return shadow ? item.Shadow : item.Value;
        }

        internal GeneralCodes PutValue(string itemName, object value)
        {
            Item item = ItemOf(itemName);
            return item == null ? GeneralCodes.DTG_ERROR : SetValue(item, value, false);
        }

        /// <summary>
        /// Sets the current or the shadow value. A value that is missing or does not fit the
        /// item's type is refused. A change notifies the views registered on the item; a shadow
        /// change only those registered for the shadow value.
        /// </summary>
        private GeneralCodes SetValue(Item item, object value, bool shadow)
        {
            object converted;
            try
            {
                converted = Convert(value, item.Type);
            }
            catch (Exception ex)
            {
                if (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                    return GeneralCodes.DTG_ERROR;
                throw;
            }
            if (converted == null)
                return GeneralCodes.DTG_ERROR;
            if (item.Type == null)
                item.Type = converted.GetType();
            if (Equals(shadow ? item.Shadow : item.Value, converted))
                return GeneralCodes.OK;
            if (shadow)
            {
                item.Shadow = converted;
            }
            else
            {
                item.OldValue = item.Value;
                item.Value = converted;
            }
            Notify(item, shadow);
            return GeneralCodes.OK;
        }

        /// <summary>
        /// Sets the state of a sequence or record and tells its views even when it is unchanged.
        /// </summary>
        private void SetState(string itemName, int state)
        {
            Item item = ItemOf(itemName);
            item.Value = state;
            Notify(item, false);
        }

        /// <summary>
        /// The handles under which the view is registered.
        /// </summary>
        private List<int> ViewHandlesOf(IView view)
        {
            List<int> viewHandles = new List<int>();
            foreach (KeyValuePair<int, IView> pair in _objViews)
                if (pair.Value == view)
                    viewHandles.Add(pair.Key);
            return viewHandles;
        }

        private static Registration RegistrationOf(Item item, int viewHandle, int userData)
        {
            foreach (Registration registration in item.Views)
                if (registration.View == viewHandle && registration.UserData == userData)
                    return registration;
            return null;
        }

        private static bool IsRegisteredBy(Item item, List<int> viewHandles)
        {
            foreach (Registration registration in item.Views)
                if (viewHandles.Contains(registration.View))
                    return true;
            return false;
        }

        /// <summary>
        /// Removes every registration of the view from the item.
        /// </summary>
        private static void RemoveRegistrations(Item item, int viewHandle)
        {
            for (int index = item.Views.Count - 1; index >= 0; index--)
                if (item.Views[index].View == viewHandle)
                    item.Views.RemoveAt(index);
        }

        private void Notify(Item item, bool shadow)
        {
            foreach (Registration registration in item.Views.ToArray())
            {
                IView view;
                if ((!shadow || registration.Shadow) && _objViews.TryGetValue(registration.View, out view))
                    view.NotifyChanged(item.Handle, shadow, 0, registration.UserData);
            }
        }

        #endregion

        #region IAppletItemManager

        /// <summary>
        /// Gives the view a handle and its manager reference; then the view learns the values of
        /// the items it registered there.
        /// </summary>
        public GeneralCodes fncRegisterView(IView view)
        {
            int viewHandle = ++_intLastViewHandle;
            _objViews[viewHandle] = view;
            view.SetAppletItemManagRef(viewHandle, this);
            List<Item> items = new List<Item>();
            foreach (Item item in _objHandles)
                if (item.Value != null)
                    items.Add(item);
            foreach (Item item in items)
            {
                List<Registration> registrations = new List<Registration>();
                foreach (Registration registration in item.Views)
                    if (registration.View == viewHandle)
                        registrations.Add(registration);
                foreach (Registration registration in registrations)
                    view.NotifyChanged(item.Handle, false, 0, registration.UserData);
            }
            return GeneralCodes.OK;
        }

        public GeneralCodes fncUnRegisterView(IView view)
        {
            foreach (int viewHandle in ViewHandlesOf(view))
            {
                _objViews.Remove(viewHandle);
                foreach (Item item in _objHandles)
                    RemoveRegistrations(item, viewHandle);
            }
            return GeneralCodes.OK;
        }

        /// <summary>
        /// Registers the view on the item, which is made when it is new. A second registration with
        /// the same user data only changes the shadow flag.
        /// </summary>
        public GeneralCodes fncRegisterViewAtAppletItem(string itemName, bool shadow, int viewHandle, ref int itemHandle, int userData, short flags)
        {
            if (string.IsNullOrEmpty(itemName))
                return GeneralCodes.DTG_ERROR;
            Item item = Define(itemName, null);
            Registration registration = RegistrationOf(item, viewHandle, userData);
            if (registration == null)
            {
                registration = new Registration { View = viewHandle, UserData = userData };
                item.Views.Add(registration);
            }
            registration.Shadow = shadow;
            itemHandle = item.Handle;
            return GeneralCodes.OK;
        }

        public int fncUnRegisterViewAtAppletItem(int viewHandle, int itemHandle, bool shadow)
        {
            Item item = ItemOf(itemHandle);
            if (item == null)
                return (int)GeneralCodes.DTG_ERROR;
            RemoveRegistrations(item, viewHandle);
            return (int)GeneralCodes.OK;
        }

        public GeneralCodes GetItemHandle(string itemName, out int itemHandle)
        {
            Item item = ItemOf(itemName);
            itemHandle = item == null ? 0 : item.Handle;
            return item == null ? GeneralCodes.DTG_ERROR : GeneralCodes.OK;
        }

        public GeneralCodes GetUIntValue(int itemHandle, ref int value)
        {
            return GetUInt(itemHandle, ref value, false);
        }

        public GeneralCodes GetUInt(int itemHandle, ref int value, bool shadow)
        {
            object result;
            if (!TryGet(itemHandle, shadow, typeof(int), out result))
                return GeneralCodes.DTG_ERROR;
            value = (int)result;
            return GeneralCodes.OK;
        }

        public GeneralCodes GetFloat(int itemHandle, ref float value, bool shadow)
        {
            object result;
            if (!TryGet(itemHandle, shadow, typeof(float), out result))
                return GeneralCodes.DTG_ERROR;
            value = (float)result;
            return GeneralCodes.OK;
        }

        public GeneralCodes GetFloatValue(int itemHandle, ref float value)
        {
            return GetFloat(itemHandle, ref value, false);
        }

        public GeneralCodes fncGetAsString(int itemHandle, ref string value, bool shadow)
        {
            Item item = ItemOf(itemHandle);
            if (item == null)
                return GeneralCodes.DTG_ERROR;
            value = ToText(shadow ? item.Shadow : item.Value);
            return GeneralCodes.OK;
        }

        public GeneralCodes fncGetAsStringOldValue(int itemHandle, ref string value)
        {
            Item item = ItemOf(itemHandle);
            if (item == null)
                return GeneralCodes.DTG_ERROR;
            value = ToText(item.OldValue);
            return GeneralCodes.OK;
        }

        public GeneralCodes fncGetBooleanValue(int itemHandle, ref bool value)
        {
            object result;
            if (!TryGet(itemHandle, false, typeof(bool), out result))
                return GeneralCodes.DTG_ERROR;
            value = (bool)result;
            return GeneralCodes.OK;
        }

        /// <summary>
        /// A HART date is kept as text "day.month.year" and given as its three numbers.
        /// </summary>
        public GeneralCodes fncGetHartDate(int itemHandle, ref int[] value, bool shadow)
        {
            Item item = ItemOf(itemHandle);
            object date = item == null ? null : shadow ? item.Shadow : item.Value;
            if (date == null)
                return GeneralCodes.DTG_ERROR;
            string[] parts = ToText(date).Split('.', '/', '-');
            int[] numbers = new int[parts.Length];
            for (int index = 0; index < parts.Length; index++)
                numbers[index] = int.Parse(parts[index], CultureInfo.InvariantCulture);
            value = numbers;
            return GeneralCodes.OK;
        }

        private bool TryGet(int itemHandle, bool shadow, Type type, out object result)
        {
            result = null;
            Item item = ItemOf(itemHandle);
            try
            {
                if (item != null)
                    result = Convert(shadow ? item.Shadow : item.Value, type);
            }
            catch (FormatException)
            {
            }
            return result != null;
        }

        public GeneralCodes fncPutValueAsString(int itemHandle, string value)
        {
            return Put(itemHandle, value);
        }

        public GeneralCodes fncPutBooleanValue(int itemHandle, bool value)
        {
            return Put(itemHandle, value);
        }

        public GeneralCodes fncPutFloatValue(int itemHandle, float value)
        {
            return Put(itemHandle, value);
        }

        public GeneralCodes fncPutUIntValue(int itemHandle, double value)
        {
            return Put(itemHandle, value);
        }

        public GeneralCodes fncPutStringValue(int itemHandle, string value)
        {
            return Put(itemHandle, value);
        }

        private GeneralCodes Put(int itemHandle, object value)
        {
            Item item = ItemOf(itemHandle);
            return item == null ? GeneralCodes.DTG_ERROR : SetValue(item, value, false);
        }

        /// <summary>
        /// Keeps the item's current value in the data base file for the next session.
        /// </summary>
        public GeneralCodes fncSaveParameterToDataBase(int itemHandle)
        {
            Item item = ItemOf(itemHandle);
            if (item == null)
                return GeneralCodes.DTG_ERROR;
            List<string> lines = File.Exists(_strDataBaseFile) ? new List<string>(File.ReadAllLines(_strDataBaseFile)) : new List<string>();
            for (int index = lines.Count - 1; index >= 0; index--)
                if (lines[index].StartsWith(item.Name + "\t", StringComparison.Ordinal))
                    lines.RemoveAt(index);
            lines.Add(item.Name + "\t" + ToText(item.Value));
            File.WriteAllLines(_strDataBaseFile, lines);
            return GeneralCodes.OK;
        }

        /// <summary>
        /// Reads the view's items from the device through the read records that hold them, takes
        /// what was read into the current values and sets the operation state to 14.
        /// </summary>
        public GeneralCodes fncReadPage(IView view)
        {
            PutValue(OperationStateItem, 0);
            GeneralCodes result = Read(ItemsOf(view));
            PutValue(OperationStateItem, (int)SV4Operation.OP_STATE_FNC_READ_PAGE);
            return result;
        }

        /// <summary>
        /// Reads the named items from the device, as fncReadPage does for a view, while the
        /// device is connected and no sequence runs; else the stored values stay.
        /// </summary>
        internal void ReadItems(IEnumerable<string> itemNames)
        {
            if (!IsConnected || _strRunning != null)
                return;
            List<Item> items = new List<Item>();
            foreach (string name in itemNames)
            {
                Item item = ItemOf(name);
                if (item != null)
                    items.Add(item);
            }
            Read(items);
        }

        /// <summary>
        /// Runs the read records that hold the items and takes what was read into their values.
        /// </summary>
        private GeneralCodes Read(List<Item> items)
        {
            GeneralCodes result = ExecutePage(items, false);
            foreach (Item item in items)
                if (item.Shadow != null)
                    SetValue(item, item.Shadow, false);
            return result;
        }

        /// <summary>
        /// Writes the view's items whose value differs from what the device holds (the shadow)
        /// through the write records that hold them; no other record is sent.
        /// </summary>
        public GeneralCodes fncWritePage(IView view)
        {
            return ExecutePage(ItemsOf(view), true);
        }

        private List<Item> ItemsOf(IView view)
        {
            List<int> viewHandles = ViewHandlesOf(view);
            List<Item> viewItems = new List<Item>();
            foreach (Item item in _objHandles)
                if (IsRegisteredBy(item, viewHandles))
                    viewItems.Add(item);
            return viewItems;
        }

        private GeneralCodes ExecutePage(List<Item> viewItems, bool write)
        {
            HashSet<string> names = new HashSet<string>();
            foreach (Item item in viewItems)
                if (!write || !Equals(item.Value, item.Shadow))
                    names.Add(item.Name);
            List<Record> records = new List<Record>();
            foreach (Record record in _objRecords.Values)
                if (record.Write == write && HoldsAny(record, names))
                    records.Add(record);
            foreach (Record record in records)
                if (!ExecuteRecord(record))
                    return GeneralCodes.DTG_ERROR;
            return GeneralCodes.OK;
        }

        private static bool HoldsAny(Record record, HashSet<string> names)
        {
            foreach (string name in record.Items)
                if (names.Contains(name))
                    return true;
            return false;
        }

        public ISequence GetISequenceInstance
        {
            get { return this; }
        }

        public IDDManager DDManagInst
        {
            get { return _objDevice as IDDManager; }
        }

        #endregion

        #region Sequences and records

        internal IEnumerable<string> RecordNames
        {
            get { return _objRecords.Keys; }
        }

        /// <summary>
        /// Runs a sequence: state Start (listeners learn which sequence runs), Active, each record
        /// on the device, then Inactive. A start is
        /// refused while another sequence runs; a forced start then waits until the running one
        /// has ended and runs after it. A sequence ends early when a record ends in error or the
        /// sequence is cancelled. A finished read sets the operation state to 14.
        /// </summary>
        internal GeneralCodes RunSequence(string sequenceName, bool force)
        {
            if (sequenceName == null || !_objSequences.ContainsKey(sequenceName) || (_strRunning != null && !force))
                return GeneralCodes.DTG_ERROR;
            if (_strRunning != null)
            {
                if (!_objQueue.Contains(sequenceName))
                    _objQueue.Add(sequenceName);
                return GeneralCodes.OK;
            }
            Run(sequenceName);
            while (_objQueue.Count > 0)
            {
                string next = _objQueue[0];
                _objQueue.RemoveAt(0);
                Run(next);
            }
            return GeneralCodes.OK;
        }

        private void Run(string sequenceName)
        {
            _strRunning = sequenceName;
            _blnCancelRequest = false;
            bool read = false;
            try
            {
                SetState(sequenceName, (int)Sequence.Start);
                SetState(sequenceName, (int)Sequence.Active);
                foreach (string recordName in _objSequences[sequenceName].ToArray())
                {
                    Record record;
                    if (_blnCancelRequest || !_objRecords.TryGetValue(recordName, out record))
                        continue;
                    read |= !record.Write;
                    if (!ExecuteRecord(record))
                        break;
                }
                if (read)
                    PutValue(OperationStateItem, (int)SV4Operation.OP_STATE_FNC_READ_PAGE);
                SetState(sequenceName, (int)Sequence.Inactive);
            }
            finally
            {
                _strRunning = null;
            }
        }

        /// <summary>
        /// Runs the sequence again unless it is the one running.
        /// </summary>
        internal void StartAgain(string sequenceName)
        {
            if (_strRunning != sequenceName)
                RunSequence(sequenceName, true);
        }

        internal void Cancel(string sequenceName)
        {
            _objQueue.Remove(sequenceName);
            if (_strRunning == sequenceName)
                _blnCancelRequest = true;
        }

        /// <summary>
        /// Takes what the sequence's read records brought into the current values, then reports
        /// Inactive once more.
        /// </summary>
        internal GeneralCodes Adjust(string sequenceName)
        {
            List<string> recordNames;
            if (sequenceName == null || !_objSequences.TryGetValue(sequenceName, out recordNames))
                return GeneralCodes.DTG_ERROR;
            foreach (string recordName in recordNames.ToArray())
            {
                Record record;
                if (_objRecords.TryGetValue(recordName, out record) && !record.Write)
                    foreach (string name in record.Items)
                        if (_objItems[name].Shadow != null)
                            SetValue(_objItems[name], _objItems[name].Shadow, false);
            }
            SetState(sequenceName, (int)Sequence.Inactive);
            return GeneralCodes.OK;
        }

        /// <summary>
        /// Executes a record on the device while the device is connected. A read fills the
        /// shadow values; a write sends the current values and, on success, sets the shadows. The
        /// record state (Success for code 0, IntegrityCheckError below 128, else
        /// CommunicationError) goes to the views, whose DoAction decides: Success goes on,
        /// ForceExecute runs the record again, anything else ends the sequence.
        /// </summary>
        private bool ExecuteRecord(Record record)
        {
            while (true)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                foreach (string name in record.Items)
                    values.Add(name, record.Write ? _objItems[name].Value : null);
                record.Response = IsConnected ? _objDevice.Execute(record.Command, record.Write, values) : new[] { record.Command, 0x80, 0 };
                if (record.Response[1] == 0)
                    foreach (KeyValuePair<string, object> pair in values)
                        SetValue(_objItems[pair.Key], pair.Value, true);
                RecordState state = record.Response[1] == 0 ? RecordState.Success
                    : (record.Response[1] & 0x80) != 0 ? RecordState.CommunicationError : RecordState.IntegrityCheckError;
                record.Action = RecordState.Success;
                SetState(record.Name, (int)state);
                if (record.Action != RecordState.ForceExecute)
                    return record.Action == RecordState.Success;
            }
        }

        private bool IsConnected
        {
            get { return System.Convert.ToInt32(_objItems[ConnectItem].Value ?? 0, CultureInfo.InvariantCulture) == (int)ConnectState.Connected; }
        }

        internal int[] GetRecordResponse(string recordName)
        {
            return (int[])_objRecords[recordName].Response.Clone();
        }

        internal void SetRecordAction(string recordName, RecordState action)
        {
            _objRecords[recordName].Action = action;
        }

        #endregion

        #region ISequence

        public void RemoveRecordsOfSequence(string sequenceName, List<string> records)
        {
            List<string> recordNames;
            if (_objSequences.TryGetValue(sequenceName, out recordNames))
                recordNames.RemoveAll(records.Contains);
        }

        public void AddRecordsToSequence(string sequenceName, List<string> records, SequenceType type)
        {
            List<string> recordNames;
            if (_objSequences.TryGetValue(sequenceName, out recordNames))
                recordNames.AddRange(records);
        }

        public void GetAllRecordsOfSequence(string sequenceName, out List<string> records)
        {
            List<string> recordNames;
            records = _objSequences.TryGetValue(sequenceName, out recordNames) ? new List<string>(recordNames) : new List<string>();
        }

        #endregion
    }
}
