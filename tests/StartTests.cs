/*
 * Opening the main window shows the view and the steering panel with the centre unlit, and
 * clicking the quit menu item leaves no open form once pending messages are processed.
 */
using System.Windows.Forms;
using Xunit;

namespace RALDARA.Tests
{
    public class StartTests
    {
        [Fact]
        public void windowOpensWithMenuAndPanelAndQuitEndsIt()
        {
            using (Window w = new Window())
            {
                w.draw();
                Assert.Equal("TALSALIA", w.Form.Text);
                Assert.True(w.View.Visible);
                Assert.True(w.Steering.Visible);
                Assert.False(Window.lit(w.pixels(), 0.5, 0.5));

                w.get<ToolStripMenuItem>("miQuit").PerformClick();
                Application.DoEvents();
                Assert.Empty(Application.OpenForms);
            }
        }
    }
}
