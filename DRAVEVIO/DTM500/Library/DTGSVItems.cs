/*
 * Tracks the items one view registered at the applet item manager, keyed by name. Register
 * registers the view at the manager and defines the item's type before recording a DTGSVItem.
 * Value reads, writes, sequence runs and adjusts go straight to the manager. Dispose unregisters
 * every item still held.
 */
using System;
using System.Collections.Generic;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The items one view registered at the applet item manager, by name.
    /// </summary>
    public class DTGSVItems : IDisposable
    {
        private readonly Dictionary<string, DTGSVItem> _objItems = new Dictionary<string, DTGSVItem>();
        /// <summary>
        /// The same manager object as AppletItemManager, cast once; the constructor throws
        /// InvalidCastException if it is another IAppletItemManager.
        /// </summary>
        private readonly AppletItemManager _objManager;

        public DTGSVItems(IAppletItemManager appletItemManager, int viewHandle)
        {
            AppletItemManager = appletItemManager;
            _objManager = (AppletItemManager)appletItemManager;
            ViewHandle = viewHandle;
        }

        public IAppletItemManager AppletItemManager { get; private set; }

        public int ViewHandle { get; private set; }

        public DTGSVItem Register(DataTypeId dataType, string itemName, bool shadow, DTGSVItemType itemType)
        {
            // Registers with group 0.
            return Register(dataType, itemName, shadow, 0, itemType);
        }

        /// <summary>
        /// Registers the view on the item with the group as user data. An item that has no type
        /// yet takes the one of the data type. An item registered again keeps its handlers and
        /// takes the new shadow flag.
        /// </summary>
        public DTGSVItem Register(DataTypeId dataType, string itemName, bool shadow, int group, DTGSVItemType itemType)
        {
            int itemHandle = 0;
            // Registration is asked of the manager first; on any code other than OK nothing is
            // defined or stored and null is returned.
            if (AppletItemManager.fncRegisterViewAtAppletItem(itemName, shadow, ViewHandle, ref itemHandle, group, 0) != GeneralCodes.OK)
                return null;
            _objManager.DefineItem(itemName, TypeOf(dataType));
            // Registering an existing name reuses the stored DTGSVItem, keeping its first handle
            // and type and its ValueChanged handlers.
            DTGSVItem item = GetItemByName(itemName);
            if (item == null)
                _objItems[itemName] = item = new DTGSVItem(itemName, itemHandle, itemType, shadow);
            // Needed for reuse, since UnRegister passes this flag back to the manager.
            item.Shadow = shadow;
            return item;
        }

        private static Type TypeOf(DataTypeId dataType)
        {
            // Integer, long and word all map to int; date, octets, string array and string fall
            // through to string.
            switch (dataType)
            {
                case DataTypeId.T_INTEGER:
                case DataTypeId.T_LONG:
                case DataTypeId.T_WORD:
                    return typeof(int);
                case DataTypeId.T_FLOAT:
                    return typeof(float);
                case DataTypeId.T_BOOLEAN:
                    return typeof(bool);
                default:
                    return typeof(string);
            }
        }

        public void UnRegister(DTGSVItem item)
        {
            // A null item is a no-op, so callers can pass a GetItemByName result without checking
            // it.
            if (item == null)
                return;
            AppletItemManager.fncUnRegisterViewAtAppletItem(ViewHandle, item.ItemHandle, item.Shadow);
            // Removal happens even if the manager's unregister call fails, since its result is not
            // checked.
            _objItems.Remove(item.ItemName);
        }

        public DTGSVItem GetItemByName(string itemName)
        {
            DTGSVItem item;
            return itemName != null && _objItems.TryGetValue(itemName, out item) ? item : null;
        }

        public DTGSVItem GetItemByHandle(int itemHandle)
        {
            // A linear scan that returns the first item with that handle, or null.
            foreach (DTGSVItem item in _objItems.Values)
                if (item.ItemHandle == itemHandle)
                    return item;
            return null;
        }

        public object GetItemCurrentValue(string itemName)
        {
            return _objManager.GetValue(itemName, false);
        }

        /// <summary>
        /// shadow true gives the device-side value.
        /// </summary>
        public object GetItemCurrentValue(string itemName, bool shadow)
        {
            return _objManager.GetValue(itemName, shadow);
        }

        public object GetItemCurrentValue(DTGSVItem item)
        {
            // Throws NullReferenceException for a null item, unlike the name overloads.
            return _objManager.GetValue(item.ItemName, false);
        }

        public GeneralCodes PutItemValue(string itemName, object value)
        {
            return _objManager.PutValue(itemName, value);
        }

        public GeneralCodes StartSequence(string sequenceName)
        {
            // The false flag is the non-forced run; ForceSequence passes true.
            return _objManager.RunSequence(sequenceName, false);
        }

        public GeneralCodes ForceSequence(string sequenceName)
        {
            return _objManager.RunSequence(sequenceName, true);
        }

        public GeneralCodes StartAdjust(string sequenceName)
        {
            return _objManager.Adjust(sequenceName);
        }

        /// <summary>
        /// The DTM's help file, under the installation root.
        /// </summary>
        public string FetchHelpFileName()
        {
            // Gives only the file name, with no folder added here.
            return "DRAVEVIO DTM LLT HART Help.chm";
        }

        public void Dispose()
        {
            // Iterates a copy because UnRegister removes each item from the dictionary during the
            // loop.
            foreach (DTGSVItem item in new List<DTGSVItem>(_objItems.Values))
                UnRegister(item);
        }
    }

    /// <summary>
    /// One registered item of a view.
    /// </summary>
    public class DTGSVItem
    {
        public DTGSVItem(string itemName, int itemHandle, DTGSVItemType itemType, bool shadow)
        {
            ItemName = itemName;
            ItemHandle = itemHandle;
            ItemType = itemType;
            Shadow = shadow;
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public string ItemName { get; private set; }

        public DTGSVItemType ItemType { get; private set; }

        public int ItemHandle { get; private set; }

        /// <summary>
        /// Internal set, so only re-registration inside the library changes the flag.
        /// </summary>
        public bool Shadow { get; internal set; }

        public void RaiseEvent(object value, int stateInfo, bool shadow)
        {
            // Only the value is passed on; the state info and shadow arguments do not reach
            // handlers.
            if (ValueChanged != null)
                ValueChanged(this, new ValueChangedEventArgs(value));
        }
    }
}
