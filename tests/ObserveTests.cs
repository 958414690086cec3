/*
 * Builds Observe views over a Dtm fixture and checks their child controls: rows, check boxes,
 * graph-type combos and the monitor charts. Open clears
 * MethodHelper.ObjDictObservePanelLayoutVisibility, initializes the view from the device
 * description and registers it. Charts reads that shared dictionary, so chart counts are only
 * meaningful for the view opened last, or for views built without clearing it. Select writes a
 * row's enable and graph-type items before the view opens, so the view starts with those choices.
 * Pump runs the message loop so that timer-driven reads happen during a test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.DTM500.Library;
using LLTHART;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The observe view: its list from the device description, its rows and its monitor charts.
    /// </summary>
    public class ObserveTests
    {
        [Fact]
        public void InitListsTheObserveObjectsInTheirOrderAndTheFilteredInitKeepsItsSubset()
        {
            using (Dtm dtm = new Dtm())
            {
                Observe observe = Open(dtm);
                // With no list passed, Init takes four rows in this order, and the list group box
                // is 78 high. With a one-row list it is 52 high.
                Assert.Equal(new[] { "Level", "Primary Value", "Output Current", "Temperature" }, Find<DTGLblCmbUnit>(observe).Select(row => row.CaptionLabel));
                Assert.Equal(78, Find<GroupBox>(observe).First().Height);

                Observe filtered = new Observe();
                // Passing an explicit list restricts the view to that subset. The filtered view is
                // registered before its rows are inspected.
                filtered.Init(dtm.Manager, dtm.View, new[] { new ObserveObject_struct { DisplaySVDObject = "Mapper_PV", ValueSVDObject = "Mapper_PV" } });
                ((IRegUnregister)filtered).Register(dtm.Manager, dtm.View);
                Assert.Equal(new[] { "Primary Value" }, Find<DTGLblCmbUnit>(filtered).Select(row => row.CaptionLabel));
                Assert.Equal(52, Find<GroupBox>(filtered).First().Height);
            }
        }

        [Fact]
        public void EachRowShowsTheLiveValueWithItsUnit()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                Observe observe = Open(dtm);
                DTGLabelTextUnit level = Find<DTGLabelTextUnit>(observe).First();
                // The Level row shows the uploaded 4.25 with three decimals as 4.250 and shows its
                // unit text m. Each of the four rows has its own check box.
                Assert.Contains("4.250", Find<TextBox>(level).Single().Text);
                Assert.Contains("m", string.Join(" ", Find<Label>(level).Select(label => label.Text)));
                Assert.Equal(4, Find<DTGCheckBox>(observe).Count);
            }
        }

        [Fact]
        public void CheckedRowsGetTheChartOfTheirGraphType()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                // Rows 1, 2 and 4 are enabled with graph types 2, 1 and 3. The charts are sorted
                // by type name because the dictionary's order is not asserted.
                Select(dtm, 1, 2);
                Select(dtm, 2, 1);
                Select(dtm, 4, 3);
                Observe observe = Open(dtm);
                Assert.Equal(new[] { typeof(DTGAnalog), typeof(DTGBarGraph), typeof(DTGDigital) }, Charts().Select(chart => chart.GetType()).OrderBy(type => type.Name));

                // The status type is set before the combo changes, so the digital chart created by
                // the change has to carry Observe.
                observe.SetStatusType((int)enmStatusType.Observe);
                List<DTGLblCmbUnit> graphTypes = Find<DTGLblCmbUnit>(observe);
                // Switching the second row's combo to index 3 replaces its chart rather than
                // adding one, so the count stays at three, two of them digital.
                graphTypes[1].SelectedIndex = 3;
                Assert.Equal(3, Charts().Count);
                Assert.Equal(2, Charts().OfType<DTGDigital>().Count());
                Assert.Contains(Charts().OfType<DTGDigital>(), chart => chart.StatusType == enmStatusType.Observe);
                // Unchecking the fourth row removes its chart and writes 0 back to its enable
                // item.
                Find<DTGCheckBox>(observe)[3].Checked = false;
                Assert.Equal(2, Charts().Count);
                Assert.Equal("0", dtm.Get("Observe_Enable_4"));

                // Two parameters whose keys share the part before the first '_' keep a chart each.
                Observe twoDtm = new Observe();
                // Both rows read the same value item and take the enable and graph-type items of
                // rows 1 and 2, which are still selected. The dictionary is not cleared first.
                twoDtm.Init(dtm.Manager, dtm.View, new[] { Row("DTM_Level", 1), Row("DTM_Volume", 2) });
                ((IRegUnregister)twoDtm).Register(dtm.Manager, dtm.View);
                Assert.Equal(2, Charts().Count);
            }
        }

        [Fact]
        public void TheSelectionIsSavedAndRestoredUnlessDefaultsAreAsked()
        {
            using (Dtm dtm = new Dtm())
            {
                // Row 2 is enabled with graph type 3 before the view is shown. The saved string
                // therefore holds 1%3 in its second group and 0%0 in the others, both as an item
                // and as a line of dataset.txt.
                Select(dtm, 2, 3);
                Frame.Program.Show(Open(dtm), new[] { "observe", "1" });
                Assert.Equal("#0%0#1%3#0%0#0%0##", dtm.Get("ObserveSettings"));
                Assert.Contains("ObserveSettings\t#0%0#1%3#0%0#0%0##", File.ReadAllLines(Path.Combine(dtm.Folder, "dataset.txt")));
                // The enable item is cleared after saving. Reopening must check the box again from
                // ObserveSettings, while with UseDefaultSettings set the saved string is not
                // applied and the box stays unchecked.
                dtm.Set("Observe_Enable_2", "0");

                Assert.True(Find<DTGCheckBox>(Open(dtm))[1].Checked);
                dtm.Set("Observe_Enable_2", "0");
                dtm.Set("&&private&&UseDefaultSettings", "1");
                Assert.False(Find<DTGCheckBox>(Open(dtm))[1].Checked);
            }
        }

        [Fact]
        public void TheRowValuesAreReadFromTheDeviceEachCycle()
        {
            using (Dtm dtm = new Dtm())
            {
                dtm.Upload();
                // Only the device value changes. The row's cyclic read has up to 5.5 seconds to
                // show 7.750, and the stored item must hold the new value too.
                TextBox level = Find<TextBox>(Find<DTGLabelTextUnit>(Open(dtm)).First()).Single();
                dtm.Device["LVLMeasurement_Level_Obj_value"] = "7.75";
                Pump(5500, () => level.Text.Contains("7.750"));
                Assert.Contains("7.750", level.Text);
                Assert.Equal("7.75", dtm.Get("LVLMeasurement_Level_Obj_value"));
            }
        }

        [Fact]
        public void TheViewKeepsItsMinimumWidthAndTheMonitorFillsTheRest()
        {
            using (Dtm dtm = new Dtm())
            {
                // Asking for a width of 500 leaves the view at 626. The monitor group fills the
                // height that remains: 600 minus the 78 of the list group minus 20, which is 502.
                Observe observe = Open(dtm);
                observe.Size = new System.Drawing.Size(500, 600);
                Assert.Equal(626, observe.Width);
                Assert.Equal(600 - 78 - 20, Find<GroupBox>(observe)[1].Height);
            }
        }

        [Fact]
        public void UnregisterStopsTheRowsAndTheRedrawnCharts()
        {
            using (Dtm dtm = new Dtm())
            {
                // Row 1 gets a digital chart through its combo. After UnRegister the chart is gone
                // and unchecking the box no longer writes the enable item, which stays 1.
                dtm.Upload();
                Select(dtm, 1, 1);
                Observe observe = Open(dtm);
                Find<DTGLblCmbUnit>(observe)[0].SelectedIndex = 3;
                Assert.Single(Find<DTGDigital>(observe));
                ((IRegUnregister)observe).UnRegister();
                Assert.Empty(Find<DTGDigital>(observe));
                Find<DTGCheckBox>(observe)[0].Checked = false;
                Assert.Equal("1", dtm.Get("Observe_Enable_1"));
            }
        }

        /// <summary>
        /// Clearing the shared chart dictionary first means Charts sees only the charts of this
        /// view. Register must return OK, or the test fails here.
        /// </summary>
        private static Observe Open(Dtm dtm)
        {
            MethodHelper.ObjDictObservePanelLayoutVisibility.Clear();
            Observe observe = new Observe { ObjectNameObserve = "ObserveSettings" };
            observe.Init(dtm.Manager, dtm.View);
            Assert.Equal(GeneralCodes.OK, ((IRegUnregister)observe).Register(dtm.Manager, dtm.View));
            return observe;
        }

        /// <summary>
        /// Runs the message loop (the controls' timers) until the condition holds or the time is up.
        /// </summary>
        private static void Pump(int milliseconds, Func<bool> done)
        {
            // Waits at most the given time. DoEvents lets the WinForms timers fire on this thread,
            // and the short sleep spaces out the checks of the condition.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds && !done())
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static void Select(Dtm dtm, int row, int graphType)
        {
            // Writes the items for the given 1-based row number.
            dtm.Set("Observe_Enable_" + row, "1");
            dtm.Set("Observe_GraphType_" + row, graphType.ToString());
        }

        private static ObserveObject_struct Row(string name, int row)
        {
            // Every such row reads the level value; only its display name and its row's enable and
            // graph-type items differ.
            return new ObserveObject_struct { DisplaySVDObject = name, ValueSVDObject = "LVLMeasurement_Level_Obj_value", EnableSVDObject = "Observe_Enable_" + row, GraphTypeSVDObject = "Observe_GraphType_" + row };
        }

        private static List<Control> Charts()
        {
            // Snapshot of the shared chart dictionary, so later changes to it do not alter a list
            // already taken.
            return MethodHelper.ObjDictObservePanelLayoutVisibility.Values.ToList();
        }

        /// <summary>
        /// Depth-first search through all descendants, each parent before its children, with root
        /// itself left out.
        /// </summary>
        internal static List<T> Find<T>(Control root) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control control in root.Controls)
            {
                if (control is T)
                    found.Add((T)control);
                found.AddRange(Find<T>(control));
            }
            return found;
        }
    }
}
