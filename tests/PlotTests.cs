/*
 * End-to-end rendering tests. Each test loads the three-axis CROSSING data into a Window, selects
 * a render mode or colour map by checking the steering panel's radio buttons, redraws, and
 * inspects the read-back pixels. Positions are fractions of the view: x from the left, y from the
 * bottom as height() computes it, with axes at 0, 0.5 and 1.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RALDARA.Tests
{
    public class PlotTests
    {
        // zwei Zeilen, die sich zwischen je zwei Achsen in der Mitte kreuzen; Bereich je Achse [-0.625, 10.625]
        public static readonly string[] CROSSING = { "name,a,b,c", "r1,0,10,0", "r2,10,0,10" };

        // Höhe (0..1 von unten) eines Wertes v bei Bereich [0, 10] mit 1/16 Überschuss
        private static double height(double _v)
        {
            // The range [-0.625, 10.625] is 11.25 wide, so height(0) ≈ 0.056 and height(10) ≈
            // 0.944.
            return (_v + 0.625) / 11.25;
        }

        [Fact]
        public void simplePlotDrawsOneLinePerRowAtTheLabelledHeights()
        {
            using (Window w = new Window())
            {
                w.load(CROSSING);
                byte[,,] px = w.pixels();

                Assert.Equal(3, Window.axisCount(px));
                Assert.Equal(new[] { 10.625f, 10.625f, 10.625f }.Select(v => v.ToString("0.00")), w.get<System.Collections.Generic.List<Label>>("mLabelsUpper").Select(l => l.Text));
                Assert.Equal(new[] { -0.625f, -0.625f, -0.625f }.Select(v => v.ToString("0.00")), w.get<System.Collections.Generic.List<Label>>("mLabelsLower").Select(l => l.Text));

                //r1 steigt von a=0 auf b=10, r2 fällt: bei einem Zehntel der Strecke
                double y1 = height(0) + 0.1 * (height(10) - height(0));
                Assert.True(Window.lit(px, 0.05, y1));
                Assert.True(Window.lit(px, 0.05, 1 - y1));
                // Height 0.5 at x = 0.05 lies between the two lines and must stay dark, which
                // shows that lines and not a filled area are drawn.
                Assert.False(Window.lit(px, 0.05, 0.5));
                //Kreuzung in der Mitte zwischen erster und zweiter Achse, in der Linienfarbe
                int[] c = Window.color(px, 0.25, 0.5);
                Assert.True(c[0] > 200 && c[2] < 120);

                //beim Neuzeichnen werden die alten Labels freigegeben:
                Label[] old = w.get<System.Collections.Generic.List<Label>>("mLabelsUpper").ToArray();
                // A redraw must dispose the labels it replaces.
                w.draw();
                Assert.All(old, l => Assert.True(l.IsDisposed));
            }
        }

        [Fact]
        public void colormapPlotIsBrightestWhereMostLinesCross()
        {
            using (Window w = new Window())
            {
                w.load(CROSSING);
                w.control<RadioButton>("rbColormap").Checked = true;
                w.draw();
                byte[,,] px = w.pixels();

                int[] crossing = Window.color(px, 0.25, 0.5);
                int[] single = Window.color(px, 0.05, height(0) + 0.1 * (height(10) - height(0)));
                // Gray is the default map. Two lines overlap at the crossing, giving near-white; a
                // single line gives a middle gray with equal red and green.
                Assert.True(crossing[0] > 240);
                Assert.Equal(single[0], single[1]);
                Assert.InRange(single[0], 60, 200);
                Assert.False(Window.lit(px, 0.05, 0.5));
                Assert.Equal(3, Window.axisCount(px));
            }
        }

        [Fact]
        public void colormapChoiceChangesTheColours()
        {
            using (Window w = new Window())
            {
                w.load(CROSSING);
                w.control<RadioButton>("rbColormap").Checked = true;
                double y = height(0) + 0.1 * (height(10) - height(0));

                w.control<RadioButton>("rbRainbow").Checked = true;
                w.draw();
                int[] rainbowCrossing = Window.color(w.pixels(), 0.25, 0.5);
                int[] rainbowSingle = Window.color(w.pixels(), 0.05, y);
                w.control<RadioButton>("rbHeat").Checked = true;
                w.draw();
                int[] heatSingle = Window.color(w.pixels(), 0.05, y);
                w.control<RadioButton>("rbGray").Checked = true;
                w.draw();
                int[] graySingle = Window.color(w.pixels(), 0.05, y);

                //Rainbow: Maximum rot, halbe Dichte grün
                Assert.True(rainbowCrossing[0] > 200 && rainbowCrossing[1] < 60 && rainbowCrossing[2] < 60);
                // A single line has half the peak density, which falls in the green middle of the
                // blue-to-red ramp, while the crossing is red.
                Assert.True(rainbowSingle[1] > rainbowSingle[0] && rainbowSingle[1] > rainbowSingle[2]);
                Assert.NotEqual(heatSingle, graySingle);
                Assert.NotEqual(heatSingle, rainbowSingle);
            }
        }

        [Fact]
        public void continuousPlotDrawsBandsAlongTheJointDensity()
        {
            using (Window w = new Window())
            {
                w.load(CROSSING);
                w.control<RadioButton>("rbContinuous").Checked = true;
                w.draw();
                byte[,,] px = w.pixels();

                //Bänder kreuzen sich in der Mitte, breiter als eine Linie, nichts abseits
                int rows = Enumerable.Range(0, 100).Count(i => Window.lit(px, 0.25, 0.3 + 0.004 * i));
                Assert.InRange(rows, 8, 90);
                Assert.True(Window.lit(px, 0.25, 0.5));
                Assert.False(Window.lit(px, 0.25, 0.1));
                Assert.False(Window.lit(px, 0.25, 0.9));
                // Near the first axis the bands sit at the data heights, 0 and 10, with nothing in
                // between.
                Assert.True(Window.lit(px, 0.02, height(0)));
                Assert.True(Window.lit(px, 0.02, height(10)));
                Assert.False(Window.lit(px, 0.02, 0.5));
                Assert.Equal(3, Window.axisCount(px));
            }
        }

        [Fact]
        public void resizingKeepsThePlotFillingTheView()
        {
            using (Window w = new Window())
            {
                w.load(CROSSING);
                w.control<RadioButton>("rbColormap").Checked = true;
                // After the form grows by 200×100, the density texture must match the new view
                // width. Both crossings, at 0.25 and 0.75, must still be bright.
                w.Form.Size = new System.Drawing.Size(w.Form.Width + 200, w.Form.Height + 100);
                w.draw();
                byte[,,] px = w.pixels();

                Assert.Equal((uint)w.View.Width, w.get<GLTextureRgba2D>("mDensityPcPlotTexture").getWidth());
                Assert.True(Window.color(px, 0.25, 0.5)[0] > 240);
                Assert.True(Window.color(px, 0.75, 0.5)[0] > 240);
                Assert.Equal(3, Window.axisCount(px));
            }
        }
    }
}
