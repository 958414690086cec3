using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// The user curve (linearization table) control: a grid with one row per point, a chart of the
    /// curve and a toolbar to read the curve from the device, write it to the device and print the
    /// grid. ClsDtgUserCurveNew binds it to the items. Cells hold text of ObjCurrentCultureInfo.
    /// </summary>
    public class BralaNor : UserControl, IRegUnregister
    {
        private const string ClassName = "BralaNor";

        internal static readonly DTGDebuggerHelper ObjDebugger = DTGDebuggerHelper.GetInstance;

        /// <summary>
        /// ClsDtgUserCurveNew keeps row names in arrays of 21; there may be 20 rows at most.
        /// </summary>
        internal readonly int IntMaxNoOfRows = 20;
        // Item base names; ClsDtgUserCurveNew appends "_NN" per row.
        internal readonly string StrObjectNamePointCount = "Linearizationpoint_PointCount";
        internal readonly string StrObjectNameX = LLTHART.Constants.SvdLinearizationInputvalue;
        internal readonly string StrObjectNameY = LLTHART.Constants.SvdLinearizationOutputvalue;
        internal readonly string StrObjectValidity = LLTHART.Constants.SvdLinearizationValidvalue;
        internal readonly string ObjectNameX = LLTHART.Constants.SvdLinearizationInputvalue;
        internal readonly string ObjectNameY = LLTHART.Constants.SvdLinearizationOutputvalue;

        internal CultureInfo ObjCurrentCultureInfo = CultureInfo.CurrentCulture;
        internal ConnectStates EnmConnectStatus;
        internal SV4USER EnmUserLevels;
        internal bool BlnReadInProgress;
        internal bool BlnWriteInProgress;

        internal ChartControl chartControl1 = new ChartControl();
        private readonly DataGridView _objGrid = new DataGridView();
        private readonly ToolStripButton _btnRead, _btnWrite, _btnPrint;
        private ClsDtgUserCurveNew _objUserCurve;
        /// <summary>
        /// Set while the control itself fills cells, so that only user edits are written back.
        /// </summary>
        private bool _blnShowing;

        public BralaNor()
        {
            _btnRead = new ToolStripButton(Constants.ToolbarRead, null, ReadClick, Constants.ToolbarRead);
            _btnWrite = new ToolStripButton(Constants.ToolbarWrite, null, WriteClick, Constants.ToolbarWrite);
            _btnPrint = new ToolStripButton(Constants.ToolbarPrint, null, PrintClick, Constants.ToolbarPrint);
            // Mono does not show items given to the ToolStrip constructor.
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[] { _btnRead, _btnWrite, _btnPrint });
            _objGrid.Columns.Add(Constants.DtgusercurveXValue, Constants.DtgusercurveXValue);
            _objGrid.Columns.Add(Constants.DtgusercurveYValue, Constants.DtgusercurveYValue);
            // Sorting would move rows away from their items.
            foreach (DataGridViewColumn column in _objGrid.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            _objGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _objGrid.Dock = DockStyle.Left;
            _objGrid.Width = Constants.CtrlWidth * 2 / 5;
            _objGrid.CellValueChanged += GridCellValueChanged;
            // Rows are not deleted; the point count follows the filled rows.
            _objGrid.AllowUserToDeleteRows = false;
            chartControl1.Dock = DockStyle.Fill;
            Controls.AddRange(new Control[] { chartControl1, _objGrid, toolStrip });
            Size = new Size(Constants.CtrlWidth, Constants.CtrlHeight);
            UpdateItemsOnUserLevelAndConnectStatus();
        }

        internal float YMaxValue
        {
            get { return chartControl1.YMax; }
            set { chartControl1.YMax = value; }
        }

        internal float YMinValue
        {
            get { return chartControl1.YMin; }
            set { chartControl1.YMin = value; }
        }

        /// <summary>
        /// Number of points: the grid rows without the row for new entries.
        /// </summary>
        private int PointCount
        {
            get { return _objGrid.AllowUserToAddRows ? _objGrid.RowCount - 1 : _objGrid.RowCount; }
        }

        /// <summary>
        /// Read and write need a connection; an operator may not edit the curve.
        /// </summary>
        internal void UpdateItemsOnUserLevelAndConnectStatus()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)UpdateItemsOnUserLevelAndConnectStatus);
                return;
            }
            _objGrid.ReadOnly = EnmUserLevels == SV4USER.SV4USER_OPERATOR;
            _btnRead.Enabled = EnmConnectStatus == ConnectStates.Connected;
            _btnWrite.Enabled = _btnRead.Enabled && !_objGrid.ReadOnly;
        }

        /// <summary>
        /// The Set methods take invariant item text and grow the grid to the row, so that a read
        /// can fill rows beyond the current points; DisplayUserCurve then fixes the row count.
        /// </summary>
        internal void SetUserCurveX(int index, string value)
        {
            SetCell(0, index, value);
        }

        internal void SetUserCurveY(int index, string value)
        {
            SetCell(1, index, value);
        }

        internal void SetValidity(int index, string value)
        {
            _blnShowing = true;
            AddRows(index + 1);
            _blnShowing = false;
            MarkRow(index, value == "1" || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Shows the points (points[0] X, points[1] Y): one row each, then the curve.
        /// </summary>
        internal void DisplayUserCurve(double[][] points)
        {
            int count = points[(int)Points.X].Length;
            _blnShowing = true;
            while (PointCount > count)
                _objGrid.Rows.RemoveAt(count);
            AddRows(count);
            for (int row = 0; row < count; row++)
            {
                _objGrid[0, row].Value = points[(int)Points.X][row].ToString(ObjCurrentCultureInfo);
                _objGrid[1, row].Value = points[(int)Points.Y][row].ToString(ObjCurrentCultureInfo);
            }
            _blnShowing = false;
            ShowCurve();
        }

        private void SetCell(int column, int row, string value)
        {
            double number;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return;
            _blnShowing = true;
            AddRows(row + 1);
            _objGrid[column, row].Value = number.ToString(ObjCurrentCultureInfo);
            _blnShowing = false;
            ShowCurve();
        }

        private void AddRows(int count)
        {
            while (PointCount < count)
                _objGrid.Rows.Add();
        }

        private void MarkRow(int row, bool valid)
        {
            _objGrid.Rows[row].DefaultCellStyle.ForeColor = valid ? SystemColors.WindowText : SystemColors.GrayText;
        }

        private bool TryGetCell(int column, int row, out double value)
        {
            return double.TryParse(Convert.ToString(_objGrid[column, row].Value), NumberStyles.Float | NumberStyles.AllowThousands, ObjCurrentCultureInfo, out value);
        }

        /// <summary>
        /// The cell as invariant text, or null when it holds no number.
        /// </summary>
        private string CellValue(int column, int row)
        {
            double value;
            return TryGetCell(column, row, out value) ? value.ToString("R", CultureInfo.InvariantCulture) : null;
        }

        private bool IsValid(int row)
        {
            return CellValue(0, row) != null && CellValue(1, row) != null;
        }

        /// <summary>
        /// Draws the rows that hold two numbers, in row order, and allows a new row while there is
        /// room for one.
        /// </summary>
        private void ShowCurve()
        {
            List<double> listX = new List<double>(), listY = new List<double>();
            double x, y;
            for (int row = 0; row < PointCount; row++)
            {
                if (TryGetCell(0, row, out x) && TryGetCell(1, row, out y))
                {
                    listX.Add(x);
                    listY.Add(y);
                }
            }
            chartControl1.Points = new double[][] { listX.ToArray(), listY.ToArray() };
            chartControl1.Invalidate();
            _blnShowing = true;
            _objGrid.AllowUserToAddRows = PointCount < IntMaxNoOfRows;
            _blnShowing = false;
        }

        /// <summary>
        /// A user edit puts the cell into its item (X as culture text, Y as invariant text, as
        /// ClsDtgUserCurveNew expects), then the row's validity and the point count.
        /// </summary>
        private void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_blnShowing || _objUserCurve == null || e.RowIndex < 0)
                return;
            string value = CellValue(e.ColumnIndex, e.RowIndex);
            if (value != null && e.ColumnIndex == 0)
                _objUserCurve.SetItemValueX(e.RowIndex, Convert.ToString(_objGrid[0, e.RowIndex].Value));
            else if (value != null)
                _objUserCurve.SetItemValueY(e.RowIndex, value);
            bool valid = IsValid(e.RowIndex);
            MarkRow(e.RowIndex, valid);
            _objUserCurve.SetItemValueValidityPoint(e.RowIndex, valid);
            _objUserCurve.SetActualNoOfPoints(PointCount);
            ShowCurve();
        }

        /// <summary>
        /// Puts every row, its validity and the point count into the items.
        /// </summary>
        private void StoreRows()
        {
            int count = PointCount;
            for (int row = 0; row < count; row++)
            {
                bool valid = IsValid(row);
                _objUserCurve.UpdateAppletItem(row, CellValue(0, row), CellValue(1, row));
                _objUserCurve.SetItemValueValidityPoint(row, valid);
                MarkRow(row, valid);
            }
            _objUserCurve.UpdatePointCount(count);
        }

        /// <summary>
        /// Reads the view's items from the device; the notifications fill the rows while
        /// BlnReadInProgress is set. The point count then decides how many rows stay.
        /// </summary>
        private void ReadClick(object sender, EventArgs e)
        {
            BlnReadInProgress = true;
            if (_objUserCurve.ObjAppletManager.fncReadPage(_objUserCurve) != GeneralCodes.OK)
                ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, "fncReadPage failed");
            _objUserCurve.LoadPointsFromAppletItems();
        }

        private void WriteClick(object sender, EventArgs e)
        {
            BlnWriteInProgress = true;
            StoreRows();
            if (_objUserCurve.ObjAppletManager.fncWritePage(_objUserCurve) != GeneralCodes.OK)
                ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, "fncWritePage failed");
            BlnWriteInProgress = false;
        }

        /// <summary>
        /// Prints the grid on the default printer. Mono drops text that is drawn into a rectangle
        /// on a printer, as PrintGridDocument draws it, so its pages are drawn into images first
        /// and the images are printed. Inside this namespace the name BralaNor is this class,
        /// hence global:: for the namespace of PrintGridDocument.
        /// </summary>
        private void PrintClick(object sender, EventArgs e)
        {
            PrintDocument gridDocument = new global::BralaNor.PrintGridDocument(_objGrid);
            PreviewPrintController preview = new PreviewPrintController();
            gridDocument.PrintController = preview;
            PrintDocument imageDocument = new PrintDocument();
            int page = 0;
            imageDocument.PrintPage += delegate(object s, PrintPageEventArgs args)
            {
                PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
                args.Graphics.DrawImage(pages[page].Image, args.PageBounds);
                args.HasMorePages = ++page < pages.Length;
            };
            try
            {
                gridDocument.Print();
                imageDocument.Print();
            }
            catch (InvalidPrinterException ex)
            {
                ObjDebugger.DTGTraceMessage(ClassName, Severity.Error, ex.Message);
            }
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
        bool IRegUnregister.DiscardParameterChange()
        {
            return true;
        }
        bool IRegUnregister.RefreshResourceString()
        {
            return true;
        }

        /// <summary>
        /// Registers the items, which brings connection, user level and output range, then shows
        /// the stored curve.
        /// </summary>
        GeneralCodes IRegUnregister.Register(IAppletItemManager clsAppletItemManager, IResource resource)
        {
            _objUserCurve = new ClsDtgUserCurveNew();
            _objUserCurve.ObjUserCurve = this;
            GeneralCodes generalCodes = _objUserCurve.RegisterControlItem(clsAppletItemManager);
            if (generalCodes != GeneralCodes.OK)
                return generalCodes;
            if (resource != null)
            {
                _btnRead.Text = resource.GetTextFromResource(Constants.DtgusercurveRead);
                _btnWrite.Text = resource.GetTextFromResource(Constants.DtgusercurveWrite);
                _btnPrint.Text = resource.GetTextFromResource(Constants.DtgusercurvePrint);
            }
            _objUserCurve.LoadPointsFromAppletItems();
            return generalCodes;
        }

        GeneralCodes IRegUnregister.UnRegister()
        {
            return _objUserCurve.UnRegisterControlItem();
        }
        #endregion
    }
}
