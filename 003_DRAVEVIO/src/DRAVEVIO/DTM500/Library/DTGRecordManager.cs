using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The records of the DTM's configuration, registered for one view. A record is an item
    /// whose value is its state.
    /// </summary>
    public class DTGRecordManager
    {
        private readonly Dictionary<string, DTGRecord> _records = new Dictionary<string, DTGRecord>();
        private readonly DTGSVItems _items;

        public DTGRecordManager(DTGSVItems items)
        {
            _items = items;
        }

        public void RegisterAllRecords()
        {
            foreach (string recordName in ((AppletItemManager)_items.AppletItemManager).RecordNames)
            {
                if (_items.Register(DataTypeId.T_INTEGER, recordName, false, DTGSVItemType.enmRecord) != null)
                    _records[recordName] = new DTGRecord(recordName, (AppletItemManager)_items.AppletItemManager);
            }
        }

        public void UnRegisterAllRecords()
        {
            foreach (string recordName in _records.Keys)
                _items.UnRegister(_items.GetItemByName(recordName));
            _records.Clear();
        }

        public DTGRecord GetRecordByIdentifier(string recordName)
        {
            DTGRecord record;
            return recordName != null && _records.TryGetValue(recordName, out record) ? record : null;
        }

        public List<DTGRecord> FetchAllRegisteredRecords()
        {
            return _records.Values.ToList();
        }
    }

    public class DTGRecord
    {
        private readonly AppletItemManager _manager;

        internal DTGRecord(string identifier, AppletItemManager manager)
        {
            Identifier = identifier;
            _manager = manager;
        }

        public event EventHandler<RecordStateEventArgs> RecordStateChanged;

        public string Identifier { get; private set; }

        /// <summary>
        /// The last reply: [command, response code, status byte].
        /// </summary>
        public int[] GetRecordResponseCode()
        {
            return _manager.GetRecordResponse(Identifier);
        }

        public RecordState FetchRecordState()
        {
            return (RecordState)Convert.ToInt32(_manager.GetValue(Identifier, false) ?? 0);
        }

        /// <summary>
        /// How the running sequence goes on after this record; the last call counts.
        /// </summary>
        public void DoAction(RecordState state)
        {
            _manager.SetRecordAction(Identifier, state);
        }

        public void RaiseEvent(string itemName, object value, int stateInfo, bool shadow)
        {
            if (RecordStateChanged != null)
                RecordStateChanged(this, new RecordStateEventArgs((RecordState)Convert.ToInt32(value)));
        }
    }
}
