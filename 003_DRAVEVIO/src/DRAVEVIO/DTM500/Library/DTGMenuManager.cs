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
        private const int IsVisible = 1;
        private const int IsActive = 2;
        private readonly Dictionary<string, DTGMenu> _menus = new Dictionary<string, DTGMenu>();
        private readonly DTGSVItems _items;

        public DTGMenuManager(DTGSVItems items)
        {
            _items = items;
        }

        public void AddMenu(string menuName, MenuType menuType)
        {
            _menus[menuName] = new DTGMenu(menuName, menuType);
            ((AppletItemManager)_items.AppletItemManager).DefineItem(MenuStatePrefix + menuName, typeof(double));
            _items.PutItemValue(MenuStatePrefix + menuName, (double)IsVisible);
        }

        /// <summary>
        /// A plain menu item is always active; the others only while connected.
        /// </summary>
        public void EnableDisableMenus(ConnectState state)
        {
            foreach (DTGMenu menu in _menus.Values)
            {
                bool active = menu.Type == MenuType.MenuItem || state == ConnectState.Connected;
                _items.PutItemValue(MenuStatePrefix + menu.Name, (double)(IsVisible | (active ? IsActive : 0)));
            }
        }

        public DTGMenu GetMenu(string menuIdentifier)
        {
            DTGMenu menu;
            return menuIdentifier != null && _menus.TryGetValue(menuIdentifier, out menu) ? menu : null;
        }
    }
}
