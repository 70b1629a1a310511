/*
 * xUnit tests for the GPU helpers and the CSV reader: mipmap maximum reduction, texture reload and
 * resize, a vertex buffer shared between two objects, dataset parsing and the HSV colour map. Each
 * GL test opens a Window and makes its view's context current before creating any GL object;
 * disposing the window ends the test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using OpenTK.Graphics.OpenGL;
using Xunit;

namespace RALDARA.Tests
{
    public class ComputationTests
    {
        [Fact]
        public void mipmapMaximumIsTheMaximumOfItsSource()
        {
            using (Window w = new Window())
            {
                //nicht quadratisch, keine Zweierpotenz, Maximum abseits der Mitte:
                const int width = 37, height = 23;
                // The fixed seed makes the background reproducible. Its values lie in [0, 1), so
                // the planted 7.5 is the only red value that large.
                Random rnd = new Random(5);
                float[] data = Enumerable.Range(0, width * height * 4).Select(i => (float)rnd.NextDouble()).ToArray();
                // This is the red channel of column 35, row 20 in an odd-sized 37×23 texture, away
                // from the centre. It reaches the top level only if every reduction step covers
                // all of its source texels.
                data[(20 * width + 35) * 4] = 7.5f;

                w.View.MakeCurrent();
                GLTextureRgba2D source = new GLTextureRgba2D("source", width, height, TextureUnit.Texture0, false, false, true, data);
                MipmapGenerator generator = new MipmapGenerator(w.Form, source, w.get<GLProgram>("mMipmapGeneratorProg"));
                generator.calcMipmaps();

                float[] max = new float[4];
                generator.getMaxTex().bind();
                // The four-float buffer holds exactly one RGBA texel, so the test expects the top
                // maximum level to be 1×1.
                GL.GetTexImage(TextureTarget.Texture2D, generator.getMaxLevel(), PixelFormat.Rgba, PixelType.Float, max);
                generator.getMaxTex().unbind();
                Assert.Equal(7.5f, max[0]);
                // The green maximum is recomputed on the CPU from the same data and compared to
                // four decimal places.
                Assert.Equal(Enumerable.Range(0, width * height).Max(i => data[i * 4 + 1]), max[1], 4);
            }
        }

        [Fact]
        public void texturesLoadAgainAfterDeleteAndKeepTheirSizeAndMipmaps()
        {
            using (Window w = new Window())
            {
                w.View.MakeCurrent();
                int width;
                //1D-Textur mit Mipmaps:
                GLTextureRgba1D mipmapped = new GLTextureRgba1D("mipmapped", 4, TextureUnit.Texture1, true, false, true, new float[16]);
                mipmapped.bind();
                // Level 1 of a mipmapped texture of width 4 must be 2 wide, which shows that the
                // mipmap chain was allocated.
                GL.GetTexLevelParameter(TextureTarget.Texture1D, 1, GetTextureParameter.TextureWidth, out width);
                mipmapped.unbind();
                Assert.Equal(2, width);

                //1D-Textur ohne eigene Daten:
                GLTextureRgba1D empty = new GLTextureRgba1D("empty", 4, TextureUnit.Texture1, false, false, true, null);
                Assert.True(empty.getHandle() > 0);

                //gelöscht und erneut geladen:
                empty.deleteTexture();
                empty.loadTexture();
                Assert.True(empty.getHandle() > 0);

                //vergrößert mit gespeicherten Daten:
                GLTextureRgba2D stored = new GLTextureRgba2D("stored", 1, 1, TextureUnit.Texture0, false, false, true, new float[] { 7.5f, 7.5f, 7.5f, 7.5f });
                // A 1×1 texture with stored data grows to 2048×2048, and the test then checks that
                // GL reported no error.
                stored.resize(2048, 2048);
                stored.bind();
                GL.GetTexLevelParameter(TextureTarget.Texture2D, 0, GetTextureParameter.TextureWidth, out width);
                stored.unbind();
                Assert.Equal(2048, width);
                Assert.Equal(ErrorCode.NoError, GL.GetError());
            }
        }

        [Fact]
        public void primitiveDataOnASharedVboDrawsAndDeletesWithoutOwnVao()
        {
            using (Window w = new Window())
            {
                w.View.MakeCurrent();
                PrimitiveDataInfo info = new PrimitiveDataInfo(BeginMode.Points);
                info.appendAttribute("inPosition", 2);
                PrimitiveData owner = new PrimitiveData(new float[] { 0, 0, 1, 1 }, info, BufferUsageHint.StaticDraw, false);
                // The second object reuses the owner's vertex buffer. It is deleted with false
                // before the owner deletes the buffer.
                PrimitiveData shared = new PrimitiveData(owner.getVertexVbo(), info, true);
                shared.activate();
                shared.draw(BeginMode.Points);
                shared.disable();
                shared.delete(false);
                owner.delete();
                Assert.Equal(ErrorCode.NoError, GL.GetError());
            }
        }

        /// <summary>
        /// Writes the content to a temporary file, parses it, and deletes the file whether the
        /// constructor returns or throws.
        /// </summary>
        private static PcCsvDataset read(string _content)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, _content);
            try { return new PcCsvDataset(path); }
            finally { File.Delete(path); }
        }

        [Fact]
        public void datasetReadsTabSeparatedFileAndSkipsRowTitles()
        {
            // Tab separators, quoted fields, and a first column of row titles that is skipped.
            PcCsvDataset ds = read("id\t\"x\"\t\"y\"\nr1\t2\t-4\nr2\t\"6\"\t4\n");
            Assert.Equal(new[] { "x", "y" }, ds.getDimensionTitles());
            Assert.Equal(new float[] { 2, -4, 6, 4 }, ds.create2dProjDataDomain(0, 1));
            //Bereich um ein Sechzehntel erweitert:
            Assert.Equal(6.25f, ds.getMaximum(0));
            Assert.Equal(-4.5f, ds.getGlobalMinimum(new[] { 0, 1 }));
            // Index 2 does not exist in a two-dimension dataset.
            Assert.Throws<ArgumentException>(() => ds.create2dProjDataDomain(0, 2));

            //Punkt als Dezimaltrenner, auch wo die Kultur ein Komma nimmt:
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The thread culture is restored in finally so that later tests on this thread are not
            // affected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { Assert.Equal(new float[] { 0.5f, 1.25f }, read("id,x,y\nr1,0.5,1.25\n").create2dProjDataDomain(0, 1)); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void datasetRejectsMalformedFiles()
        {
            // These cover a header without a separator, a row with too few fields, and a
            // non-numeric value.
            Assert.Throws<IOException>(() => read("no separator\n1\n"));
            Assert.Throws<IOException>(() => read("id,x,y\nr1,1\n"));
            Assert.Throws<IOException>(() => read("id,x\nr1,abc\n"));
        }

        [Fact]
        public void rainbowRunsFromBlueToRed()
        {
            // One step is rejected. Three steps yield blue, green and red, each with alpha 1.
            Assert.Throws<ArgumentException>(() => new ColormapHsv(1));
            float[] map = new ColormapHsv(3).getRgbaMap();
            Assert.Equal(new float[] { 0, 0, 1, 1, 0, 1, 0, 1, 1, 0, 0, 1 }, map);
        }
    }
}
