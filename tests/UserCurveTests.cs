/*
 * Tests the user curve control, aliased as UserCurve, once registered against the applet item
 * manager. Stored curve items fill its grid and chart, grid edits are written back to the items,
 * and the Read and Write buttons move points between the items and the device. The tests also
 * cover culture-dependent number formatting, enabling by connection and user level, range and
 * point-count correction, and the paged printing of the grid. The helpers Open, Grid, Button and
 * Column register a fresh control and find its single grid and toolstrip buttons.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.DTM500.Library;
using Syncfusion.Windows.Forms.Chart;
using Xunit;
using UserCurve = DRAVEVIO.DTM500.Library.BralaNor;

namespace Tests
{
    /// <summary>
    /// The user curve (linearization table) control bound to its items, and the print of its grid.
    /// </summary>
    public class UserCurveTests
    {
        /// <summary>
        /// After an upload the five stored points appear as strings in both grid columns. The
        /// inputs also form the chart's first point list, and YMaxValue is taken as 100.
        /// </summary>
        [Fact]
        public void RegisterShowsTheStoredCurveInTheGridAndTheChart()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                UserCurve curve = Open(dtm);
                Assert.Equal(new[] { "0", "2.5", "5", "7.5", "10" }, Column(curve, 0));
                Assert.Equal(new[] { "0", "20", "45", "70", "100" }, Column(curve, 1));
                Assert.Equal(new double[] { 0, 2.5, 5, 7.5, 10 }, curve.chartControl1.Points[0]);
                Assert.Equal(100f, curve.YMaxValue);
            }
        }

        [Fact]
        public void TheTableFollowsTheCultureOfTheCountryCode()
        {
            // The control switches the thread culture, so the test saves the culture and restores
            // it in finally to keep other tests unaffected.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                using (Dtm dtm = new Dtm())
                {
                    dtm.Upload();
                    // Country code 1031 selects the culture with that LCID, which uses a comma as
                    // its decimal separator, as the "2,5" cell shows.
                    dtm.Set("&&private&&CountryCode", "1031");
                    UserCurve curve = Open(dtm);
                    Assert.Equal(1031, curve.ObjCurrentCultureInfo.LCID);
                    Assert.Equal("2,5", Column(curve, 0)[1]);
                    // Writing point 1 through UpdateAppletItem stores the numbers formatted in the
                    // same comma culture.
                    new ClsDtgUserCurveNew { ObjUserCurve = curve, ObjAppletManager = dtm.Manager }.UpdateAppletItem(1, 2.25, 20.5);
                    Assert.Equal("2,25", dtm.Get("Linearizationpoint_InputValue_01"));
                    Assert.Equal("20,5", dtm.Get("Linearizationpoint_OutputValue_01"));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ReadAndWriteNeedAConnectionAndEditingNeedsMoreThanAnOperator()
        {
            using (Dtm dtm = new Dtm(connect: false))
            {
                // User level 4 allows editing, but while disconnected the Read button stays
                // disabled.
                dtm.Set("&&private&&UserLevel", "4");
                UserCurve curve = Open(dtm);
                Assert.False(Button(curve, "ReadCurve").Enabled);
                dtm.Set("&&private&&Connect", "1");
                Assert.True(Button(curve, "ReadCurve").Enabled);
                Assert.True(Button(curve, "WriteCurve").Enabled);
                Assert.False(Grid(curve).ReadOnly);
                // Dropping to user level 1 disables Write and makes the grid read-only, even
                // though the connection stays on.
                dtm.Set("&&private&&UserLevel", "1");
                Assert.False(Button(curve, "WriteCurve").Enabled);
                Assert.True(Grid(curve).ReadOnly);
            }
        }

        [Fact]
        public void DeviceValuesReachTheGridOnlyWhileAReadRuns()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                UserCurve curve = Open(dtm);
                // A change to a stored item outside a read does not reach the grid, so point 1
                // still shows 20.
                dtm.Set("Linearizationpoint_OutputValue_01", "33");
                Assert.Equal("20", Column(curve, 1)[1]);
                dtm.Device["Linearizationpoint_OutputValue_02"] = "55";
                Button(curve, "ReadCurve").PerformClick();
                // The read fills the grid from the device. Point 2 gets the device's 55, and point
                // 1 shows the device's 20 rather than the stored 33.
                Assert.Equal("55", Column(curve, 1)[2]);
                Assert.Equal("20", Column(curve, 1)[1]);
                Assert.False(curve.BlnReadInProgress);
                // After the read, the in-progress flag is cleared and the operation state is back
                // to 14.
                Assert.Equal("14", dtm.Get("&&private&&OperationState"));
            }
        }

        [Fact]
        public void EditsAreWrittenBackAndWriteStoresThemInTheDevice()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                UserCurve curve = Open(dtm);
                // Grid cells are indexed [column, row], and row n maps to point n, so row 2 writes
                // the _02 items.
                Grid(curve)[0, 2].Value = "6.25";
                Grid(curve)[1, 2].Value = "50";
                Assert.Equal("6.25", dtm.Get("Linearizationpoint_InputValue_02"));
                Assert.Equal("50", dtm.Get("Linearizationpoint_OutputValue_02"));
                // Filling a sixth row raises the point count to 6 and marks point 05 valid.
                Grid(curve).Rows.Add();
                Grid(curve)[0, 5].Value = "12";
                Grid(curve)[1, 5].Value = "120";
                Assert.Equal("6", dtm.Get("Linearizationpoint_PointCount"));
                Assert.Equal("True", dtm.Get("Validitypoint_05"));
                Button(curve, "WriteCurve").PerformClick();
                Assert.Equal("6.25", dtm.Device["Linearizationpoint_InputValue_02"]);
                Assert.Equal("120", dtm.Device["Linearizationpoint_OutputValue_05"]);
                Assert.Equal("6", dtm.Device["Linearizationpoint_PointCount"]);
            }
        }

        [Fact]
        public void WriteSendsOnlyTheRecordsOfWhatDiffersFromTheDevice()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                UserCurve curve = Open(dtm);
                // The read first aligns the grid with the device. Afterwards, only the output of
                // point 1 is edited.
                Button(curve, "ReadCurve").PerformClick();
                dtm.Device["Mapper_LIN_UpperRange"] = "90";
                Grid(curve)[1, 1].Value = "25";
                Button(curve, "WriteCurve").PerformClick();
                Assert.Equal("25", dtm.Device["Linearizationpoint_OutputValue_01"]);
                // The range item was not edited since the read, so its record is not sent and the
                // device keeps the 90 set behind the control.
                Assert.Equal("90", dtm.Device["Mapper_LIN_UpperRange"]);
                Assert.Empty(dtm.Dialogs);

                dtm.Device["ElettronicServices_swWriteProtection"] = "1";
                Grid(curve)[1, 1].Value = "30";
                Button(curve, "WriteCurve").PerformClick();
                // With write protection on, the single dialog names response code 7, and the
                // device keeps the earlier 25.
                Assert.Contains("Response Code: 7", Assert.Single(dtm.Dialogs));
                Assert.Equal("25", dtm.Device["Linearizationpoint_OutputValue_01"]);
            }
        }

        [Fact]
        public void AnOutputRangeThatDoesNotFitIsTurnedBack()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                UserCurve curve = Open(dtm);
                dtm.Set("Mapper_LIN_UpperRange", "80");
                Assert.Equal(80f, curve.YMaxValue);
                // A lower range of 90 above the upper range of 80 is set back to 0, and YMinValue
                // follows.
                dtm.Set("Mapper_LIN_LowerRange", "90");
                Assert.Equal("0", dtm.Get("Mapper_LIN_LowerRange"));
                Assert.Equal(0f, curve.YMinValue);
                // A negative upper range is set back to the previous 80.
                dtm.Set("Mapper_LIN_UpperRange", "-5");
                Assert.Equal("80", dtm.Get("Mapper_LIN_UpperRange"));
            }
        }

        [Fact]
        public void APointCountAboveTheRowsIsClampedAndClassificationIsRaised()
        {
            using (Dtm dtm = new Dtm())
            {
                List<int> classifications = new List<int>();
                UserCurve curve = new UserCurve();
                // The control is built without Open so that the wrapper's events can be subscribed
                // before RegisterControlItem.
                ClsDtgUserCurveNew userCurve = new ClsDtgUserCurveNew { ObjUserCurve = curve };
                userCurve.OnLinClassificationChanged += (s, e) => classifications.Add(e.CurrentLinClassification);
                userCurve.RegisterControlItem(dtm.Manager);
                // A point count of 25 is clamped to 20.
                dtm.Set("Linearizationpoint_PointCount", "25");
                Assert.Equal("20", dtm.Get("Linearizationpoint_PointCount"));
                dtm.Set("LVLMeasurement_Lin_Classification", "68");
                Assert.Equal(new[] { 68 }, classifications);

                // After unregistering, the item is no longer watched, so 30 stays unclamped.
                userCurve.UnRegisterControlItem();
                dtm.Set("Linearizationpoint_PointCount", "30");
                Assert.Equal("30", dtm.Get("Linearizationpoint_PointCount"));
            }
        }

        /// <summary>
        /// Printed twice from one document, as a preview and then a print; a first page of 0 prints
        /// all pages.
        /// </summary>
        [Theory]
        [InlineData(24, 0, 0, 1)]
        [InlineData(25, 0, 0, 2)]
        [InlineData(60, 2, 3, 2)]
        [InlineData(60, 1, 1, 1)]
        public void EachPrintHasAHeaderRowAndTwentyFiveRowsAPageInItsRange(int rows, int fromPage, int toPage, int pages)
        {
            // AllowUserToAddRows is false, so the grid holds exactly the given number of rows and
            // no placeholder row.
            DataGridView grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add("X", "Input Value");
            grid.Columns.Add("Y", "Output Value");
            for (int row = 0; row < rows; row++)
                grid.Rows.Add(row.ToString(), (row * 2).ToString());
            // Traced through the cases, 24 rows fit on one page while 25 spill onto a second. For
            // 60 rows, pages 2 to 3 give two pages and page 1 alone gives one.
            PrintDocument document = new global::BralaNor.PrintGridDocument(grid);
            if (fromPage > 0)
            {
                document.PrinterSettings.PrintRange = PrintRange.SomePages;
                document.PrinterSettings.FromPage = fromPage;
                document.PrinterSettings.ToPage = toPage;
            }
            PreviewPrintController preview = new PreviewPrintController();
            document.PrintController = preview;
            // The same document is printed twice. Both jobs must give the same page count, so the
            // page state must start over for each print.
            for (int job = 0; job < 2; job++)
            {
                document.Print();
                Assert.Equal(pages, preview.GetPreviewPageInfo().Length);
            }
        }

        private static UserCurve Open(Dtm dtm)
        {
            UserCurve curve = new UserCurve();
            // Register must return OK, so each test works with a control already bound to the
            // manager and view.
            Assert.Equal(GeneralCodes.OK, ((IRegUnregister)curve).Register(dtm.Manager, dtm.View));
            return curve;
        }

        private static DataGridView Grid(UserCurve curve)
        {
            return ObserveTests.Find<DataGridView>(curve).Single();
        }

        private static ToolStripItem Button(UserCurve curve, string name)
        {
            return ObserveTests.Find<ToolStrip>(curve).Single().Items[name];
        }

        private static List<string> Column(UserCurve curve, int column)
        {
            // The new-row placeholder is skipped, so the list holds only real rows.
            return Grid(curve).Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => (string)row.Cells[column].Value).ToList();
        }
    }
}
