/*
 * Prints a DataGridView as a boxed table spread over as many pages as it needs. The constructor
 * fixes the column count and the number of printed rows, OnBeginPrint resets the page and row
 * cursors at the start of each print job, and OnPrintPage draws one page per call. The first
 * OnPrintPage call of a job measures the column widths and, for a page range, skips whole pages by
 * moving the row cursor. Later calls carry on from _intCurrRow, where the previous page stopped,
 * and HasMorePages tells the print system whether to call again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BralaNor
{
    /// <summary>
    /// Prints the grid as a boxed table. The first printed row holds the column headers, and each
    /// later printed row i shows grid row i - 1, up to the last row but the one for new entries.
    /// </summary>
    public class PrintGridDocument : System.Drawing.Printing.PrintDocument
    {
        /// <summary>
        /// May be null: the counts then stay zero and no rows are drawn.
        /// </summary>
        private readonly DataGridView _dgvDataGrid;
        private int _intCurrPage;
        /// <summary>
        /// Printed row index (0 is the header row) that the next page starts at.
        /// </summary>
        private int _intCurrRow;
        private readonly int _intColumns;
        /// <summary>
        /// Printed rows including the header row.
        /// </summary>
        private readonly int _intRows;
        /// <summary>
        /// Set once the first page has measured columns and skipped pages, so that work runs once
        /// per job.
        /// </summary>
        private bool _blnInitialized;
        /// <summary>
        /// Used only to skip pages: LinesToprint + 1 rows per page.
        /// </summary>
        private int _intLinesPerPage;
        /// <summary>
        /// Width of each column in the page's drawing units, measured on the first page of a job.
        /// </summary>
        private int[] _arrintColBounds;
        /// <summary>
        /// Rows drawn on the current page, reset at each page break.
        /// </summary>
        private int _intRowsPrinted;
        /// <summary>
        /// Created on the first print and kept for later jobs.
        /// </summary>
        private Font _fntDataGridPrint;

        public PrintGridDocument(DataGridView aGrid)
        {
            _dgvDataGrid = aGrid;
            if (_dgvDataGrid != null)
            {
                _intColumns = _dgvDataGrid.ColumnCount;
                // With a new-entry row, RowCount already counts one extra row, which leaves room
                // for the header and drops that row. For example, 3 data rows plus the new row
                // give RowCount 4 and _intRows 4: the header, then grid rows 0 to 2.
                _intRows = _dgvDataGrid.RowCount + (_dgvDataGrid.AllowUserToAddRows ? 0 : 1);
            }
        }

        protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            if (_fntDataGridPrint == null)
                _fntDataGridPrint = new Font("Microsoft Sans Serif", DRAVEVIO.DTM500.Library.Constants.FntGeneral);
            // Each job, e.g. a print after a preview, starts again at the first page and row.
            _intCurrPage = _intCurrRow = _intRowsPrinted = 0;
            _blnInitialized = false;
        }

        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                base.OnPrintPage(e);
                int x = e.MarginBounds.Left;
                int y = e.MarginBounds.Top;
                if (!_blnInitialized)
                {
                    // Only used to skip pages for a page range: a page holds LinesToprint + 1 rows.
                    _intLinesPerPage = DRAVEVIO.DTM500.Library.Constants.LinesToprint + 1;
                    _arrintColBounds = new int[_intColumns];
                    for (int i = 0; i < _intColumns; i++)
                    {
                        // A column starts at the width of its Name text, not its HeaderText.
                        _arrintColBounds[i] = (int)e.Graphics.MeasureString(_dgvDataGrid.Columns[i].Name, _fntDataGridPrint).Width;
                        // Scans every grid row, including the new-entry row.
                        for (int j = 0; j < _dgvDataGrid.RowCount; j++)
                        {
                            if (e.Graphics.MeasureString(_dgvDataGrid[i, j].ToString(), _fntDataGridPrint).Width > _arrintColBounds[i])
                                _arrintColBounds[i] = (int)e.Graphics.MeasureString(_dgvDataGrid[i, j].ToString(),
                                    _fntDataGridPrint).Width;
                        }
                        // Caps each column at an equal share of the margin width. For example, a
                        // width of 600 split over 2 columns gives a cap of 300.
                        if (_arrintColBounds[i] > e.MarginBounds.Width / _intColumns)
                            _arrintColBounds[i] = e.MarginBounds.Width / _intColumns;
                        // The Name width then acts as a floor, so a long name can push a column
                        // past the cap.
                        if (_arrintColBounds[i] < (int)Math.Round(e.Graphics.MeasureString(_dgvDataGrid.Columns[i].Name, _fntDataGridPrint).Width))
                            _arrintColBounds[i] = (int)Math.Round(e.Graphics.MeasureString(_dgvDataGrid.Columns[i].Name, _fntDataGridPrint).Width);
                    }

                    if (PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages)
                    {
                        while (_intCurrPage < PrinterSettings.FromPage - 1)
                        {
                            // For example, FromPage 3 skips two pages of 25 rows, so _intCurrRow
                            // becomes 50 and _intCurrPage becomes 2.
                            _intCurrRow += _intLinesPerPage;
                            _intCurrPage++;
                            // The method returns with HasMorePages still false, so the job ends
                            // without drawing a row.
                            if (_intCurrRow > _intRows)
                                return;
                        }
                        if (_intCurrPage > PrinterSettings.ToPage)
                            return;
                    }
                    _blnInitialized = true;
                }
                _intCurrPage++;
                Rectangle rect = new Rectangle();
                // Stays at this page's top y, so each line drawn at 128 runs from there down to
                // the current row.
                Point pnt = new Point(e.MarginBounds.Left + e.MarginBounds.Width / 2, y);
                for (int i = _intCurrRow; i < _intRows; i++)
                {
                    // Outer box of the row: 100 in from the left margin and two thirds of the
                    // margin width wide.
                    rect.X = e.MarginBounds.Left + 100;
                    rect.Y = y;
                    rect.Width = (int)(e.MarginBounds.Width / 1.5);
                    rect.Height = (int)_fntDataGridPrint.GetHeight(e.Graphics) + 20;
                    e.Graphics.DrawRectangle(Pens.Black, rect);

                    // A new bold font is created for each row and disposed at 124.
                    Font pfBold = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
                    for (int k = 0; k < _intColumns; k++)
                    {
                        rect.X = x + 200;
                        rect.Y = y + 10;
                        rect.Width = _arrintColBounds[k];
                        rect.Height = (int)_fntDataGridPrint.GetHeight(e.Graphics) + 10;
                        string s;
                        // Printed row 0 draws header texts shifted 20 to the left. Column 0 gets
                        // the first column's text and every other column the second column's text.
                        if (i == 0)
                        {
                            rect.X = rect.X - 20;
                            if (k == 0)
                                e.Graphics.DrawString(_dgvDataGrid.Columns[0].HeaderText, pfBold, Brushes.Black, rect);
                            else
                                e.Graphics.DrawString(_dgvDataGrid.Columns[1].HeaderText, pfBold, Brushes.Black, rect);
                        }
                        else
                        {
                            // A cell with a null Value is left blank inside its box.
                            if (_dgvDataGrid[k, i - 1].Value != null)
                            {
                                s = _dgvDataGrid[k, i - 1].Value.ToString();
                                e.Graphics.DrawString(s, _fntDataGridPrint, Brushes.Black, rect);
                            }
                        }
                        x = x + _arrintColBounds[k];
                        // Each column starts 120 before the end of the one before it. For example,
                        // with Left 100 and widths 150 and 100, the cells start at 300 and 330.
                        x = x - 120;
                    }
                    pfBold.Dispose();
                    x = e.MarginBounds.Left;
                    y = y + (int)_fntDataGridPrint.GetHeight(e.Graphics) + 20;
                    Point pnt1 = new Point(e.MarginBounds.Left + e.MarginBounds.Width / 2, y);
                    e.Graphics.DrawLine(Pens.Black, pnt, pnt1);
                    _intRowsPrinted++;
                    // The page breaks after LinesToprint + 1 rows, that is 25, and the header
                    // counts on the first page.
                    if (_intRowsPrinted > DRAVEVIO.DTM500.Library.Constants.LinesToprint)
                    {
                        _intRowsPrinted = 0;
                        _intCurrRow = i + 1;
                        // Another page is asked for only if rows remain and any page range has not
                        // reached ToPage.
                        e.HasMorePages = i + 1 < _intRows && (PrinterSettings.PrintRange != System.Drawing.Printing.PrintRange.SomePages || _intCurrPage < PrinterSettings.ToPage);
                        return;
                    }
                }
            }
            catch (NullReferenceException objExcNull)
            {
                // A logged exception ends the page with HasMorePages still false, so printing
                // stops.
                DRAVEVIO.DTM500.Library.BralaNor.ObjDebugger.DTGTraceMessage("PrintGridDoument", DRAVEVIO.DTM500.Library.Severity.BUG, objExcNull.Message + objExcNull.StackTrace);
            }
            catch (IndexOutOfRangeException objExcIndex)
            {
                DRAVEVIO.DTM500.Library.BralaNor.ObjDebugger.DTGTraceMessage("PrintGridDoument", DRAVEVIO.DTM500.Library.Severity.BUG, objExcIndex.Message + objExcIndex.StackTrace);
            }
            catch (InvalidOperationException objInvalidOp)
            {
                DRAVEVIO.DTM500.Library.BralaNor.ObjDebugger.DTGTraceMessage("PrintGridDoument", DRAVEVIO.DTM500.Library.Severity.BUG, objInvalidOp.Message + objInvalidOp.StackTrace);
            }
        }
    }
}
