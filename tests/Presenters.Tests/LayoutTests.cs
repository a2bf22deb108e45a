/*
 * Starts the instrument program on a database holding test applications and drives it with taps
 * and key presses. It then checks the bounds of the controls against Screen, the area between
 * header and footer. StartWith and Application build the program and its applications.
 * Descendants, ClippedTexts and AssertStirringShownWhole are the shared measuring helpers, and
 * other test classes call the last two as well. Most tests resolve views from the program's
 * Ninject kernel, show them and call InstrumentProgram.Pump before reading any bounds. Each test
 * disposes its program through using.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The screens' layout on the program's own views: every line and chart inside the screen, between header and footer.
    /// </summary>
    public class LayoutTests
    {
        /// <summary>
        /// The screen area in form coordinates runs x 0 to 640 and y 39 to 441 (39 + 402).
        /// Rectangle.Contains is true only when the bounds lie wholly inside, so a bottom at 441
        /// passes and one at 442 fails.
        /// </summary>
        private static readonly Rectangle Screen = new Rectangle(0, 39, 640, 402);

        [Fact]
        public void InformationAndBatchPreparationScreensShowAllTheirLines()
        {
            // The one application carries a preparation method active on sample analysis. The test
            // expects this to make its tile lead to RunSampleBatchPreparationPresenter.
            using (var program = StartWith(Application("Batch", new SampleBatchPreparationMethod { Name = "Prep", ActiveOnSampleAnalysis = true, PreparationDuration = 60 })))
            {
                program.Tap("tileSettings");
                program.Tap("tileInfo");
                // The information screen's scrollable panel must fit in Screen and be over 300
                // pixels high, so a panel shrunk to a few lines fails.
                Control information = (Control)program.Field("scrollablePanel");
                Assert.True(Screen.Contains(information.Bounds) && information.Height > 300, "information lines: " + information.Bounds);

                // The batch preparation tells the PC link what it does, as the program started it.
                var link = program.Kernel.Get<ElriLix.Geneva.Toutatis.WinCE.Business.Processes.IExternalCommunicationManager>();
                // The link is made to listen before the application's tile is tapped, as the
                // comment above requires.
                link.StartListening();
                program.Press(Keys.Home);
                program.Tap("tileApplication0");
                Assert.IsType<RunSampleBatchPreparationPresenter>(program.Current);
                Control sampleNumber = (Control)program.Field("pairsSampleNo"), message = (Control)program.Field("resultBoxAddition");
                // Both lines start hidden and must show after F3. Each shown line is then searched
                // for cut labels at its own width.
                Assert.False(sampleNumber.Visible || message.Visible, "lines shown under the first sample's box");
                program.Press(Keys.F3);
                Assert.True(sampleNumber.Visible && message.Visible, "lines hidden after the first sample's box");
                foreach (Control lines in new[] { sampleNumber, message })
                {
                    // Controls[0] of each line is taken as its UIElementPanelControl. Assert.Empty
                    // prints the text and bounds of every cut label that ClippedTexts yields.
                    Assert.Empty(ClippedTexts(((UIElementPanelControl)lines.Controls[0]).Children, lines.Width));
                }
            }
        }

        [Fact]
        public void MainMenuTileOfAnApplicationAddedLaterSitsInItsLineBelowTheHeader()
        {
            using (var program = StartWith(Application("Acidity")))
            {
                // The second application is saved after the main menu is already built. Going to
                // the data log and back Home must show its tile on the first tile's row, to its
                // right.
                program.Kernel.Get<IApplicationsRepository>().Save(Application("Hardness"));
                program.Tap("tileDataLog");
                program.Press(Keys.Home);

                Control first = (Control)program.Field("tileApplication0"), added = (Control)program.Field("tileApplication1");
                Assert.True(added.Visible && added.Top == first.Top && added.Left > first.Right, "added tile: " + added.Bounds);
            }
        }

        [Fact]
        public void DataLogFilterNamesEachChoiceBesideIt()
        {
            using (var program = StartWith())
            {
                program.Tap("tileDataLog");
                program.Press(Keys.F3);
                Assert.IsType<DataLogFilterViewPresenter>(program.Current);
                // Each pair gives the label's name suffix and then the choice list's suffix. Only
                // the type line differs: Type beside ResultType.
                foreach (string[] line in new[] { new[] { "Type", "ResultType" }, new[] { "Application", "Application" }, new[] { "Date", "Date" }, new[] { "Operator", "Operator" } })
                {
                    Control label = (Control)program.Field("label" + line[0]), choice = (Control)program.Field("choiceList" + line[1]);
                    // A label must have text, share its choice's top and end at or before the
                    // choice's left edge, and the choice must fit in Screen. The message carries
                    // the text and both bounds.
                    Assert.True(label.Text.Length > 0 && label.Top == choice.Top && label.Right <= choice.Left && Screen.Contains(choice.Bounds), label.Text + label.Bounds + choice.Bounds);
                }
            }
        }

        [Fact]
        public void ChartsGridsAndEditedPropertiesOfTheResultDataLogTitrationAndEditorScreensLieWithinTheScreenUncovered()
        {
            using (var program = StartWith())
            {
                var result = program.Kernel.Get<IRunApplicationResultView>();
                // Two replicate texts with one status indicator, the second text empty, are set
                // before the result view is first shown.
                result.SetReplicateInformation(new[] { "Volume = 1.05 mL", string.Empty }, new[] { StatusIndicator.None });
                foreach (var view in new IView[] { result, program.Kernel.Get<ICalibrationResultView>(), program.Kernel.Get<IDataLogElectrodeCalibrationsView>(), program.Kernel.Get<ISyringeTestResultsView>(), program.Kernel.Get<IApplicationEditorView>(), program.Kernel.Get<IRunTitrationView>() })
                {
                    // Every view here is cast to Form, so a view bound to a type that is not a
                    // Form throws InvalidCastException.
                    var form = (Form)view;
                    form.Show();
                    InstrumentProgram.Pump();
                    // Descendants reaches charts, grids and property editors nested at any depth.
                    foreach (Control control in Descendants(form).Where(control => control is XYChart || control is Grid || control is EditProperty))
                    {
                        Rectangle bounds = control.Bounds;
                        // Bounds are relative to the parent. Adding each ancestor's Location up
                        // to, but not including, the form gives form coordinates. For example, a
                        // chart at (5, 10) in a panel at (0, 60) lies at (5, 70).
                        for (Control parent = control.Parent; parent != form; parent = parent.Parent)
                        {
                            bounds.Offset(parent.Location);
                        }

                        // Besides fitting Screen, each control must be wider than 300 and taller
                        // than 150 pixels, so a collapsed chart fails.
                        Assert.True(Screen.Contains(bounds) && bounds.Width > 300 && bounds.Height > 150, form.Name + "." + control.Name + ": " + bounds);
                        // Overlap is checked only among siblings, in parent coordinates, where
                        // control.Bounds also lies. Hidden siblings are allowed to overlap.
                        Assert.Empty(control.Parent.Controls.Cast<Control>().Where(other => other != control && other.Visible && other.Bounds.IntersectsWith(control.Bounds)).Select(other => other.Name));
                    }

                    // The first page of the result and syringe test screens shows the results, not an empty chart over them.
                    foreach (string otherPage in new[] { "panelReplicate", "panelGraph", "_panelGraph" }.Where(form.Controls.ContainsKey))
                    {
                        // ContainsKey keeps only the page panels that the form has as direct
                        // children. Each of these must be hidden on first show.
                        Assert.False(form.Controls[otherPage].Visible, form.Name + "." + otherPage + " over the first page");
                    }

                    AssertStirringShownWhole(form);
                    form.Close();
                }
            }
        }

        [Fact]
        public void TitrationScreenShowsItsOperatorWholeAndTheDeliveredVolumeInTheBurettesMillilitres()
        {
            using (var program = StartWith())
            {
                var titration = program.Kernel.Get<IRunTitrationView>();
                ((Form)titration).Show();
                InstrumentProgram.Pump();
                // Single throws if no descendant, or more than one, is named pairsOperator.
                Control operatorLine = Descendants((Form)titration).Single(control => control.Name == "pairsOperator");
                Assert.Empty(ClippedTexts(((UIElementPanelControl)operatorLine.Controls[0]).Children, operatorLine.Width));
                // The volume is set after Show. The entry at index 1 of the only RabbitBox must
                // then end with " mL".
                titration.VolumeValue = 0.5;
                Assert.EndsWith(" mL", Descendants((Form)titration).OfType<RabbitBox>().Single()[1]);
            }
        }

        [Fact]
        public void RunStepScreensShowTheirResultItemsStirringAndValueEntryWhole()
        {
            using (var program = StartWith())
            {
                // As the auxiliary addition, measurement and input value presenters fill them, before the view is first shown.
                var action = program.Kernel.Get<IRunActionView>();
                action.CreateBoxItem(0, "Auxiliary addition", string.Empty);
                action.CreateBoxItem(1, "Water", string.Empty);
                action.CreateBoxItem(2, System.TimeSpan.FromSeconds(4));
                action.StirringVisible = true;
                var measurement = program.Kernel.Get<IRunMeasurementView>();
                // The measurement result takes three texts, two TimeSpans (zero and 10 s) and a
                // status.
                measurement.CreateResult("4.4 pH", "149.9 mV", "22.4 °C", System.TimeSpan.Zero, System.TimeSpan.FromSeconds(10), StatusIndicator.Clear);
                var input = program.Kernel.Get<IRunInputValueView>();
                input.StirringVisible = true;
                foreach (Form form in new IView[] { action, measurement, input })
                {
                    form.Show();
                    InstrumentProgram.Pump();
                    // Only visible ResultBoxes that are direct children of the form are checked.
                    foreach (ResultBox box in form.Controls.OfType<ResultBox>().Where(box => box.Visible))
                    {
                        var items = (UIElementPanelControl)box.Controls[0];
                        // The items lie in box coordinates, so the first item's bottom is compared
                        // with the box's height, not with its bottom.
                        Assert.True(Screen.Contains(box.Bounds) && items.Children[0].Bounds.Bottom <= box.Height, form.Name + " result box " + box.Bounds + ", items " + items.Children[0].Bounds);
                        Assert.Empty(ClippedTexts(items.Children, box.Width));
                    }

                    AssertStirringShownWhole(form);
                    // Only for the input form must the active control be a SpinButton holding
                    // focus. For the other forms, the first term makes the assertion pass.
                    Assert.True(form != input || form.ActiveControl is SpinButton && form.ActiveControl.ContainsFocus, "the value entry has the keys: " + form.ActiveControl);
                    form.Close();
                }
            }
        }

        [Fact]
        public void ServiceScreenShowsItsDetailsLineWholeAboveItsTiles()
        {
            using (var program = StartWith())
            {
                var service = program.Kernel.Get<IServiceMainView>();
                // The details text is set before Show, so the box is laid out with it.
                service.ActionDetails = "Export database to USB flash drive";
                ((Form)service).Show();
                InstrumentProgram.Pump();
                Control box = ((Form)service).Controls["informationBoxDetails"];
                var text = (UILabel)((UIElementPanelControl)box.Controls[0]).Children[0];
                // The label's height must reach the height its text asks for. For example, a
                // height of 20 against a desired 40 fails.
                Assert.True(text.Height >= text.DesiredSize.Height, text.Bounds + " for " + text.DesiredSize);
                // Every UserButton directly on the form must start at or below the details box's
                // bottom.
                Assert.All(((Form)service).Controls.OfType<UserButton>(), tile => Assert.True(tile.Top >= box.Bottom, tile.Name + " at " + tile.Bounds));
                ((Form)service).Close();
            }
        }

        /// <summary>The stirring choice shows its speed whole: the font's em in the label's text height (digits and % have no descent), the arrows right of the label.</summary>
        internal static void AssertStirringShownWhole(Form form)
        {
            // Find with false searches only direct children. Each match's inner panel gives its
            // labels: the speed first, then the arrows.
            foreach (UILabel[] stirring in form.Controls.Find("clStirring", false).Select(choice => ((UIPanel)((UIElementPanelControl)choice.Controls[0]).Children[0]).Children.Cast<UILabel>().ToArray()))
            {
                // The label's height minus its vertical padding must reach the em size in pixels
                // at 96 per inch, so a 12 pt font needs 16 pixels. Each arrow's right edge must
                // also lie past the speed label's right edge.
                Assert.True(stirring[0].Height - stirring[0].Padding.Vertical >= stirring[0].Font.SizeInPoints * 96 / 72 && stirring.Skip(1).All(arrow => arrow.Bounds.Right > stirring[0].Bounds.Right), form.Name + ": " + string.Join(" ", stirring.Select(label => label.Bounds)));
            }
        }

        /// <summary>
        /// Depth-first and lazy: each child comes before its own descendants, and recursion depth
        /// follows nesting depth.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        internal static InstrumentProgram StartWith(params ToutatisApplication[] applications)
        {
            return InstrumentProgram.WithApplication(applications);
        }

        internal static ToutatisApplication Application(string name, params Method[] methods)
        {
            // The application is stamped with CurrentDataModelVersion. The methods are appended in
            // order, and none leaves the method list empty.
            var application = new ToutatisApplication { Name = name, DataModelVersion = ToutatisApplication.CurrentDataModelVersion };
            application.Methods.AddRange(methods);
            return application;
        }


        /// <summary>The grid control inside a screen's Grid and the widths it draws its columns at.</summary>
        internal static Control ShownGrid(Grid grid, out int[] widths)
        {
            // Reflection on a private field: if sgGrid is absent, GetField returns null and the
            // GetValue call throws.
            var shown = (Control)typeof(Grid).GetField("sgGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            // The nonpublic Widths method is invoked with no arguments, and its result is cast to
            // int[].
            widths = (int[])shown.GetType().GetMethod("Widths", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shown, null);
            return shown;
        }

        /// <summary>The texts of the elements that their label or panel cuts.</summary>
        internal static IEnumerable<string> ClippedTexts(IEnumerable<UIElement> elements, int width)
        {
            foreach (UIElement element in elements)
            {
                var label = element as UILabel;
                // A label counts as cut if it starts left of its container, ends past width, or
                // wants more width than it has. For example, Left 10 and Width 100 in a width of
                // 105 ends at 110 and is reported.
                if (label != null && (label.Left < 0 || label.Bounds.Right > width || label.DesiredSize.Width > label.Width))
                {
                    yield return label.Text + " " + label.Bounds;
                }

                var panel = element as UIPanel;
                // Panels recurse at their own width, so nested labels are measured against the
                // panel. An element that is neither a label nor a panel adds nothing.
                foreach (string text in panel == null ? Enumerable.Empty<string>() : ClippedTexts(panel.Children, panel.Width))
                {
                    yield return text;
                }
            }
        }
    }
}
