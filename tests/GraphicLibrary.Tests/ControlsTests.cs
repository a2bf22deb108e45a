/*
 * Exercises the instrument's WinForms controls on real shown forms: a property list of sections
 * and fields, a choice list and an XY chart. Clicks are simulated by calling the protected mouse
 * handlers of the hosting control through reflection, at a point worked out by adding the bounds
 * of nested UI panels. Selection is then read back from the property list, and drawing is checked
 * either from a screen capture or by counting pixels that differ from the background. Keyboard
 * navigation is driven by calling the property list's private SelectNextItem, and chart markers
 * are checked through the series values they change.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

namespace GraphicLibrary.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// A screen of the instrument: a property list, a choice list and a curve. A click on the
        /// value of the third field selects it, and the drawn form is saved as a screenshot.
        /// </summary>
        [Fact]
        public void FormShowsControlsAndClickSelectsField()
        {
            // Placed manually at the screen origin so the later screen capture reads the form's
            // own pixels.
            using (var form = new Form { ClientSize = new Size(640, 480), StartPosition = FormStartPosition.Manual, Location = Point.Empty })
            {
                var editProperty = new EditProperty { Location = new Point(0, 0), Size = new Size(640, 170) };
                var section = new SectionItem { Title = "Titration" };
                editProperty.Items.Add(section);
                section.FieldItems.Add(new FieldItem { Name = "Sample", Value = "10.00", Unit = "mL", IsEditable = true });
                section.FieldItems.Add(new FieldItem { Name = "Titrant", Value = "NaOH 0.1", Unit = "mol/L", IsEditable = true });
                // The third field is left without IsEditable, yet the click below must still
                // select it.
                section.FieldItems.Add(new FieldItem { Name = "Temperature", Value = "25.0", Unit = "°C" });

                var choiceList = new ChoiceList { Location = new Point(20, 175), Size = new Size(300, 36) };
                choiceList.Items.Add("Slow");
                choiceList.Items.Add("Medium");
                choiceList.Items.Add("Fast");
                // Index 1 is "Medium"; the final assertion shows the click in the property list
                // leaves this choice alone.
                choiceList.SelectedIndex = 1;

                var chart = new XYChart { Location = new Point(10, 215), Size = new Size(620, 260) };
                chart.XAxis.Name = "mL";
                chart.PrimaryAxis.Name = "pH";
                // Seven X values pair by index with the seven pH values of the series.
                chart.AddXValues(new[] { 0.0, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0 });
                chart.YSeries.Add(new XYSerie("pH", Color.DarkBlue, new[] { 3.0, 3.4, 4.1, 5.2, 8.9, 10.6, 11.0 }));

                form.Controls.Add(editProperty);
                form.Controls.Add(choiceList);
                form.Controls.Add(chart);
                form.Show();
                // Processes pending messages so layout has run and the panel bounds below are set.
                Application.DoEvents();

                int selections = 0;
                // Subscribed after setup, so only the simulated click is counted.
                editProperty.SelectedIndexChanged += (sender, args) => selections++;
                var host = editProperty.Controls.OfType<UIElementPanelControl>().Single();
                var stack = (UIPanel)host.Children[0];
                // Stack child 3 holds the field that ends up at section index 2, so stack children
                // and section fields are not matched one to one.
                var field = (UIPanel)stack.Children[3];
                var value = field.Children[1];
                // Each element's bounds are relative to its parent, so adding stack, field and
                // value offsets gives the value's centre in the host's coordinates.
                var point = new Point(stack.Bounds.X + field.Bounds.X + value.Bounds.X + value.Bounds.Width / 2,
                                      stack.Bounds.Y + field.Bounds.Y + value.Bounds.Y + value.Bounds.Height / 2);
                Click(host, point);
                Application.DoEvents();

                // One click raises exactly one selection change.
                Assert.Equal(1, selections);
                Assert.Equal(0, editProperty.SelectedSectionIndex);
                Assert.Equal(2, editProperty.SelectedIndex);
                Assert.Equal("Temperature", editProperty.SelectedItem.Name);
                Assert.Equal("Medium", choiceList.Items[choiceList.SelectedIndex]);

                string folder = Path.Combine(Path.GetTempPath(), "GraphicLibrary.Tests");
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, "form.png");
                // Refresh and DoEvents paint the form before the capture, which copies whatever
                // the screen shows at the form's client area.
                form.Refresh();
                Application.DoEvents();
                using (var bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, form.ClientSize);
                    bitmap.Save(file, ImageFormat.Png);
                }
                // Only checks that a non-empty PNG was written, not what it shows.
                Assert.True(new FileInfo(file).Length > 0);
            }
        }

        /// <summary>
        /// Left on the first field of a section that follows a section with no fields (a
        /// maintenance group without tasks) skips the empty section instead of selecting it.
        /// </summary>
        [Fact]
        public void LeftSkipsSectionWithoutFields()
        {
            using (var form = new Form { ClientSize = new Size(640, 300) })
            {
                var editProperty = new EditProperty { Size = new Size(640, 300) };
                var first = new SectionItem { Title = "Burette" };
                editProperty.Items.Add(first);
                first.FieldItems.Add(new FieldItem { Name = "Cleaning", Value = "30", Unit = "d", IsEditable = true });
                first.FieldItems.Add(new FieldItem { Name = "Seal", Value = "180", Unit = "d", IsEditable = true });
                // "Pumps" has no fields, sitting between "Burette" with two fields and "Probe"
                // with one.
                editProperty.Items.Add(new SectionItem { Title = "Pumps" });
                var last = new SectionItem { Title = "Probe" };
                editProperty.Items.Add(last);
                last.FieldItems.Add(new FieldItem { Name = "Calibration", Value = "7", Unit = "d", IsEditable = true });
                form.Controls.Add(editProperty);
                form.Show();
                Application.DoEvents();
                // Starts on the first field of the last section.
                editProperty.SelectedSectionIndex = 2;
                editProperty.SelectedIndex = 0;

                // SelectNextItem is private and takes the key; Left from section 2 field 0 must
                // pass over empty section 1.
                typeof(EditProperty).GetMethod("SelectNextItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editProperty, new object[] { Keys.Left });

                // The selection lands on the last field of section 0, "Seal", not on the empty
                // section.
                Assert.Equal(0, editProperty.SelectedSectionIndex);
                Assert.Equal("Seal", editProperty.SelectedItem.Name);
            }
        }

        /// <summary>
        /// A choice list with centred text, as the settings views set it, draws its value: the
        /// grid's three 100% rows share the height, so the label is not three times too tall.
        /// </summary>
        [Fact]
        public void CenteredChoiceListDrawsItsValue()
        {
            using (var form = new Form { ClientSize = new Size(640, 80) })
            {
                var choiceList = new ChoiceList { Size = new Size(622, 60), TextAlignment = ToutatisTextAlignment.Center };
                choiceList.Items.Add("Off");
                choiceList.Items.Add("30 min");
                choiceList.SelectedIndex = 1;
                form.Controls.Add(choiceList);
                form.Show();
                Application.DoEvents();

                var host = choiceList.Controls.OfType<UIElementPanelControl>().Single();
                using (var bitmap = new Bitmap(host.Width, host.Height))
                {
                    host.DrawToBitmap(bitmap, new Rectangle(Point.Empty, host.Size));
                    // The background colour is sampled at x = 10 on the middle row, left of where
                    // centred text would start.
                    Color background = bitmap.GetPixel(10, host.Height / 2);
                    int text = 0;
                    // Rows within 8 pixels of the top and bottom edges are skipped so the borders
                    // aren't counted as text.
                    for (int x = 0; x < host.Width; x++)
                        for (int y = 8; y < host.Height - 8; y++)
                            if (bitmap.GetPixel(x, y) != background) text++;
                    // More than 50 differing pixels is taken as drawn text; the count appears in
                    // the failure message.
                    Assert.True(text > 50, text + " text pixels");
                }
            }
        }

        /// <summary>
        /// A marker between two X values is inserted in order, and the curve gets the value on the
        /// line between its neighbours there, so the drawn curve keeps its shape.
        /// </summary>
        [Fact]
        public void MarkerIsInsertedInOrderWithInterpolatedOrdinate()
        {
            using (var chart = new XYChart())
            {
                var curve = new XYSerie("E", Color.DarkBlue, new[] { 100.0, 200.0, 400.0 });
                chart.AddXValues(new[] { 1.0, 2.0, 4.0 });
                chart.YSeries.Add(curve);

                // X = 3 falls between 2 and 4, where the straight line from 200 to 400 gives (200
                // + 400) / 2 = 300.
                chart.AddMarker(new XYMarker(3.0, 300.0, "3.0", "300", "EP1", Color.Red));

                // The curve gains the point in X order, between 200 and 400, so its length grows
                // from 3 to 4.
                Assert.Equal(new[] { 100.0, 200.0, 300.0, 400.0 }, curve.Values);
                // The marker is added as its own series, flagged IsMarker, alongside the curve.
                var marker = chart.YSeries.Single(serie => serie.IsMarker);
                Assert.Equal("EP1", marker.Name);
                Assert.Equal(3, marker.Values.Length);
            }
        }

        private static void Click(Control control, Point point)
        {
            // A single left click at the point, with no wheel delta.
            var args = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
            // Down before up, so the control sees a complete press and release as from a real
            // click.
            foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // OnMouseDown and OnMouseUp are protected on Control, so reflection lets the
                // control's own handlers run without real mouse input.
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
            }
        }
    }
}
