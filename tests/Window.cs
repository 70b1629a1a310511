using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALDARA.Tests
{
    // Das Programmfenster, wie Program.Main es startet, mit Zugriff auf seine Steuerelemente
    sealed class Window : IDisposable
    {
        public readonly Form1 Form;
        private readonly StringWriter mOutput = new StringWriter();
        private readonly TextWriter mConsole = Console.Out;

        public Window()
        {
            // Relative paths resolve against the test output folder, as when the program is
            // started from there.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Redirected before Form1 is built, so output during construction is also captured and
            // checked in Dispose.
            Console.SetOut(mOutput);
            Form = new Form1();
            Form.Show();
            Application.DoEvents();
        }

        public T get<T>(string _field)
        {
            return (T)typeof(Form1).GetField(_field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public T control<T>(string _name) where T : Control
        {
            return (T)Steering.Controls.Find(_name, true)[0];
        }

        public ucSteering Steering { get { return get<ucSteering>("ucSteering1"); } }
        public OpenTK.GLControl View { get { return get<OpenTK.GLControl>("glControl1"); } }

        // was das Programm auf die Konsole schrieb (GL-Fehler, fehlende Uniforms)
        public string Output { get { return mOutput.ToString(); } }

        /// <summary>
        /// lädt eine CSV-Datei über File > Load dataset, den Dateinamen trägt es in den Dialog ein
        /// </summary>
        public void load(params string[] _lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "talsalia-test-" + Guid.NewGuid() + ".csv");
            File.WriteAllLines(path, _lines);
            Timer timer = new Timer();
            timer.Interval = 300;
            // The click below blocks in the dialog's modal loop; this timer still ticks there.
            // Fewer than two open forms means the dialog is not open yet.
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Count < 2) return;
                // Stopped first, so the path is entered and Open clicked only once.
                timer.Stop();
                //Dateinamen eintragen und "Open" drücken, wie ein Benutzer:
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                foreach (Control c in dialog.Controls)
                {
                    // Only a ComboBox whose text is empty gets the path.
                    if (c.GetType() == typeof(ComboBox) && c.Text == "") c.Text = path;
                }
                foreach (Control c in dialog.Controls)
                {
                    if (c is Button && c.Text == "Open") ((Button)c).PerformClick();
                }
            };
            timer.Start();
            get<ToolStripMenuItem>("mitLoadDs").PerformClick();
            // Reached only after the dialog has closed.
            timer.Dispose();
            File.Delete(path);
            draw();
        }

        // verarbeitet anstehende Ereignisse und zeichnet den GL-View neu
        public void draw()
        {
            Application.DoEvents();
            View.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// liest das gezeigte Bild des GL-Views: [y][x] von unten nach oben, RGB in 0..255
        /// </summary>
        public byte[,,] pixels()
        {
            View.MakeCurrent();
            int w = View.Width, h = View.Height;
            byte[] data = new byte[w * h * 4];
            // The shown image is the front buffer after the swap. The back buffer is selected
            // again afterwards.
            GL.ReadBuffer(ReadBufferMode.Front);
            GL.ReadPixels(0, 0, w, h, PixelFormat.Rgba, PixelType.UnsignedByte, data);
            GL.ReadBuffer(ReadBufferMode.Back);
            byte[,,] res = new byte[h, w, 3];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    for (int c = 0; c < 3; c++)
                        res[y, x, c] = data[(y * w + x) * 4 + c];
            return res;
        }

        // ob bei (x, y) in Anteilen von Breite und Höhe (von unten), auf zwei Pixel genau, gezeichnet ist
        public static bool lit(byte[,,] _px, double _x, double _y)
        {
            int h = _px.GetLength(0);
            for (int d = -2; d <= 2; d++)
            {
                // d / h moves by d rows, so rows -2..+2 are tried.
                int[] c = color(_px, _x, _y + (double)d / h);
                if (c[0] + c[1] + c[2] > 60) return true;
            }
            return false;
        }

        public static int[] color(byte[,,] _px, double _x, double _y)
        {
            // y is rounded and clamped, x is truncated and not clamped, so _x must lie in 0..1; h
            // = 101, _y = 0.5 gives row 50.
            int y = Math.Max(0, Math.Min(_px.GetLength(0) - 1, (int)Math.Round(_y * (_px.GetLength(0) - 1)))), x = (int)(_x * (_px.GetLength(1) - 1));
            return new int[] { _px[y, x, 0], _px[y, x, 1], _px[y, x, 2] };
        }

        // Zahl der weißen Achsen in der Zeile knapp unter dem oberen Rand, wo keine Linie verläuft
        public static int axisCount(byte[,,] _px)
        {
            // Rows count from the bottom, so h = 400 gives row 388, near the top.
            int y = (int)(_px.GetLength(0) * 0.97), count = 0;
            bool inAxis = false;
            for (int x = 0; x < _px.GetLength(1); x++)
            {
                bool white = _px[y, x, 0] > 200 && _px[y, x, 1] > 200 && _px[y, x, 2] > 200;
                // Counts the start of each white run, so a wide axis counts once.
                if (white && !inAxis) count++;
                inAxis = white;
            }
            return count;
        }

        public void Dispose()
        {
            Form.Dispose();
            // Lets the closing messages run while output is still captured.
            Application.DoEvents();
            Console.SetOut(mConsole);
            //keine GL-Fehler, keine fehlenden Uniforms:
            Assert.Equal("", Output);
        }
    }
}
