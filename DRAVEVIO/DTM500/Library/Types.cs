using System;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// One entry of a status list given to the frame.
    /// </summary>
    public struct StatusInformation
    {
        public string description;
        public string name;
        public int index;
    }

    /// <summary>
    /// One name and value pair of a dataset given to the frame.
    /// </summary>
    public struct DatasetItem
    {
        public string Parameter;
        public string Value;
    }

    /// <summary>
    /// One observe object of the device description, as Observe reads it: the items of a row.
    /// </summary>
    public struct ObserveObject_struct
    {
        public string DisplaySVDObject;
        public string DisplaySVDObjectValue;
        public string EnableObject;
        public string EnableSVDObject;
        public string GraphTypeSVDObject;
        public string HiHiLimitSVDObject;
        public string HiLimitSVDObject;
        public string LoLimitSVDObject;
        public string LoLoLimitSVDObject;
        public string MaxSVDObject;
        public string MinSVDObject;
        public string StatusSVDObject;
        public string UnitSVDObject;
        public string ValueSVDObject;
        public short Order;
        public int Precision;
        public bool IsOutputCurrent;
    }

    /// <summary>
    /// One observe object as the device description driver gives it: its keys and its order.
    /// </summary>
    public class ObserveObjects
    {
        public Dictionary<string, string> objDictObserveObjects = new Dictionary<string, string>();
        public short shOrder;
    }

    public class SequenceStateEventArgs : EventArgs
    {
        public SequenceStateEventArgs(Sequence state)
        {
            SeqState = state;
        }

        public Sequence SeqState { get; private set; }
    }

    public class RecordStateEventArgs : EventArgs
    {
        public RecordStateEventArgs(RecordState state)
        {
            State = state;
        }

        public RecordState State { get; private set; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public class OnlineParameterizeResponsibilities
    {
        public ResponsibleForUploadDownload UploadDownloadHandlingBy { get; set; }
    }

    public class DTGMenu
    {
        public DTGMenu(string name, MenuType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }

        public MenuType Type { get; private set; }
    }
}
