/*
 * Keeps the DTM's menus by name and publishes each one's state as a double item. AddMenu defines
 * that item and marks the menu visible only. EnableDisableMenus later rewrites every state from
 * the connection state. All writes go through the shared DTGSVItems.
 */
using System.Collections.Generic;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The DTM's menus. Each menu's state is the item "&amp;&amp;Menu_State&amp;&amp;" + name, bit
    /// flags: 1 visible, 2 active.
    /// </summary>
    public class DTGMenuManager
    {
        private const string MenuStatePrefix = "&&Menu_State&&";
        /// <summary>
        /// The flags are OR'ed together, so 3 means visible and active.
        /// </summary>
        private const int IsVisible = 1;
        private const int IsActive = 2;
        /// <summary>
        /// Keyed by menu name, so adding a name twice replaces the earlier DTGMenu.
        /// </summary>
        private readonly Dictionary<string, DTGMenu> _objMenus = new Dictionary<string, DTGMenu>();
        private readonly DTGSVItems _objItems;

        public DTGMenuManager(DTGSVItems items)
        {
            _objItems = items;
        }

        public void AddMenu(string menuName, MenuType menuType)
        {
            _objMenus[menuName] = new DTGMenu(menuName, menuType);
            ((AppletItemManager)_objItems.AppletItemManager).DefineItem(MenuStatePrefix + menuName, typeof(double));
            // A new menu is visible but inactive (1) until EnableDisableMenus runs.
            _objItems.PutItemValue(MenuStatePrefix + menuName, (double)IsVisible);
        }

        /// <summary>
        /// A plain menu item is always active; the others only while connected.
        /// </summary>
        public void EnableDisableMenus(ConnectState state)
        {
            foreach (DTGMenu menu in _objMenus.Values)
            {
                // For example, a MenuHolder while disconnected gets 1 and while connected gets 3;
                // a MenuItem always gets 3.
                bool active = menu.Type == MenuType.MenuItem || state == ConnectState.Connected;
                _objItems.PutItemValue(MenuStatePrefix + menu.Name, (double)(IsVisible | (active ? IsActive : 0)));
            }
        }

        public DTGMenu GetMenu(string menuIdentifier)
        {
            DTGMenu menu;
            // A null or unknown name returns null instead of throwing from the dictionary.
            return menuIdentifier != null && _objMenus.TryGetValue(menuIdentifier, out menu) ? menu : null;
        }
    }
}
