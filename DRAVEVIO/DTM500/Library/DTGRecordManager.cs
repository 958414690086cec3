/*
 * Registers every record name the applet item manager knows as an integer item of the view. It
 * wraps each successful registration in a DTGRecord. A record reads its state and last reply from
 * the manager and sets the action for the running sequence. RaiseEvent turns a pushed value into a
 * RecordStateChanged event.
 */
using System;
using System.Collections.Generic;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The records of the DTM's configuration, registered for one view. A record is an item
    /// whose value is its state.
    /// </summary>
    public class DTGRecordManager
    {
        private readonly Dictionary<string, DTGRecord> _objRecords = new Dictionary<string, DTGRecord>();
        private readonly DTGSVItems _objItems;

        public DTGRecordManager(DTGSVItems items)
        {
            _objItems = items;
        }

        public void RegisterAllRecords()
        {
            // The names come from the manager itself, so RegisterAllRecords needs no list from the
            // caller.
            foreach (string recordName in ((AppletItemManager)_objItems.AppletItemManager).RecordNames)
            {
                // Records are registered without shadow and in group 0, and a name the manager
                // refuses is left out of the dictionary.
                if (_objItems.Register(DataTypeId.T_INTEGER, recordName, false, DTGSVItemType.enmRecord) != null)
                    _objRecords[recordName] = new DTGRecord(recordName, (AppletItemManager)_objItems.AppletItemManager);
            }
        }

        public void UnRegisterAllRecords()
        {
            // If an item is already gone, GetItemByName gives null and UnRegister ignores it, so
            // the loop goes on.
            foreach (string recordName in _objRecords.Keys)
                _objItems.UnRegister(_objItems.GetItemByName(recordName));
            // The dictionary is cleared only after the loop, because removing keys while
            // enumerating them would throw.
            _objRecords.Clear();
        }

        public DTGRecord GetRecordByIdentifier(string recordName)
        {
            DTGRecord record;
            return recordName != null && _objRecords.TryGetValue(recordName, out record) ? record : null;
        }

        public List<DTGRecord> FetchAllRegisteredRecords()
        {
            // Returns a copy, so callers can change the list without touching the registered set.
            return new List<DTGRecord>(_objRecords.Values);
        }
    }

    /// <summary>
    /// The view's handle on one record; it asks the shared AppletItemManager about the record by
    /// its Identifier.
    /// </summary>
    public class DTGRecord
    {
        private readonly AppletItemManager _objManager;

        internal DTGRecord(string identifier, AppletItemManager manager)
        {
            Identifier = identifier;
            _objManager = manager;
        }

        public event EventHandler<RecordStateEventArgs> RecordStateChanged;

        public string Identifier { get; private set; }

        /// <summary>
        /// The last reply: [command, response code, status byte].
        /// </summary>
        public int[] GetRecordResponseCode()
        {
            return _objManager.GetRecordResponse(Identifier);
        }

        public RecordState FetchRecordState()
        {
            // A null value counts as 0, Success; a stored 4, for example, becomes
            // IntegrityCheckError.
            return (RecordState)Convert.ToInt32(_objManager.GetValue(Identifier, false) ?? 0);
        }

        /// <summary>
        /// How the running sequence goes on after this record; the last call counts.
        /// </summary>
        public void DoAction(RecordState state)
        {
            _objManager.SetRecordAction(Identifier, state);
        }

        public void RaiseEvent(string itemName, object value, int stateInfo, bool shadow)
        {
            if (RecordStateChanged != null)
                RecordStateChanged(this, new RecordStateEventArgs((RecordState)Convert.ToInt32(value)));
        }
    }
}
