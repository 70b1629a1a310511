/*
 * Drives the steering panel the way a user would and checks the plot through the Window helper.
 * Each test loads a CSV, changes controls and calls draw, so that pending events run and the view
 * repaints. It then compares private fields, axis labels or pixels read back from the view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RALDARA.Tests
{
    public class SteeringTests
    {
        /// <summary>
        /// Reads the texts of the private mLabelsUpper list by reflection, in the list's order,
        /// which the tests expect to follow the drawn axis order.
        /// </summary>
        private static string[] upperLabels(Window _w)
        {
            return _w.get<List<Label>>("mLabelsUpper").Select(l => l.Text).ToArray();
        }

        [Fact]
        public void uncheckingAndMovingDimensionsRedrawsThoseAxesInThatOrder()
        {
            using (Window w = new Window())
            {
                w.load("name,a,b,c", "r1,0,0,0", "r2,16,32,48");
                CheckedListBox list = w.control<CheckedListBox>("clbDimensions");
                Assert.Equal(new object[] { "a", "b", "c" }, list.Items.Cast<object>());
                // The expected labels are each column maximum plus a sixteenth: 16, 32 and 48
                // become 17, 34 and 51.
                Assert.Equal(new[] { "17.00", "34.00", "51.00" }, upperLabels(w));

                //erste Dimension lässt sich nicht weiter nach oben schieben:
                list.SelectedIndex = 0;
                w.control<Button>("btnUp").PerformClick();
                // Up on the first entry leaves the order 0, 1, 2 unchanged.
                Assert.Equal(new[] { 0, 1, 2 }, w.Steering.getOrderedDimSelection());

                list.SelectedIndex = 2;
                w.control<Button>("btnUp").PerformClick();
                w.draw();
                // Moving index 2 up swaps it with index 1, giving 0, 2, 1, and the labels follow
                // that order.
                Assert.Equal(new[] { 0, 2, 1 }, w.Steering.getOrderedDimSelection());
                Assert.Equal(new[] { "17.00", "51.00", "34.00" }, upperLabels(w));
                Assert.Equal(3, Window.axisCount(w.pixels()));

                // Unchecking entry 0 drops dimension a from the selection and removes one white
                // axis from the image.
                list.SetItemChecked(0, false);
                w.draw();
                Assert.Equal(new[] { 2, 1 }, w.Steering.getOrderedDimSelection());
                Assert.Equal(new[] { "51.00", "34.00" }, upperLabels(w));
                Assert.Equal(2, Window.axisCount(w.pixels()));
            }
        }

        [Fact]
        public void localTransformScalesEachAxisToItsOwnRange()
        {
            using (Window w = new Window())
            {
                //a in [0, 1], b in [0, 100]: global liegt a ganz unten
                w.load("name,a,b", "r1,0,0", "r2,1,100");
                // 1.0625 / 1.125 ≈ 0.944 is the expected height of a's value 1 once a is scaled to
                // its own range. With a shared range of 0 to 100, that value sits near the bottom,
                // so x = 0.02 is dark there until local transform is on.
                double top = 1 - 0.0625 / 1.125;
                Assert.False(Window.lit(w.pixels(), 0.02, top));

                w.control<CheckBox>("cbLocalTransform").Checked = true;
                w.draw();
                Assert.True(Window.lit(w.pixels(), 0.02, top));
            }
        }

        [Fact]
        public void continuousParametersRedrawTheContinuousPlot()
        {
            using (Window w = new Window())
            {
                w.load(PlotTests.CROSSING);
                w.control<RadioButton>("rbContinuous").Checked = true;
                w.draw();
                byte[,,] before = w.pixels();

                w.control<NumericUpDown>("nudSigmaWidth").Value = 4;
                w.draw();
                byte[,,] sigma = w.pixels();
                // The test expects the first density texture to be as wide as the sigma value.
                Assert.Equal(4u, w.get<List<GLTextureRgba2D>>("mDensityTextures")[0].getWidth());
                //gröbere Dichte: breitere Bänder
                System.Func<byte[,,], int> bandRows = px => Enumerable.Range(0, 200).Count(i => Window.lit(px, 0.25, 0.005 * i));
                Assert.True(bandRows(sigma) > bandRows(before));

                w.control<CheckBox>("cbBilinear").Checked = false;
                w.draw();
                byte[,,] nearest = w.pixels();
                Assert.NotEqual(sigma.Cast<byte>(), nearest.Cast<byte>());

                w.control<NumericUpDown>("nudSamplingPrec").Value = 16;
                w.draw();
                Assert.Equal(16, w.get<int>("mDensityTexSampleCount"));
                Assert.NotEqual(nearest.Cast<byte>(), w.pixels().Cast<byte>());
            }
        }

        [Fact]
        public void continuousParametersSetBeforeLoadingHoldForTheLoadedDataset()
        {
            using (Window w = new Window())
            {
                w.control<NumericUpDown>("nudSigmaWidth").Value = 4;
                w.control<CheckBox>("cbBilinear").Checked = false;
                w.control<NumericUpDown>("nudSamplingPrec").Value = 160;
                w.control<RadioButton>("rbContinuous").Checked = true;
                w.load(PlotTests.CROSSING);
                byte[,,] before = w.pixels();

                //dieselben Werte nach dem Laden erneut gesetzt:
                w.control<CheckBox>("cbBilinear").Checked = true;
                // Setting Checked to its current value raises no change event, so the box is
                // toggled on and then off to reapply false after loading.
                w.control<CheckBox>("cbBilinear").Checked = false;
                w.draw();
                // An identical image shows that the settings made before loading already applied
                // to the loaded data.
                Assert.Equal(before.Cast<byte>(), w.pixels().Cast<byte>());
            }
        }
    }
}
