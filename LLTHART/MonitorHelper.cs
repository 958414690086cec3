/*
 * Creates, registers and positions bar graph, analog and digital monitor controls in a monitor
 * panel, one for each row of an observe-parameter panel. DrawGraph walks the DtgObserveParam rows,
 * and LoadGraphForOneValue sends each row to the creator for its chosen graph type, or to removal
 * when no type is chosen. All methods share static MethodHelper state: a dictionary from a
 * parameter-and-type key to its control, plus running X/Y positions, an analog pair counter, the
 * previous Y and the previous graph type. Each creator removes any other chart of the same
 * parameter, records the new one, adds it to the panel, then relays out everything.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    /// <summary>
    /// Keeps no layout state of its own apart from its panels and services. Positions and the
    /// control dictionary live in static MethodHelper members, so every instance reads and changes
    /// the same values.
    /// </summary>
    public class MonitorHelper : IDisposable
    {
        /// <summary>
        /// Used to register each new control and, for analog controls, to read the current minimum
        /// and maximum float values.
        /// </summary>
        private readonly IAppletItemManager _objAppManager;
        private readonly Panel _pnlMonitor;
        private readonly Panel _pnlObserveParams;
        /// <summary>
        /// Passed together with the app manager to every control's Register call.
        /// </summary>
        private readonly IResource _objResource;
        private bool _blnDisposed;
        /// <summary>
        /// Translates the parameter name and the graph-type word for captions. When it is null, for
        /// example after Dispose, the raw display name is used as the caption instead.
        /// </summary>
        private IResource _objStartAlwaysView;
        /// <summary>
        /// Scratch reference reused by every register and unregister call. It carries no meaning
        /// from one call to the next.
        /// </summary>
        private IRegUnregister _objRegUnreg;
        /// <summary>
        /// Copied into StatusType of each control created after SetStatusType runs. Controls that
        /// already exist keep the value they were given.
        /// </summary>
        private enmStatusType _enmStatusTyp;
        /// <summary>
        /// Height in pixels of every bar graph and digital control. The layout adds a 2-pixel gap
        /// under each control, so these stack 152 pixels apart.
        /// </summary>
        private const int BarDigitalHeight = 150;
        /// <summary>
        /// Analog width is (panel width - 25) / 2.25. With a 425-pixel panel, 400 / 2.25 is about
        /// 177.8, and Convert.ToInt32 rounds it to 178.
        /// </summary>
        private const double AnalogWidthDivFactor = 2.25;
        /// <summary>
        /// Half-width for bar graph and digital controls is (panel width - 25) / 2.0. With a
        /// 425-pixel panel that is 200, so the full control width becomes 200 * 2 + 2 = 402.
        /// </summary>
        private const double BarDigitalWidthDivFactor = 2.00;

        /// <summary>
        /// Passed unchanged as FormatValue to every digital control.
        /// </summary>
        private const string DigitalFormat = "###UUUUUUU";

        /// <summary>
        /// Joins the translated parameter name and the translated graph-type word in each caption.
        /// </summary>
        private const string DisplaySeperator = " / ";

        private DTGSVItems objSvItems;
        /// <summary>
        /// Resource keys for the graph-type word appended to captions; each creator uses its own
        /// one.
        /// </summary>
        private const string ResBargraph = "BARGRAPH";
        private const string ResDigital = "DIGITAL";
        private const string ResAnalog = "ANALOG";

        /// <summary>
        /// Only stores the references. Nothing is drawn or registered until DrawGraph runs.
        /// </summary>
        public MonitorHelper(Panel panel, Panel observeValues, IResource objStartAlways, IAppletItemManager appManger, IResource parent)
        {
            _pnlMonitor = panel;
            _pnlObserveParams = observeValues;
            _objStartAlwaysView = objStartAlways;
            _objAppManager = appManger;
            _objResource = parent;
            objSvItems = Helper.ObjOperateSvItems;
        }

        /// <summary>
        /// Represents the Level Type
        /// </summary>
        public enum EnumLevelType
        {
            SingleLiquidType,

            DualLiquidType,

            SolidType
        }

        internal void SetStatusType(int statusType)
        {
            // Casting an int to the enum accepts any value, including one that matches no named
            // member.
            _enmStatusTyp = (enmStatusType)statusType;
        }

        /// <summary>
        /// Draws the Graph
        /// </summary>
        internal void DrawGraph()
        {
            //Reset all Counters
            MethodHelper.IntPreviousY = 0;
            // Start positions for the Add... methods only. ReAlligntheControlsInPanel resets X and
            // Y to 0 and overwrites every location right after, so these values matter only
            // between adding and relayout.
            MethodHelper.IntAnalogCount = 0;
            MethodHelper.IntXDimension = 6;
            MethodHelper.IntYDimension = 3;

            // Rows that are not DtgObserveParam are skipped. Rows are processed in panel order,
            // and each one may add, replace or remove a single chart.
            foreach (Control objControl in _pnlObserveParams.Controls)
            {
                var dtgobserve = objControl as DtgObserveParam;
                if (dtgobserve == null)
                    continue;
                //Call the Load Graph for selected Value
                LoadGraphForOneValue(dtgobserve);
            }
        }

        /// <summary>
        /// Unregister controls from Graph GUI
        /// </summary>
        internal void UnregisterControls()
        {
            // The controls are copied first because removing them from the panel while enumerating
            // Controls itself would change the collection under the loop.
            ArrayList list = new ArrayList(_pnlMonitor.Controls);
            if (list.Count == 0)
                return;
            foreach (Control item in list)
            {
                // Every control in the monitor panel must implement IRegUnregister; otherwise this
                // cast throws InvalidCastException.
                _objRegUnreg = (IRegUnregister)item;
                _objRegUnreg.UnRegister();
                _pnlMonitor.Controls.Remove(item);
            }
        }

        /// <summary>
        /// Loads graph based on the type of value selection
        /// </summary>
        /// <param name="value">Observe Paramete / Graph selected</param>
        private void LoadGraphForOneValue(DtgObserveParam value)
        {
            // With no charts recorded in the dictionary, any control still in the monitor panel is
            // unregistered and removed, so the panel matches the empty dictionary.
            if (MethodHelper.ObjDictObservePanelLayoutVisibility.Count == 0)
            {
                UnregisterControls();
            }
            // The combo value selects the graph type. Any value other than the three graph
            // constants falls to the default branch, which removes this parameter's chart.
            switch (value.GetComboValue)
            {
                //Parameter selected is Bargraph
                case Constants.BarGraph: CreateBargraphandUpdateValues(value);
                    break;

                //Parameter selected is Analog
                case Constants.AnalogGraph: CreateAnalogandUpdateValues(value);
                    break;

                //Parameter selected is Digital
                case Constants.DigitalGraph: CreateDigitalGraphAndUpdateValues(value);
                    break;

                //None
                default: string strPresentKey = value.ObserveParam.DisplaySVDObject + "_" + value.GetComboValue;
                    // The key is built the same way as in the creators. This lets the prefix match
                    // in CheckIndexChangeForSameParameterAndDelete find whatever chart this
                    // parameter currently has, whatever its type.
                    strPresentKey = MethodHelper.GetOrderIndexBasedOnKeyandReturnNewKey(strPresentKey);
                    CheckIndexChangeForSameParameterAndDelete(strPresentKey);
                    // The relayout runs even when nothing was removed, so the remaining controls
                    // are repositioned from the top.
                    ReAlligntheControlsInPanel();
                    break;
            }
            // This runs after any relayout in the branches above. For a checked row, the shared
            // previous-type value therefore ends as this row's GraphType, not the value the
            // relayout left, and the next Add... call reads it.
            if (value.IsChecked)
            {
                MethodHelper.IntPreGraphType = value.GraphType;
            }
        }

        /// <summary>
        /// Loads Digital and updates the properties of Digital
        /// </summary>
        /// <param name="value">Observe param / Digital Selected</param>
        private void CreateDigitalGraphAndUpdateValues(DtgObserveParam value)
        {
            // Two of these half-widths plus 2 make the full digital width, as the worked example
            // on BarDigitalWidthDivFactor shows.
            int intAnalogWidth = Convert.ToInt32((_pnlMonitor.Width - 25) / BarDigitalWidthDivFactor);
            string strPresentKey = string.Format("{0}_{1}", value.ObserveParam.DisplaySVDObject, value.GetComboValue);
            strPresentKey = MethodHelper.GetOrderIndexBasedOnKeyandReturnNewKey(strPresentKey);
            if (value.IsChecked)
            {
                // An existing key means this chart is already shown, so only a relayout is done.
                // Repeated DrawGraph calls therefore create no duplicates.
                if (!MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                {
                    // Stored in the shared MethodHelper field. AddDigitalControlToPanel and the
                    // relayout reuse that field as a loop variable, so afterwards the new control
                    // is reached only through the dictionary.
                    MethodHelper.ObjDigital = new DTGDigital
                    {
                        Width = (intAnalogWidth * 2) + 2,
                        Height = BarDigitalHeight
                    };
                    string strCaption = value.ObserveParam.DisplaySVDObject;
                    // Caption example: the translated parameter name, then " / ", then the
                    // translated DIGITAL resource text.
                    if (_objStartAlwaysView != null)
                        strCaption = _objStartAlwaysView.GetTextFromResource(value.ObserveParam.DisplaySVDObject) + DisplaySeperator + _objStartAlwaysView.GetTextFromResource(ResDigital);
                    MethodHelper.ObjDigital.DigitalCaption = strCaption;
                    MethodHelper.ObjDigital.ObjectNameValue = value.ObserveParam.ValueSVDObject;
                    MethodHelper.ObjDigital.ObjectNameStatus = value.ObserveParam.StatusSVDObject;
                    MethodHelper.ObjDigital.ObjectNameMin = value.ObserveParam.MinSVDObject;
                    MethodHelper.ObjDigital.ObjectNameMax = value.ObserveParam.MaxSVDObject;
                    MethodHelper.ObjDigital.ObjectNameHiLim = value.ObserveParam.HiLimitSVDObject;
                    MethodHelper.ObjDigital.ObjectNameHiHiLim = value.ObserveParam.HiHiLimitSVDObject;
                    MethodHelper.ObjDigital.ObjectNameLoLim = value.ObserveParam.LoLimitSVDObject;
                    MethodHelper.ObjDigital.ObjectNameLoLoLim = value.ObserveParam.LoLoLimitSVDObject;
                    MethodHelper.ObjDigital.CaptionID = strCaption;
                    MethodHelper.ObjDigital.ObjectNameUnit = value.ObserveParam.UnitSVDObject;
                    MethodHelper.ObjDigital.ObjectNameDisplay = value.ObserveParam.DisplaySVDObjectValue;
                    MethodHelper.ObjDigital.Precision = value.ObserveParam.Precision;
                    MethodHelper.ObjDigital.FormatValue = DigitalFormat;
                    MethodHelper.ObjDigital.OutputCurrent = value.ObserveParam.IsOutputCurrent;
                    // All three creators set the same cycle time of 10 and enable cycling.
                    MethodHelper.ObjDigital.CycleTimeValue = 10;
                    MethodHelper.ObjDigital.EnableCycleValue = true;
                    MethodHelper.ObjDigital.StatusType = _enmStatusTyp;
                    // Must run before the add. It removes a chart of the same parameter under a
                    // different type, so one parameter does not show two charts at once.
                    CheckIndexChangeForSameParameterAndDelete(strPresentKey);
                    if (!MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                    {
                        MethodHelper.ObjDictObservePanelLayoutVisibility.Add(strPresentKey, MethodHelper.ObjDigital);
                    }
                    // Registers and adds every digital control in the dictionary, not only the new
                    // one. The relayout that follows sets the final positions.
                    AddDigitalControlToPanel();
                    ReAlligntheControlsInPanel();
                }
                else
                {
                    ReAlligntheControlsInPanel();
                }
            }
            else
            {
                // Unchecking a row that has no chart does nothing, not even a relayout.
                if (!value.IsChecked)
                {
                    if (MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                    {
                        RemoveControlFromPanel(strPresentKey);
                        ReAlligntheControlsInPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Adds Digital control to the panel
        /// </summary>
        private void AddDigitalControlToPanel()
        {
            // Walks the whole dictionary and skips entries that are not DTGDigital, so analog
            // controls and bar graphs are left untouched here.
            foreach (string strKey in MethodHelper.ObjDictObservePanelLayoutVisibility.Keys)
            {
                MethodHelper.ObjDigital = MethodHelper.ObjDictObservePanelLayoutVisibility[strKey] as DTGDigital;
                if (MethodHelper.ObjDigital == null)
                    continue;
                // Naming the control after its dictionary key ties the panel control to its entry.
                MethodHelper.ObjDigital.Name = strKey;
                _objRegUnreg = MethodHelper.ObjDigital;
                _objRegUnreg.Register(_objAppManager, _objResource);
                MethodHelper.ObjDigital.Location = new System.Drawing.Point(MethodHelper.IntXDimension, MethodHelper.IntYDimension);
                // When called off the UI thread, the add is queued with BeginInvoke and runs later
                // on the panel's thread.
                if (_pnlMonitor.InvokeRequired)
                {
                    // Copied to a local because the shared field is overwritten on the next
                    // iteration before the queued delegate runs. Capturing the field would add the
                    // wrong control.
                    DTGDigital objDigital = MethodHelper.ObjDigital;
                    MethodInvoker meth = () => { _pnlMonitor.Controls.Add(objDigital); };
                    _pnlMonitor.BeginInvoke(meth);
                }
                else
                    _pnlMonitor.Controls.Add(MethodHelper.ObjDigital);
                // Y advances by the control height plus 2, so successive digital controls stack
                // below one another.
                MethodHelper.IntYDimension += MethodHelper.ObjDigital.Height + 2;
            }
        }

        /// <summary>
        /// Loads Analog and updates the properties of Analog 
        /// </summary>
        /// <param name="value">Observe param / Analog Selected</param>
        private void CreateAnalogandUpdateValues(DtgObserveParam value)
        {
            // Analog width is a little less than half the usable width, so two analog controls fit
            // side by side with the 8-pixel offset used in the layout.
            int intAnalogWidth = Convert.ToInt32((_pnlMonitor.Width - 25) / AnalogWidthDivFactor);
            string strPresentKey = string.Format("{0}_{1}", value.ObserveParam.DisplaySVDObject, value.GetComboValue);
            strPresentKey = MethodHelper.GetOrderIndexBasedOnKeyandReturnNewKey(strPresentKey);
            if (value.IsChecked)
            {
                if (!MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                {
                    // No height is set here, so the analog control keeps its own default height,
                    // which the layout then uses for row spacing.
                    MethodHelper.ObjAnalog = new DTGAnalog();
                    MethodHelper.ObjAnalog.Width = intAnalogWidth;
                    string strCaption = value.ObserveParam.DisplaySVDObject;
                    if (_objStartAlwaysView != null)
                        strCaption = _objStartAlwaysView.GetTextFromResource(value.ObserveParam.DisplaySVDObject) + DisplaySeperator + _objStartAlwaysView.GetTextFromResource(ResAnalog);
                    MethodHelper.ObjAnalog.CaptionId = strCaption;
                    MethodHelper.ObjAnalog.ObjectNameValue = value.ObserveParam.ValueSVDObject;
                    MethodHelper.ObjAnalog.ObjectNameStatus = value.ObserveParam.StatusSVDObject;
                    int intItemNumber;
                    float fltValue = 0;
                    // Unlike the bar graph and digital controls, which receive the min and max
                    // object names, the analog receives the text of the float read at this moment.
                    // Convert.ToString uses the current culture.
                    _objAppManager.GetItemHandle(value.ObserveParam.MinSVDObject, out intItemNumber);
                    _objAppManager.GetFloatValue(intItemNumber, ref fltValue);
                    MethodHelper.ObjAnalog.ObjectNameMin = Convert.ToString(fltValue);
                    _objAppManager.GetItemHandle(value.ObserveParam.MaxSVDObject, out intItemNumber);
                    // fltValue is reused here, so it now holds the max value.
                    _objAppManager.GetFloatValue(intItemNumber, ref fltValue);
                    MethodHelper.ObjAnalog.ObjectNameMax = Convert.ToString(fltValue);
                    MethodHelper.ObjAnalog.ObjectNameHiLim = value.ObserveParam.HiLimitSVDObject;
                    MethodHelper.ObjAnalog.ObjectNameHiHiLim = value.ObserveParam.HiHiLimitSVDObject;
                    MethodHelper.ObjAnalog.ObjectNameLoLim = value.ObserveParam.LoLimitSVDObject;
                    MethodHelper.ObjAnalog.ObjectNameLoLoLim = value.ObserveParam.LoLoLimitSVDObject;
                    MethodHelper.ObjAnalog.ObjectNameUnit = value.ObserveParam.UnitSVDObject;
                    MethodHelper.ObjAnalog.ObjectNameDisplay = value.ObserveParam.DisplaySVDObjectValue;
                    MethodHelper.ObjAnalog.Precision = value.ObserveParam.Precision;
                    MethodHelper.ObjAnalog.OutputCurrent = value.ObserveParam.IsOutputCurrent;
                    MethodHelper.ObjAnalog.CycleTimeValue = 10;
                    // Only the analog creator sets VisibleLimit.
                    MethodHelper.ObjAnalog.VisibleLimit = true;
                    MethodHelper.ObjAnalog.EnableCycleValue = true;
                    MethodHelper.ObjAnalog.StatusType = _enmStatusTyp;
                    CheckIndexChangeForSameParameterAndDelete(strPresentKey);
                    if (!MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                    {
                        MethodHelper.ObjDictObservePanelLayoutVisibility.Add(strPresentKey, MethodHelper.ObjAnalog);
                    }
                    // Positions come from the shared counters, not from the row passed in. The
                    // relayout that follows places analog controls in pairs.
                    AddAnalogControlstoPanel(value);
                    ReAlligntheControlsInPanel();
                }
                else
                {
                    ReAlligntheControlsInPanel();
                }
            }
            else
            {
                if (!value.IsChecked)
                {
                    if (MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                    {
                        RemoveControlFromPanel(strPresentKey);
                        ReAlligntheControlsInPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Method to Check whether Graph index has changed and if so remove control from Panel
        /// </summary>
        /// <param name="strPresentKey">Key to be compared</param>
        private void CheckIndexChangeForSameParameterAndDelete(string strPresentKey)
        {
            // Only the first matching chart is removed. The break is also required because
            // removing from the dictionary while enumerating its Keys makes the loop's next step
            // throw InvalidOperationException.
            foreach (string strKey in MethodHelper.ObjDictObservePanelLayoutVisibility.Keys)
            {
                // The graph type after the last '_' is left out of both keys, so any chart of the
                // same parameter is found whatever graph type it has.
                string strKeyPrefix = strKey.Remove(strKey.LastIndexOf('_'));
                // Both keys must contain '_'; otherwise LastIndexOf returns -1 and Remove throws
                // ArgumentOutOfRangeException. For example, "Level_1" and "Level_3" both reduce to
                // "Level" and match.
                if (strPresentKey.Remove(strPresentKey.LastIndexOf('_')) == strKeyPrefix)
                {
                    RemoveControlFromPanel(strKey);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the Control from the Panel
        /// </summary>
        /// <param name="strKey">String Key of control</param>
        private void RemoveControlFromPanel(string strKey)
        {
            // The indexer throws KeyNotFoundException for a missing key, so callers check
            // ContainsKey or take the key from the dictionary itself. The control is unregistered
            // before it leaves the panel and the dictionary.
            _objRegUnreg = (IRegUnregister)MethodHelper.ObjDictObservePanelLayoutVisibility[strKey];
            _objRegUnreg.UnRegister();
            if (MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strKey))
            {
                _pnlMonitor.Controls.Remove(MethodHelper.ObjDictObservePanelLayoutVisibility[strKey]);
                MethodHelper.ObjDictObservePanelLayoutVisibility.Remove(strKey);
            }
        }

        /// <summary>
        /// Method to Realign the controls whenever there is a change to the Control/Panel.
        /// </summary>
        private void ReAlligntheControlsInPanel()
        {
            //Reset the previous analog value.            
            MethodHelper.IntXDimension = 0;
            // All shared counters are reset, so positions are recomputed from the top-left each
            // time, not added onto earlier runs.
            MethodHelper.IntYDimension = 0;
            MethodHelper.IntAnalogCount = 0;
            MethodHelper.IntPreviousY = 0;
            MethodHelper.IntPreGraphType = 4;
            // Scrolling back to the top first keeps the computed positions from being shifted by
            // the current scroll position.
            _pnlMonitor.VerticalScroll.Value = 0;
            // The order in which the dictionary yields its keys decides the top-to-bottom order of
            // the charts.
            foreach (string strKey in MethodHelper.ObjDictObservePanelLayoutVisibility.Keys)
            {
                // Trace with analog width 178 and height h. The first analog goes to (0,0), Y
                // becomes h+2 and the count 1. The second goes to (186,0) using PreviousY, Y is
                // not advanced, and the count returns to 0. A third starts a new row at (0,h+2).
                MethodHelper.ObjAnalog = MethodHelper.ObjDictObservePanelLayoutVisibility[strKey] as DTGAnalog;
                if (MethodHelper.ObjAnalog != null)
                {
                    //Bind the Name of Control with Key we already in Dictionary
                    MethodHelper.ObjAnalog.Name = strKey;
                    //Prev is Analog and current is also Analog and it is 2nd Analog
                    if (MethodHelper.IntPreGraphType == Constants.AnalogGraph && MethodHelper.IntAnalogCount == 1)
                    MethodHelper.ObjAnalog.Location = new System.Drawing.Point(MethodHelper.ObjAnalog.Width + 8, MethodHelper.IntPreviousY);
                    else
                    MethodHelper.ObjAnalog.Location = new System.Drawing.Point(MethodHelper.IntXDimension, MethodHelper.IntYDimension);
                    
                    // PreviousY is taken before Y advances. This gives the row top of the left
                    // analog, so the right analog of the pair can be placed beside it.
                    MethodHelper.IntPreviousY = MethodHelper.IntYDimension;
                    // Y advances only for the left control of a pair. The right control shares its
                    // row, and the next control starts below both.
                    if (MethodHelper.IntPreGraphType != Constants.AnalogGraph || MethodHelper.IntAnalogCount == 0)
                    MethodHelper.IntYDimension += MethodHelper.ObjAnalog.Height + 2;
                    // The control must already be in the panel's Controls; otherwise IndexOf
                    // returns -1 and the indexer throws.
                    _pnlMonitor.Controls[_pnlMonitor.Controls.IndexOf(MethodHelper.ObjDictObservePanelLayoutVisibility[strKey])].Location = MethodHelper.ObjAnalog.Location;
                    if (MethodHelper.IntAnalogCount == 1)
                        MethodHelper.IntAnalogCount = 0;
                    else
                        MethodHelper.IntAnalogCount++;
                    MethodHelper.IntPreGraphType = Constants.AnalogGraph;
                }
                // A bar graph or digital control always sits at X 0 on its own row and resets the
                // analog counter, so an analog after it begins a new row.
                MethodHelper.Graph = MethodHelper.ObjDictObservePanelLayoutVisibility[strKey] as DTGBarGraph;
                if (MethodHelper.Graph != null)
                {
                    //Bind the Name of Control with Key we already in Dictionary
                    MethodHelper.Graph.Name = strKey;
                    MethodHelper.Graph.Location = new System.Drawing.Point(MethodHelper.IntXDimension, MethodHelper.IntYDimension);
                    _pnlMonitor.Controls[_pnlMonitor.Controls.IndexOf(MethodHelper.ObjDictObservePanelLayoutVisibility[strKey])].Location = MethodHelper.Graph.Location;
                    MethodHelper.IntYDimension += MethodHelper.Graph.Height + 2;
                    MethodHelper.IntPreGraphType = Constants.BarGraph;
                    MethodHelper.IntAnalogCount = 0;
                }
                MethodHelper.ObjDigital = MethodHelper.ObjDictObservePanelLayoutVisibility[strKey] as DTGDigital;
                if (MethodHelper.ObjDigital != null)
                {
                    //Bind the Name of Control with Key we already in Dictionary
                    MethodHelper.ObjDigital.Name = strKey;
                    MethodHelper.ObjDigital.Location = new System.Drawing.Point(MethodHelper.IntXDimension, MethodHelper.IntYDimension);
                    _pnlMonitor.Controls[_pnlMonitor.Controls.IndexOf(MethodHelper.ObjDictObservePanelLayoutVisibility[strKey])].Location = MethodHelper.ObjDigital.Location;
                    MethodHelper.IntYDimension += MethodHelper.ObjDigital.Height + 2;
                    MethodHelper.IntPreGraphType = Constants.DigitalGraph;
                    MethodHelper.IntAnalogCount = 0;
                }
            }
            // ResumeLayout(true) performs any pending layout, and Refresh repaints the panel at
            // once with the new positions.
            _pnlMonitor.ResumeLayout(true);
            _pnlMonitor.Refresh();
        }

        /// <summary>
        /// Adds all the Analog Controls to the Panel
        /// </summary>
        /// <param name="value">Observe param containing Status Type</param>
        private void AddAnalogControlstoPanel(DtgObserveParam value)
        {
            // Walks the whole dictionary and skips entries that are not DTGAnalog, registering and
            // adding every analog control, not only the new one.
            foreach (string strKey in MethodHelper.ObjDictObservePanelLayoutVisibility.Keys)
            {
                MethodHelper.ObjAnalog = MethodHelper.ObjDictObservePanelLayoutVisibility[strKey] as DTGAnalog;
                if (MethodHelper.ObjAnalog != null)
                {
                    //Bind the Name of Control with Key we already in Dictionary
                    MethodHelper.ObjAnalog.Name = strKey;
                    _objRegUnreg = MethodHelper.ObjAnalog;
                    _objRegUnreg.Register(_objAppManager, _objResource);
                    // Uses the counters as earlier steps left them and does not advance them. The
                    // caller's relayout replaces these locations right after.
                    if (MethodHelper.IntPreGraphType == Constants.AnalogGraph && MethodHelper.IntAnalogCount == 1)
                    MethodHelper.ObjAnalog.Location = new System.Drawing.Point(MethodHelper.ObjAnalog.Width + 8, MethodHelper.IntPreviousY);
                    else
                    MethodHelper.ObjAnalog.Location = new System.Drawing.Point(MethodHelper.IntXDimension, MethodHelper.IntYDimension);
                    // Off the UI thread the add is queued with BeginInvoke, the same as for
                    // digital controls.
                    if (_pnlMonitor.InvokeRequired)
                    {
                        // The local copy keeps the queued delegate bound to this control, because
                        // the shared field changes on the next iteration.
                        DTGAnalog objAnalog = MethodHelper.ObjAnalog;
                        MethodInvoker meth = () => { _pnlMonitor.Controls.Add(objAnalog); };
                        _pnlMonitor.BeginInvoke(meth);
                    }
                    else
                        _pnlMonitor.Controls.Add(MethodHelper.ObjAnalog);
                }
            }
        }

        /// <summary>
        /// Loads Bargraph and updates the properties of Bargraph
        /// </summary>
        /// <param name="value">Observe param / Bargraph Selected</param>
        private void CreateBargraphandUpdateValues(DtgObserveParam value)
        {
            // Same half-width as for digital controls; the bar graph then takes twice this value
            // plus 2.
            int intBargraphWidth = Convert.ToInt32((_pnlMonitor.Width - 25) / BarDigitalWidthDivFactor);
            string strPresentKey = string.Format("{0}_{1}", value.ObserveParam.DisplaySVDObject, value.GetComboValue);
            strPresentKey = MethodHelper.GetOrderIndexBasedOnKeyandReturnNewKey(strPresentKey);
            if (value.IsChecked)
            {
                if (!MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                {
                    MethodHelper.Graph = new DTGBarGraph
                                             {
                                                 Height = BarDigitalHeight,
                                                 Width = (intBargraphWidth * 2) + 2
                                             };
                    string strCaption = value.ObserveParam.DisplaySVDObject;
                    if (_objStartAlwaysView != null)
                        strCaption = _objStartAlwaysView.GetTextFromResource(value.ObserveParam.DisplaySVDObject) + DisplaySeperator + _objStartAlwaysView.GetTextFromResource(ResBargraph);
                    MethodHelper.Graph.BarGraphCaption = strCaption;
                    MethodHelper.Graph.ObjectNameValue = value.ObserveParam.ValueSVDObject;
                    MethodHelper.Graph.ObjectNameStatus = value.ObserveParam.StatusSVDObject;
                    MethodHelper.Graph.ObjectNameMin = value.ObserveParam.MinSVDObject;
                    MethodHelper.Graph.ObjectNameMax = value.ObserveParam.MaxSVDObject;
                    MethodHelper.Graph.ObjectNameHiLim = value.ObserveParam.HiLimitSVDObject;
                    MethodHelper.Graph.ObjectNameHiHiLim = value.ObserveParam.HiHiLimitSVDObject;
                    MethodHelper.Graph.ObjectNameLoLim = value.ObserveParam.LoLimitSVDObject;
                    MethodHelper.Graph.ObjectNameLoLoLim = value.ObserveParam.LoLoLimitSVDObject;
                    MethodHelper.Graph.ObjectNameUnit = value.ObserveParam.UnitSVDObject;
                    MethodHelper.Graph.CaptionID = strCaption;
                    MethodHelper.Graph.ObjectNameDisplay = value.ObserveParam.DisplaySVDObjectValue;
                    MethodHelper.Graph.Precision = value.ObserveParam.Precision;
                    MethodHelper.Graph.OutputCurrent = value.ObserveParam.IsOutputCurrent;
                    MethodHelper.Graph.CycleTimeValue = 10;
                    MethodHelper.Graph.EnableCycleValue = true;
                    MethodHelper.Graph.StatusType = _enmStatusTyp;
                    // Same flow as the digital creator: drop another chart of this parameter,
                    // record the new one, add the bar graphs, then relayout.
                    CheckIndexChangeForSameParameterAndDelete(strPresentKey);
                    if (!MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                    {
                        MethodHelper.ObjDictObservePanelLayoutVisibility.Add(strPresentKey, MethodHelper.Graph);
                    }
                    AddBargraphControlstoPanel();
                    ReAlligntheControlsInPanel();
                }
                else
                {
                    ReAlligntheControlsInPanel();
                }
            }
            else
            {
                if (!value.IsChecked)
                {
                    if (MethodHelper.ObjDictObservePanelLayoutVisibility.ContainsKey(strPresentKey))
                    {
                        RemoveControlFromPanel(strPresentKey);
                        ReAlligntheControlsInPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Adds Bargraph control to Panel
        /// </summary>
        private void AddBargraphControlstoPanel()
        {

            // Walks the whole dictionary and skips entries that are not DTGBarGraph, registering
            // and adding every bar graph each time it runs.
            foreach (string strKey in MethodHelper.ObjDictObservePanelLayoutVisibility.Keys)
            {
                MethodHelper.Graph = MethodHelper.ObjDictObservePanelLayoutVisibility[strKey] as DTGBarGraph;
                if (MethodHelper.Graph == null)
                    continue;
                MethodHelper.Graph.Name = strKey;
                _objRegUnreg = MethodHelper.Graph;
                _objRegUnreg.Register(_objAppManager, _objResource);
                MethodHelper.Graph.Location = new System.Drawing.Point(MethodHelper.IntXDimension, MethodHelper.IntYDimension);
                if (_pnlMonitor.InvokeRequired)
                {
                    // A local copy for the queued delegate, because the shared Graph field is
                    // overwritten on the next iteration.
                    DTGBarGraph objGraph = MethodHelper.Graph;
                    MethodInvoker meth = () => { _pnlMonitor.Controls.Add(objGraph); };
                    _pnlMonitor.BeginInvoke(meth);
                }
                else
                    _pnlMonitor.Controls.Add(MethodHelper.Graph);

                // Bar graphs stack with a 2-pixel gap. The relayout afterwards recomputes all
                // positions from the top.
                MethodHelper.IntYDimension += MethodHelper.Graph.Height + 2;
            }

        }

        #region Standard Pattern

        /// <summary>
        /// Calls the shared cleanup, then tells the garbage collector no finalization is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the caption resource reference is released. The panels, services and shared
        /// MethodHelper state are left as they are.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_blnDisposed)
            {
                if (disposing)
                {
                    _objStartAlwaysView = null;
                }
            }
            // The flag is set on every call, so a second Dispose finds it already true and clears
            // nothing again.
            _blnDisposed = true;
        }

        #endregion
    }
}
