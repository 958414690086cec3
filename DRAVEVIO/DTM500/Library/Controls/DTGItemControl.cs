using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Base of the DTG controls bound to items: Register binds the named items and shows their
    /// values, a timer reads them from the device and shows them every cycle while the control
    /// is enabled, and UnRegister stops the timer and forgets the items.
    /// </summary>
    public abstract class DTGItemControl : UserControl, IRegUnregister
    {
        /// <summary>
        /// Texts of the HART unit codes the observed items use; another code is shown as its number.
        /// </summary>
        private static readonly Dictionary<int, string> UnitTexts = new Dictionary<int, string>
        {
            { 32, "°C" }, { 33, "°F" }, { 39, "mA" }, { 40, "gal" }, { 41, "l" }, { 43, "m³" },
            { 44, "ft" }, { 45, "m" }, { 47, "in" }, { 48, "cm" }, { 49, "mm" }, { 57, "%" }
        };

        private readonly Dictionary<string, int> _objHandles = new Dictionary<string, int>();
        private IAppletItemManager _objAppletItemManager;
        private IResource _objResource;
        private Timer _objTimer;

        #region To implement
        /// <summary>
        /// The names of the items the control shows; the first one is its main item.
        /// </summary>
        protected abstract string[] ItemNames { get; }

        /// <summary>
        /// Seconds between two refreshes; 0 shows the values only at Register.
        /// </summary>
        protected abstract int CycleSeconds { get; }

        /// <summary>
        /// Shows the values of the bound items.
        /// </summary>
        protected abstract void ShowValues();
        #endregion

        #region Item access
        /// <summary>
        /// The text of a bound item's value; null when the item is not bound.
        /// </summary>
        protected string Read(string name)
        {
            int handle;
            string text = null;
            return name != null && _objHandles.TryGetValue(name, out handle) && _objAppletItemManager.fncGetAsString(handle, ref text, false) == GeneralCodes.OK ? text : null;
        }

        /// <summary>
        /// The value of a bound item as a number. Else the name is read as the number itself, in
        /// the current culture (the analog gauge gets its min and max so); else NaN.
        /// </summary>
        protected double Number(string name)
        {
            double value = Parse(Read(name)), number;
            return double.IsNaN(value) && double.TryParse(name, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ? number : value;
        }

        /// <summary>
        /// Writes invariant text to a bound item.
        /// </summary>
        protected void Write(string name, string text)
        {
            int handle;
            if (name != null && _objHandles.TryGetValue(name, out handle))
                _objAppletItemManager.fncPutValueAsString(handle, text);
        }

        /// <summary>
        /// The text of the HART unit code a bound item holds; null when the item is not bound.
        /// </summary>
        protected string UnitOf(string name)
        {
            string text = Read(name), unit;
            return text != null && UnitTexts.TryGetValue((int)Math.Round(Parse(text)), out unit) ? unit : text;
        }

        /// <summary>
        /// A text from the parent's resources; the id itself before Register.
        /// </summary>
        protected string ResourceText(string id)
        {
            return _objResource != null && !string.IsNullOrEmpty(id) ? _objResource.GetTextFromResource(id) : id;
        }

        /// <summary>
        /// Text of the current culture as a number; NaN when it is none.
        /// </summary>
        protected static double Parse(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : double.NaN;
        }

        /// <summary>
        /// Text of a number shown with the given decimals; other text as it is.
        /// </summary>
        protected static string Format(string text, int precision)
        {
            double value = Parse(text);
            return double.IsNaN(value) ? text ?? string.Empty : value.ToString("F" + Math.Max(0, precision), CultureInfo.CurrentCulture);
        }
        #endregion

        /// <summary>
        /// Reads the bound items from the device (the manager does so while it is connected),
        /// then shows them.
        /// </summary>
        private void Cycle()
        {
            AppletItemManager manager = _objAppletItemManager as AppletItemManager;
            if (manager != null)
                manager.ReadItems(_objHandles.Keys);
            if (_objAppletItemManager != null)
                ShowValues();
        }

        private void Forget()
        {
            if (_objTimer != null)
                _objTimer.Dispose();
            _objTimer = null;
            _objHandles.Clear();
            _objAppletItemManager = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Forget();
            base.Dispose(disposing);
        }

        #region IRegUnregister members
        bool IRegUnregister.CommitParameterChange()
        {
            return true;
        }

        DataState IRegUnregister.ControlDataChanged()
        {
            return DataState.NotApplicable;
        }

        /// <summary>
        /// Shows the items' values again.
        /// </summary>
        bool IRegUnregister.DiscardParameterChange()
        {
            if (_objAppletItemManager != null)
                ShowValues();
            return true;
        }

        bool IRegUnregister.RefreshResourceString()
        {
            return true;
        }

        /// <summary>
        /// Binds the named items (a name the manager does not know stays unbound), shows their
        /// values and starts the cycle. Fails when the main item is not bound.
        /// </summary>
        GeneralCodes IRegUnregister.Register(IAppletItemManager clsAppletItemManager, IResource Parent)
        {
            Forget();
            _objAppletItemManager = clsAppletItemManager;
            _objResource = Parent;
            foreach (string name in ItemNames)
            {
                int handle;
                if (!string.IsNullOrEmpty(name) && clsAppletItemManager.GetItemHandle(name, out handle) == GeneralCodes.OK)
                    _objHandles[name] = handle;
            }
            ShowValues();
            if (CycleSeconds > 0)
            {
                _objTimer = new Timer { Interval = CycleSeconds * 1000 };
                _objTimer.Tick += delegate { if (Enabled) Cycle(); };
                _objTimer.Start();
            }
            return _objHandles.ContainsKey(ItemNames[0] ?? string.Empty) ? GeneralCodes.OK : GeneralCodes.DTG_ERROR;
        }

        GeneralCodes IRegUnregister.UnRegister()
        {
            Forget();
            return GeneralCodes.OK;
        }
        #endregion
    }
}
