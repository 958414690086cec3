using System;
using System.Collections.Generic;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The sequences one view registered. A sequence is an item whose value is its state.
    /// </summary>
    public class DTGSequenceManager
    {
        private readonly Dictionary<string, DTGSequence> _objSequences = new Dictionary<string, DTGSequence>();
        private readonly DTGSVItems _objItems;

        public DTGSequenceManager(DTGSVItems items)
        {
            _objItems = items;
        }

        /// <summary>
        /// A name registered again gives the same sequence, so its handlers add up.
        /// </summary>
        public DTGSequence RegisterSequence(string sequenceName, int group)
        {
            DTGSequence sequence = GetSequenceByIdentifier(sequenceName);
            if (sequence != null)
                return sequence;
            if (_objItems.Register(DataTypeId.T_INTEGER, sequenceName, false, group, DTGSVItemType.enmSequence) == null)
                return null;
            sequence = new DTGSequence(sequenceName, _objItems);
            _objSequences[sequenceName] = sequence;
            return sequence;
        }

        public DTGSequence GetSequenceByIdentifier(string sequenceName)
        {
            DTGSequence sequence;
            return sequenceName != null && _objSequences.TryGetValue(sequenceName, out sequence) ? sequence : null;
        }
    }

    public class DTGSequence
    {
        private readonly DTGSVItems _objItems;

        internal DTGSequence(string identifier, DTGSVItems items)
        {
            Identifier = identifier;
            _objItems = items;
        }

        public event EventHandler<SequenceStateEventArgs> SequenceStateChanged;

        public string Identifier { get; private set; }

        /// <summary>
        /// Start runs the sequence again unless it is running; Cancel ends it after the current
        /// record.
        /// </summary>
        public void DOAction(Sequence action)
        {
            AppletItemManager manager = (AppletItemManager)_objItems.AppletItemManager;
            if (action == Sequence.Start)
                manager.StartAgain(Identifier);
            else if (action == Sequence.Cancel)
                manager.Cancel(Identifier);
        }

        public GeneralCodes Adjust()
        {
            return _objItems.StartAdjust(Identifier);
        }

        public void RaiseEvent(string itemName, object value, int stateInfo, bool shadow)
        {
            if (SequenceStateChanged != null)
                SequenceStateChanged(this, new SequenceStateEventArgs((Sequence)Convert.ToInt32(value)));
        }
    }
}
