/*
 * Shows a CSV dataset as a parallel-coordinates plot drawn with OpenGL into glControl1, in one of
 * three modes picked in the steering control. Steering events only store their parameters and
 * invalidate the control; all drawing happens in Paint, which clears, calls render, swaps buffers
 * and then rebuilds the min/max labels around the plot. render first brings the per-axis-pair
 * vertex buffers and density textures in line with the steering control's axis order, then draws
 * plain lines, a line-count image put through a colormap, or a continuous plot built from per-pair
 * density textures, and finally the axes. GL resources are created in glControl1_Load, so nothing
 * can render before it has run, and mCsvDatasetLock is held while loading, rendering and
 * labelling.
 */
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace RALDARA
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Dataset currently shown; null until a file is loaded, and render and updateScaleLabels
        /// do nothing while it is null.
        /// </summary>
        private PcCsvDataset mCsvDataset = null;
        /// <summary>
        /// Guards mCsvDataset together with mLastdimsel, which are replaced on load and read on
        /// render and label update.
        /// </summary>
        private readonly object mCsvDatasetLock = new object();
        /// <summary>
        /// Axis order the vertex buffers and density textures were last built for; setting it to
        /// null forces updatePcVbos to rebuild them on the next render.
        /// </summary>
        private int[] mLastdimsel = null;
        /// <summary>
        /// When true, each axis pair is scaled by the min/max of its own two dimensions instead of
        /// the global min/max over all selected dimensions.
        /// </summary>
        private bool mUseLocalTrans = false;
        /// <summary>
        /// Line width per pixel of control height for the colormap mode, e.g. height 457 gives
        /// 4.57.
        /// </summary>
        private const float COLORMAPPING_LINE_SCALE = 0.01f;
        private float mColorMappingLineWidth = 5.0f;
        private GLTextureRgba1D mActiveColormap = null;
        /// <summary>
        /// Chooses linear (true) or nearest (false) filtering for the density textures.
        /// </summary>
        private bool mUseBilinearSigma = true;
        /// <summary>
        /// Number of texels in each 1D colormap texture.
        /// </summary>
        private const uint COLORMAP_RESOLUTION = 100;
        private const float CONTINUOUS_PCPLOT_LINE_SCALE = 0.01f;
        private float mContinuousPcPlotLineWidth = 8.0f;
        /// <summary>
        /// Edge length of the square random noise texture used by the continuous plot.
        /// </summary>
        private const int NOISE_TEX_SIZE = 256;
        /// <summary>
        /// Set in glControl1_Load once handlers and GL resources exist; Paint checks it because the
        /// control may paint before that.
        /// </summary>
        private bool m_iscontrolloaded = false;
        private ucSteering.RenderModeEnum mCurrentRendermode = ucSteering.RenderModeEnum.Simple;
        private System.Collections.Generic.List<Label> mLabelsUpper = new System.Collections.Generic.List<Label>();
        private System.Collections.Generic.List<Label> mLabelsLower = new System.Collections.Generic.List<Label>();

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs once the GL context exists: hooks the steering events, sets global GL state and
        /// builds every shader, buffer, texture and FBO the render paths use. The steering handlers
        /// are attached here rather than in the constructor, so no parameter change can reach code
        /// that touches GL objects not yet created.
        /// </summary>
        private void glControl1_Load(object sender, EventArgs e)
        {
            //Events des Steering-Controls registrieren:
            ucSteering1.DimensionOrderChanged += ucSteering1_DimensionOrderChanged;
            ucSteering1.RenderModeChanged += ucSteering1_RenderModeChanged;
            ucSteering1.ContinuousParsChanged += ucSteering1_ContinuousParsChanged;
            ucSteering1.ColormapChanged += ucSteering1_ColormapChanged;
            ucSteering1.TransformParsChanged += ucSteering1_TransformParsChanged;
            m_iscontrolloaded = true;

            //OpenTK Konfiguration:
            GL.ClearColor(0.0f, 0.0f, 0.0f, 0.0f);
            SetupViewPort();
            // Additive blending (source scaled by its alpha, destination kept at full weight)
            // makes overlapping lines sum up, which is what turns the FBO render in colormap mode
            // into a count of lines per pixel.
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.One);

            //für glLines:
            GL.Enable(EnableCap.LineSmooth);
            GL.Hint(HintTarget.LineSmoothHint, HintMode.Nicest);
            GL.PointSize(1.0f);

            //Liste der Fbos erstellen:
            mAutoResizeFbos = new System.Collections.Generic.List<GLFbo2D>();
            
            //Shader initialisieren:

            //Einfacher Parallelenplot mit Vertex-Buffer-Features:
            mBasicPcInfo = new PrimitiveDataInfo(BeginMode.Lines);
            // One float per vertex: the value of a data point on its axis; the vertex shader
            // places it using the axis index and min/max uniforms set in renderSimple.
            mBasicPcInfo.appendAttribute("yValue", 1);
            mBasicPcPlotProg = GLProgram.buildProgram("shaders\\ndcBasicPc.vert", null, "shaders\\singleColor.frag", mBasicPcInfo.getNames());

            //vbo + shader für textured Bildschirm-Quads:
            mScreenQuadUvInfo = new PrimitiveDataInfo(BeginMode.Triangles);
            // Interleaved layout: 2D position at offset 0 followed by 2D texture coordinates at
            // offset 2.
            mScreenQuadUvInfo.appendAttribute("inPosition", 2, 0);
            mScreenQuadUvInfo.appendAttribute("inTexCoord2d", 2, 2);
            mScreenQuadUvVbo = new PrimitiveData(Utility.getNdcQuadWithUV(1.0f), mScreenQuadUvInfo);
            mScreenQuadTex2dProg = GLProgram.buildProgram("shaders\\screenQuad.vert", null, "shaders\\single2dTex.frag", mScreenQuadUvInfo.getNames());

            /* Darstellung mit Color-Mapping: */
            //Textur und Fbo für Counting-Plot:
            mDensityPcPlotTexture = new GLTextureRgba2D("PcDensityPlot", 1, 1, TextureUnit.Texture0);
            mDensityPcPlotFbo = new GLFbo2D(mDensityPcPlotTexture);
            mDensityPcPlotFbo.resize((uint)glControl1.Width, (uint)glControl1.Height);
            mAutoResizeFbos.Add(mDensityPcPlotFbo);

            //Colormap-Darstellung:
            ColormapGray grey = new ColormapGray((int)COLORMAP_RESOLUTION);
            // All three colormaps use texture unit 1 and only one is bound at a time, as chosen in
            // ucSteering1_ColormapChanged.
            mGreyTexture = new GLTextureRgba1D("greyColormap", COLORMAP_RESOLUTION, TextureUnit.Texture1, false, false, true, grey.getRgbaMap());
            ColormapHeat heat = new ColormapHeat((int)COLORMAP_RESOLUTION);
            mHeatTexture = new GLTextureRgba1D("heatColormap", COLORMAP_RESOLUTION, TextureUnit.Texture1, false, false, true, heat.getRgbaMap());
            ColormapHsv rainbow = new ColormapHsv((int)COLORMAP_RESOLUTION);
            mRainbowTexture = new GLTextureRgba1D("rainbowColormap", COLORMAP_RESOLUTION, TextureUnit.Texture1, false, false, true, rainbow.getRgbaMap());
            mColorMappingProg = GLProgram.buildProgram("shaders\\screenQuad.vert", null, "shaders\\colorMapping.frag", mScreenQuadUvInfo.getNames());
            
            /* Kontinuierliche Darstellung: */
            //Texturen für Density-Plot:
            mDensityTextureResolution = 16;
            mDensityTextureInfo = new PrimitiveDataInfo(BeginMode.Points);
            mDensityTextureInfo.appendAttribute("inPosition", 2);
            mDensityTextureProg = GLProgram.buildProgram("shaders\\densityTextureGen.vert", null, "shaders\\densityTextureGen.frag", mDensityTextureInfo.getNames());
            
            //Pc-Plot aus Density-Texturen:
            mDensityTexSampleCount = 128;
            mContinuousPcPlotInfo = new PrimitiveDataInfo(BeginMode.Points);
            mContinuousPcPlotInfo.appendAttribute("inPosition", 1);
            // The buffer's contents stay zero; only its point count matters, as each point starts
            // one geometry-shader invocation.
            mContinuousPcPlotGeometryInvokeVbo = new PrimitiveData(new float[mDensityTexSampleCount * mDensityTexSampleCount], mContinuousPcPlotInfo);
            mContinuousPcPlotTexture = new GLTextureRgba2D("densityPcPlot", 1, 1, TextureUnit.Texture0);
            mContinuousPcPlotFbo = new GLFbo2D(mContinuousPcPlotTexture);
            mContinuousPcPlotFbo.resize((uint)glControl1.Width, (uint)glControl1.Height);
            mAutoResizeFbos.Add(mContinuousPcPlotFbo);
            mContinuousPcPlotProg = GLProgram.buildProgram("shaders\\densityPcPlot.vert", "shaders\\densityPcPlot.geom", "shaders\\densityPcPlot.frag", mContinuousPcPlotInfo.getNames());
            
            //"Noise-Texture" zufällig erstellen:
            float[] noiseData = new float[NOISE_TEX_SIZE * NOISE_TEX_SIZE * 4];
            Random rnd = new Random();
            for (int i = 0, idx = 0; i < NOISE_TEX_SIZE; i++)
            {
                for (int j = 0; j < NOISE_TEX_SIZE; j++)
                {
                    noiseData[idx++] = (float)rnd.NextDouble();
                    noiseData[idx++] = (float)rnd.NextDouble();
                    noiseData[idx++] = (float)rnd.NextDouble();
                    noiseData[idx++] = (float)rnd.NextDouble();
                }
            }

            mContinuousPcPlotNoiseTexture = new GLTextureRgba2D("noise", NOISE_TEX_SIZE, NOISE_TEX_SIZE, TextureUnit.Texture4, false, false, true, noiseData);
            // Nearest filtering keeps each noise texel's random value instead of blending it with
            // its neighbours.
            mContinuousPcPlotNoiseTexture.setNearestFiltering();

            //Shader zur Mipmap-Generierung initialisieren, Brauchen für Density-Plot und kontinuierlichen Pc-Plot wegen Tongue-Artefakte:
            mMipmapGeneratorProg = GLProgram.buildProgram("shaders\\screenQuad.vert", null, "shaders\\generateMipmap.frag", mScreenQuadUvInfo.getNames());
            // Both generators share one program and receive this form, whose public drawScreenQuad
            // and drawScreenQuadGeometry are reachable through it.
            mDensityMipmapGenerator = new MipmapGenerator(this, mDensityPcPlotTexture, mMipmapGeneratorProg);
            mContinuousMipmapGenerator = new MipmapGenerator(this, mContinuousPcPlotTexture, mMipmapGeneratorProg);

            //Axis-Shader
            mAxisProg = GLProgram.buildProgram("shaders\\densityPcPlot.vert", "shaders\\axisPlot.geom", "shaders\\densityPcPlot.frag", mContinuousPcPlotInfo.getNames());
        }//glControl1_Load(_, _)

        /// <summary>
        /// Stores the local/global scaling switch; the new scaling is applied on the repaint.
        /// </summary>
        private void ucSteering1_TransformParsChanged(object sender, ucSteering.TransformParsEventargs e)
        {
            //übernehme Änderung:
            mUseLocalTrans = e.getLocalTransform();

            //neu rendern:
            glControl1.Invalidate();
        }//ucSteering1_TransformParsChanged(_,_)

        /// <summary>
        /// Maps the chosen colormap to its prebuilt texture; any value outside the three known ones
        /// throws ArgumentException.
        /// </summary>
        private void ucSteering1_ColormapChanged(object sender, ucSteering.ColormapEventargs e)
        {
            //Neue Colormap Bestimmen:
            switch (e.getColormap())
            {
                case ucSteering.ColormapEnum.Gray:
                    mActiveColormap = mGreyTexture;
                    break;
                case ucSteering.ColormapEnum.Heat:
                    mActiveColormap = mHeatTexture;
                    break;
                case ucSteering.ColormapEnum.Rainbow:
                    mActiveColormap = mRainbowTexture;
                    break;
                default:
                    throw new ArgumentException("Das ist keine Colormap");
            }

            //Neu rendern:
            glControl1.Invalidate();
        }//ucSteering1_ColormapChanged(_,_)

        /// <summary>
        /// Takes the continuous-mode parameters: sigma width becomes the density texture edge
        /// length and sampling precision the point count per axis pair, e.g. 64 gives 64 * 64 =
        /// 4096 points.
        /// </summary>
        private void ucSteering1_ContinuousParsChanged(object sender, ucSteering.ContinuousParsEventargs e)
        {
            //Parameter übernehmen:
            mDensityTextureResolution = (uint)e.getSigmaWidth();
            mDensityTexSampleCount = e.getSamplingPrec();
            mUseBilinearSigma = e.getUseBilinear();

            //Geometrie-Buffer für Pc-Plot-Shader anpassen:
            if (mContinuousPcPlotGeometryInvokeVbo != null) mContinuousPcPlotGeometryInvokeVbo.delete();
            mContinuousPcPlotGeometryInvokeVbo = new PrimitiveData(new float[mDensityTexSampleCount * mDensityTexSampleCount], mContinuousPcPlotInfo);

            //texturen neu anlegen, falls Parallelenstrahlen geladen:
            if (mLastdimsel != null)
            {
                //Density-Texturen erneut erstellen:
                this.initDensityTextures(mLastdimsel.Length);

                //Texturfilter der Dichte-Texturen aktuallisieren:
                foreach (GLFbo2D fbo in mDensityTextureFbos)
                {
                    // initDensityTextures only switches to nearest filtering, so this loop sets
                    // the filter mode explicitly in both cases.
                    if (mUseBilinearSigma) fbo.getColorAttachment().setLinearFiltering();
                    else fbo.getColorAttachment().setNearestFiltering();
                }
            }

            //Swap Buffers sollte von OS aufgerufen werden. Neu rendern:
            glControl1.Invalidate();
        }//ucSteering1_ContinuousParsChanged(_, _)

        private void ucSteering1_RenderModeChanged(object sender, ucSteering.RenderModeEventargs e)
        {
            //Parameter übernehmen:
            mCurrentRendermode = e.getRenderMode();

            //Swap Buffers sollte von OS aufgerufen werden. Neu rendern:
            glControl1.Invalidate();
        }//ucSteering1_RenderModeChanged(_, _)

        private void ucSteering1_DimensionOrderChanged(object sender, EventArgs e)
        {
            //Swap Buffers sollte von OS aufgerufen werden. Neu rendern:
            glControl1.Invalidate();
        }//ucSteering1_DimensionOrderChanged

        /// <summary>
        /// Clears, draws the current mode, swaps buffers and then rebuilds the labels; without a
        /// dataset only the clear is shown.
        /// </summary>
        private void glControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!m_iscontrolloaded)
                return;

            //Buffer aufräumen
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            //Je nach Render-Modus einen anderen Plot erstellen:
            render();

            Utility.GLErrorCheck("before SwapBuffers()");
            glControl1.SwapBuffers();

            updateScaleLabels();
        }//glControl1_Paint(_, _)



        #region Funktionen fürs Plotten:

        /// <summary>
        /// Holds the dataset lock for the whole draw so a load cannot replace mCsvDataset or reset
        /// mLastdimsel midway. updatePcVbos runs first because every mode reads mBasicPcVbos, the
        /// density textures and mLastdimsel; an unknown render mode throws ArgumentException.
        /// </summary>
        private void render()
        {
            lock (mCsvDatasetLock)
            {
                if (mCsvDataset != null)
                {
                    //Buffer hochladen:
                    updatePcVbos();

                    //Je nach ender-Modus:
                    switch (mCurrentRendermode)
                    {
                        case ucSteering.RenderModeEnum.Simple:
                            renderSimple();
                            break;
                        case ucSteering.RenderModeEnum.Colormap:
                            renderColorMapping();
                            break;
                        case ucSteering.RenderModeEnum.Continuous:
                            renderContinuous();
                            break;
                        default:
                            throw new ArgumentException();
                    }

                    // Axes are drawn last in every mode so they lie on top of the plot.
                    renderAxis();
                }//if(mCsvDataset != null)
            }//lock(mCsvDatasetLock)
        }//render()

        /// <summary>
        /// Draws each axis twice, a 4-pixel black line then a 2-pixel white line over it, which
        /// gives white axes with a dark outline. Blending is turned off so the colours replace the
        /// plot pixels instead of adding to them, and is switched back on afterwards for the other
        /// passes.
        /// </summary>
        private void renderAxis()
        {
            GL.LineWidth(4.0f);
            GL.Disable(EnableCap.Blend);

            mAxisProg.bind();

            //Zahl der Axen holen:
            int dimLocation = mAxisProg.GetUniformLocation("axisCount");
            // The axis shader spreads mLastdimsel.Length axes across the view; one invoke point is
            // drawn per axis.
            GL.Uniform1(dimLocation, mLastdimsel.Length);

            //Axen-Farbe übergeben:
            int colorLocation = mAxisProg.GetUniformLocation("axisColor");

            //schwarzen Kontur-Plot zeichnen:
            GL.Uniform4(colorLocation, 0.0f, 0.0f, 0.0f, 1.0f);
            mContinuousPcPlotGeometryInvokeVbo.activate();
            mContinuousPcPlotGeometryInvokeVbo.draw(0, mLastdimsel.Length);
            mContinuousPcPlotGeometryInvokeVbo.disable();

            //weißen Mittel-Plot zeichnen:
            GL.LineWidth(2.0f);
            GL.Uniform4(colorLocation, 1.0f, 1.0f, 1.0f, 1.0f);
            mContinuousPcPlotGeometryInvokeVbo.activate();
            mContinuousPcPlotGeometryInvokeVbo.draw(0, mLastdimsel.Length);
            mContinuousPcPlotGeometryInvokeVbo.disable();

            mAxisProg.unbind();

            GL.Enable(EnableCap.Blend);
            GL.LineWidth(1.0f);
        }//renderAxis()

        /// <summary>
        /// Draws each adjacent axis pair's line segments to the currently bound framebuffer, which
        /// is the screen in simple mode and the density FBO in colormap mode. Both ends start
        /// scaled by the global min/max of all selected dimensions; with local scaling each pair's
        /// ends get the min/max of their own dimensions.
        /// </summary>
        private void renderSimple()
        {
            //Shader binden, der die geladenen VBOs plottet:
            mBasicPcPlotProg.bind();

            //Min/Max bestimmen:
            float minY = mCsvDataset.getGlobalMinimum(mLastdimsel);
            float maxY = mCsvDataset.getGlobalMaximum(mLastdimsel);

            //bestimme Transformationsparameter-Uniformlocations:
            int y0MinLocation = mBasicPcPlotProg.GetUniformLocation("y0Min");
            int y0MaxLocation = mBasicPcPlotProg.GetUniformLocation("y0Max");
            int y1MinLocation = mBasicPcPlotProg.GetUniformLocation("y1Min");
            int y1MaxLocation = mBasicPcPlotProg.GetUniformLocation("y1Max");

            //setze initiale Werte oben+unten gleich Global Max/Min:
            GL.Uniform1(y0MinLocation, minY);
            GL.Uniform1(y0MaxLocation, maxY);
            GL.Uniform1(y1MinLocation, minY);
            GL.Uniform1(y1MaxLocation, maxY);

            //bestimme Counter-Location, übergebe Axis-Zahl:
            int dimLocation = mBasicPcPlotProg.GetUniformLocation("axisCount");
            GL.Uniform1(dimLocation, mLastdimsel.Length);
            int currAxisIndexLocation = mBasicPcPlotProg.GetUniformLocation("currentAxisIndex");

            //Plotten, gleichzeitig Counter setzen und ggf. Transformationen anpassen:
            int index = 0;
            // mBasicPcVbos holds one buffer per adjacent pair, mLastdimsel.Length - 1 in all, so
            // index + 1 below stays within mLastdimsel.
            foreach (PrimitiveData pdata in mBasicPcVbos)
            {
                GL.Uniform1(currAxisIndexLocation, index);
                if (mUseLocalTrans)
                {
                    GL.Uniform1(y0MinLocation, mCsvDataset.getMinimum(mLastdimsel[index]));
                    GL.Uniform1(y0MaxLocation, mCsvDataset.getMaximum(mLastdimsel[index]));
                    GL.Uniform1(y1MinLocation, mCsvDataset.getMinimum(mLastdimsel[index + 1]));
                    GL.Uniform1(y1MaxLocation, mCsvDataset.getMaximum(mLastdimsel[index + 1]));
                }
                pdata.activate();
                pdata.draw(0);
                pdata.disable();
                index++;
            }//foreach pdata in mBasicPcVbos

            mBasicPcPlotProg.unbind();
        }//renderSimple()

        /// <summary>
        /// Renders the simple plot with wider lines into the density FBO, where additive blending
        /// turns overlaps into brightness, then maps that image through the active colormap onto
        /// the screen.
        /// </summary>
        private void renderColorMapping()
        {
            GL.LineWidth(mColorMappingLineWidth);

            //bestimme Counting-Plot in FBO:
            mDensityPcPlotFbo.bindClear();
            renderSimple();
            mDensityPcPlotFbo.unbind();

            //Color-Mapping auf Ergebnis anwenden:
            applyColorMapping(mDensityPcPlotTexture, mDensityMipmapGenerator);
            GL.LineWidth(1.0f);
        }//renderColorMapping()

        /// <summary>
        /// Draws _tex onto a full-screen quad through the colormap shader. Mipmaps are computed
        /// first, because the shader also receives the generator's max texture and max level, which
        /// it gets only after calcMipmaps. Sampler uniforms take the unit index, e.g. Texture4 -
        /// Texture0 = 4.
        /// </summary>
        private void applyColorMapping(GLTextureRgba2D _tex, MipmapGenerator _mmg)
        {
            //Mipmap der übergebenen Textur erstellen:
            _mmg.calcMipmaps();

            //sanity check:
            if (mActiveColormap == null) mActiveColormap = mGreyTexture;

            //Zeichne VBO mit Color-Mapping-Shader:
            mColorMappingProg.bind();

            //Transformations-Uniform Identität-Transform auf die Textur:
            int transLocation = mColorMappingProg.GetUniformLocation("scaleTrans");
            // Scale 1,1 and translation 0,0 map the texture onto the whole view unchanged.
            GL.Uniform4(transLocation, 1, new float[4] { 1, 1, 0, 0 });

            //bestimme Uniforms für Textur und binde Textur:
            _tex.bind();
            int texLocation = mColorMappingProg.GetUniformLocation("tex");
            GL.Uniform1(texLocation, _tex.getTextureUnit() - TextureUnit.Texture0);

            //bestimme Uniforms für Colormap-Textur und binde Colormap-Textur:
            mActiveColormap.bind();
            int colormapLocation = mColorMappingProg.GetUniformLocation("colormap");
            GL.Uniform1(colormapLocation, mActiveColormap.getTextureUnit() - TextureUnit.Texture0);

            //bestimme alle Uniforms für Max-Texture+ MaxLevel der Mipmap-Textur:
            GLTextureRgba2D maxTex = _mmg.getMaxTex();
            maxTex.bind();
            int maxTexUni = mColorMappingProg.GetUniformLocation("maxTex");
            GL.Uniform1(maxTexUni, maxTex.getTextureUnit() - TextureUnit.Texture0);
            float maxLevel = _mmg.getMaxLevel();
            int maxLevelUni = mColorMappingProg.GetUniformLocation("maxLevel");
            GL.Uniform1(maxLevelUni, maxLevel);

            //zeichne Bildschirm-Quad:
            mScreenQuadUvVbo.activate();
            mScreenQuadUvVbo.draw(0);
            mScreenQuadUvVbo.disable();

            //unbind all:
            mActiveColormap.unbind();
            maxTex.unbind();
            _tex.unbind();
            mColorMappingProg.unbind();
        }

        /// <summary>
        /// Three passes: per-pair density textures, the continuous plot drawn from them into its
        /// FBO, then the same colormap step as the counting mode.
        /// </summary>
        private void renderContinuous()
        {
            //Density-Texturen(Jointly Densities) pro Achsenpaar aktuallisieren:
            renderDensityTextures();

            //Pc-Plot der Dichte-Texturen analog zu counting rendern:
            renderContinuousPcPlot();

            applyColorMapping(mContinuousPcPlotTexture, mContinuousMipmapGenerator);
        }//renderContinuous()

        /// <summary>
        /// For axis pair i, draws the data points of dimensions i and i+1 as points into a small
        /// texture, scaled by global or, with local scaling, per-dimension min/max. Density FBO i
        /// and density buffer i are built together in initDensityTextures, so both lists always
        /// line up by index.
        /// </summary>
        private void renderDensityTextures()
        {
            //init
            mDensityTextureProg.bind();

            //übergib Minimum/Maximum uniforms:
            int minUniLoc1 = mDensityTextureProg.GetUniformLocation("minimum0");
            int maxUniLoc1 = mDensityTextureProg.GetUniformLocation("maximum0");
            int minUniLoc2 = mDensityTextureProg.GetUniformLocation("minimum1");
            int maxUniLoc2 = mDensityTextureProg.GetUniformLocation("maximum1");

            //Uniforms mit globalen min/max setzen:
            float minY = mCsvDataset.getGlobalMinimum(mLastdimsel);
            float maxY = mCsvDataset.getGlobalMaximum(mLastdimsel);
            GL.Uniform1(minUniLoc1, minY);
            GL.Uniform1(maxUniLoc1, maxY);
            GL.Uniform1(minUniLoc2, minY);
            GL.Uniform1(maxUniLoc2, maxY);

            //pro achsenpaar:
            int i = 0;
            foreach (GLFbo2D fbo in mDensityTextureFbos)
            {
                //binde vbo das achsenpaar, ggf. uniforms setzen:
                PrimitiveData vbo = mDensityTextureVbos.ElementAt(i);
                // The global uniforms set above stay valid in global mode; in local mode each pair
                // overwrites them with its own dimensions' ranges.
                if (mUseLocalTrans)
                {
                    GL.Uniform1(minUniLoc1, mCsvDataset.getMinimum(mLastdimsel[i]));
                    GL.Uniform1(maxUniLoc1, mCsvDataset.getMaximum(mLastdimsel[i]));
                    GL.Uniform1(minUniLoc2, mCsvDataset.getMinimum(mLastdimsel[i + 1]));
                    GL.Uniform1(maxUniLoc2, mCsvDataset.getMaximum(mLastdimsel[i + 1]));
                }

                //fbo binden + leeren
                fbo.bindClear();

                //VBO Daten auf Textur rendern und direkt lesen lassen als Textur:
                vbo.activate();
                vbo.draw(0);
                vbo.disable();

                //fbo freigeben:
                fbo.unbind();
                i++;
            }//foreach fbo in mDensityTexture
             
             //unbind shader:
            mDensityTextureProg.unbind();
        }//renderDensityTextures()

        /// <summary>
        /// Draws the continuous plot into its own FBO with wider lines: for each axis pair the
        /// density texture is bound and the invoke buffer's sampleCount^2 points go through the
        /// geometry shader, which gets the axis index and count to place the pair between its axes.
        /// </summary>
        private void renderContinuousPcPlot()
        {
            GL.LineWidth(mContinuousPcPlotLineWidth);

            //Bestimme Framebuffer:
            mContinuousPcPlotFbo.bindClear();

            //Shader zum pCP-Zeichnen einschalten:
            mContinuousPcPlotProg.bind();

            //Uniforms für Sample-Zahl und Achsen-Zahl übergeben:
            int sampleCountLocation = mContinuousPcPlotProg.GetUniformLocation("sampleCount");
            GL.Uniform1(sampleCountLocation, mDensityTexSampleCount);
            int axisCountLocation = mContinuousPcPlotProg.GetUniformLocation("axisCount");
            GL.Uniform1(axisCountLocation, mLastdimsel.Length);

            //Noise-Textur:
            mContinuousPcPlotNoiseTexture.bind();
            int noiseTexLocation = mContinuousPcPlotProg.GetUniformLocation("noiseTex");
            GL.Uniform1(noiseTexLocation, mContinuousPcPlotNoiseTexture.getTextureUnit() - TextureUnit.Texture0);
            

            //Plotten, gleichzeitig Counter setzen und ggf. Transformationen anpassen:
            int index = 0;
            foreach (GLFbo2D fbo in mDensityTextureFbos)
            {
                //Density-Textur mit int binden:
                GLTextureRgba2D tex = fbo.getColorAttachment();
                tex.bind();
                int texLocation = mContinuousPcPlotProg.GetUniformLocation("densityTex");
                GL.Uniform1(texLocation, tex.getTextureUnit() - TextureUnit.Texture0);

                //Index der Achse übergeben:
                int currAxisIndexLocation = mContinuousPcPlotProg.GetUniformLocation("currentAxisIndex");
                GL.Uniform1(currAxisIndexLocation, index);

                //Zeichne Geometrie:
                mContinuousPcPlotGeometryInvokeVbo.activate();
                mContinuousPcPlotGeometryInvokeVbo.draw(0);
                mContinuousPcPlotGeometryInvokeVbo.disable();

                //Textur-Fbo-Unbinden / Nächste Textur zuweisen
                tex.unbind();
                index++;
            }//foreach fbo in mDensityTextureFbos

            //Noise unbind:
            mContinuousPcPlotNoiseTexture.unbind();

            //cp-Plot Shader ausschalten:
            mContinuousPcPlotProg.unbind();

            //fbo freigeben:
            mContinuousPcPlotFbo.unbind();

            GL.LineWidth(1.0f);
        }//renderContinuousPcPlot()

        /// <summary>
        /// Rebuilds the per-pair vertex buffers and density textures only when the steering
        /// control's axis order differs from the last one, or after a load reset mLastdimsel to
        /// null. With n axes, n - 1 buffers are built, one per adjacent pair, e.g. order [2,0,5]
        /// gives pairs (2,0) and (0,5).
        /// </summary>
        private void updatePcVbos()
        {
            //Ausgewähltes Achsenpaar holen:
            int[] currentAxisSelection = ucSteering1.getOrderedDimSelection();

            //Falls nicht das gleiche: updaten:
            if (mLastdimsel == null || !mLastdimsel.SequenceEqual(currentAxisSelection))
            {
                //falls alte Vbos da: löschen:
                if (mBasicPcVbos != null)
                {
                    // Old GPU buffers are deleted before the list is replaced, so buffers from the
                    // previous order do not stay allocated.
                    foreach (PrimitiveData pdata in mBasicPcVbos)
                    {
                        pdata.delete();
                    }
                    mBasicPcVbos.Clear();
                }

                //Vbos erstellen:
                mBasicPcVbos = new System.Collections.Generic.List<PrimitiveData>();
                for (int i=0; i < currentAxisSelection.Length - 1; i++)
                {
                    float[] vboData = mCsvDataset.create2dProjDataDomain(currentAxisSelection[i], currentAxisSelection[i + 1]);
                    mBasicPcVbos.Add(new PrimitiveData(vboData, mBasicPcInfo));
                }//for i

                //Density-Texturen abhängig von neuem Laden anpassen:
                initDensityTextures(currentAxisSelection.Length);

                // Stored last, so a throw while building leaves mLastdimsel unchanged and the
                // rebuild runs again on the next render.
                mLastdimsel = currentAxisSelection;
            }//if(angeforderte Dims nicht geladen)
        }//updatePcVbos()

        /// <summary>
        /// Deletes the previous density FBOs, textures and buffers and builds nbrOfTexs - 1 new
        /// ones, one per adjacent axis pair. Depends on mBasicPcVbos already holding at least
        /// nbrOfTexs - 1 entries, as each new buffer is built on the matching pair's vertex buffer.
        /// </summary>
        private void initDensityTextures(int nbrOfTexs)
        {
            //falls noch Texturen/Fbos/Vbos geladen: löschen:
            if (mDensityTextureFbos != null)
            {
                foreach (GLFbo2D fbo in mDensityTextureFbos)
                {
                    fbo.delete();
                }
                mDensityTextureFbos.Clear();
            }
            if (mDensityTextures != null)
            {
                foreach (GLTextureRgba2D tex in mDensityTextures)
                {
                    tex.deleteTexture();
                }
                mDensityTextures.Clear();
            }
            if (mDensityTextureVbos != null)
            {
                foreach (PrimitiveData vbo in mDensityTextureVbos)
                {
                    vbo.delete(false);
                }
                mDensityTextureVbos.Clear();
            }

            //pro Achsenpaar neue Textur, Fbo+Gittergeometrie generieren:
            mDensityTextures = new System.Collections.Generic.List<GLTextureRgba2D>();
            mDensityTextureFbos = new System.Collections.Generic.List<GLFbo2D>();
            mDensityTextureVbos = new System.Collections.Generic.List<PrimitiveData>();
            for (int i = 0; i < nbrOfTexs - 1; i++)
            {
                //Textur erstellen + Filtermode je nach mUseBilinearSigma:
                GLTextureRgba2D tex = new GLTextureRgba2D("dt" + i, mDensityTextureResolution, mDensityTextureResolution, TextureUnit.Texture1);
                mDensityTextures.Add(tex);
                if (!mUseBilinearSigma) tex.setNearestFiltering();
                mDensityTextureFbos.Add(new GLFbo2D(tex));

                //VBO mit Vertices des Gitters erstellen + in globale Liste adden:
                mDensityTextureVbos.Add(new PrimitiveData(mBasicPcVbos.ElementAt(i).getVertexVbo(), mDensityTextureInfo, true));
            }//for i
        }//initDensityTextures(_)
        #endregion

        private void SetupViewPort()
        {
            int w = glControl1.Width;
            int h = glControl1.Height;
            GL.Viewport(0, 0, w, h);
        }//SetupViewPort()

        /// <summary>
        /// Ties line widths to the control height so the plot keeps its look when resized, never
        /// below one pixel, e.g. height 50 gives 0.5, raised to 1.0.
        /// </summary>
        private void updateLineWidth()
        {
            //Steuer-Parameter für Breite der Linien beim Rendern:
            int height = glControl1.Height;
            mColorMappingLineWidth = Math.Max(1.0f, height * COLORMAPPING_LINE_SCALE);
            mContinuousPcPlotLineWidth = Math.Max(1.0f, height * CONTINUOUS_PCPLOT_LINE_SCALE);
        }//updateLineWidth()

        /// <summary>
        /// Keeps viewport, line widths and FBO sizes matched to the control. The null checks cover
        /// a Resize that arrives before glControl1_Load has built the FBO list and mipmap
        /// generators.
        /// </summary>
        private void glControl1_Resize(object sender, EventArgs e)
        {
            //Viewport anpassen:
            SetupViewPort();

            //Linienbreite anpassen, sonst sind Linien nicht skalierungsinvariant
            updateLineWidth();

            //Auflösung der fbos anpassen:
            if (mAutoResizeFbos != null)
            {
                foreach (GLFbo2D fbo in mAutoResizeFbos)
                {
                    fbo.resize((uint)glControl1.Width, (uint)glControl1.Height);
                }
            }
            // Generators are resized after the FBO textures they were built on have been resized.
            if (mDensityMipmapGenerator != null) mDensityMipmapGenerator.resize();
            if (mContinuousMipmapGenerator != null) mContinuousMipmapGenerator.resize();

            //neu rendern:
            glControl1.Invalidate();

        }//glControl1_Resize

        /// <summary>
        /// Opens a single-file dialog; an empty file name (dialog cancelled) leaves the current
        /// dataset in place.
        /// </summary>
        private void mitLoadDs_Click(object sender, EventArgs e)
        {
            //Dateiauswahl-Dialog öffnen:
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
            ofd.Filter = "Comma separate values (*.csv)|*.csv|Alle files (*.*)|*.*";
            ofd.ShowDialog();

            //Falls Datei ausgewählt wurde, laden:
            if (String.IsNullOrEmpty(ofd.FileName)) return;

            //Auf Datensatz Lock aufmachen, dann laden:
            lock (mCsvDatasetLock)
            {
                // Loading and the mLastdimsel reset happen under the lock, so a render sees either
                // the old dataset with its buffers or the new one with a forced rebuild.
                mCsvDataset = new PcCsvDataset(ofd.FileName);

                //Dims in Steering-UControl hochladen:
                ucSteering1.setDimensions(mCsvDataset);

                //alten order-selection-reset:
                mLastdimsel = null;
            }//lock(mCsvDatasetLock)

            //neu rendern:
            glControl1.Invalidate();
        }

        private void miQuit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }//miQuit_Click(_,_)
        
        /// <summary>
        /// Draws a texture onto the full-screen quad with scale and translation given as one vec4
        /// and a chosen mipmap level. It is public, so the MipmapGenerator instances, which receive
        /// this form in their constructor, can draw through it.
        /// </summary>
        public void drawScreenQuad(GLTextureRgba2D _tex, float _xScale = 1.0f, float _yScale = 1.0f, float _xTrans = 0.0f, float _yTrans = 0.0f, int _level=0)
        {
            //Zeichne VBO mit Textur-Shader:
            mScreenQuadTex2dProg.bind();

            //Transformations-Uniform
            int transLocation = mScreenQuadTex2dProg.GetUniformLocation("scaleTrans");
            GL.Uniform4(transLocation, 1, new float[4] { _xScale, _yScale, _xTrans, _yTrans });

            //bestimme Uniforms für Textur und binde Textur:
            _tex.bind();
            int texLocation = mScreenQuadTex2dProg.GetUniformLocation("tex");
            GL.Uniform1(texLocation, _tex.getTextureUnit() - TextureUnit.Texture0);

            //Mipmap-Level-Uniform übergeben:
            int levelLocation = mScreenQuadTex2dProg.GetUniformLocation("level");
            GL.Uniform1(levelLocation, _level);

            //zeichne Bildschirm-Quad:
            drawScreenQuadGeometry();

            //unbind all:
            _tex.unbind();
            mScreenQuadTex2dProg.unbind();
        }//drawScreenQuad(_, ...)

        /// <summary>
        /// Draws only the quad geometry with whatever program and textures the caller has bound.
        /// </summary>
        public void drawScreenQuadGeometry()
        {
            mScreenQuadUvVbo.activate();
            mScreenQuadUvVbo.draw(0);
            mScreenQuadUvVbo.disable();
        }//drawScreenQuadGeometry

        /// <summary>
        /// Replaces the max and min labels above and below each axis on every call, so they follow
        /// the current order and control size. Labels are removed from Controls and disposed before
        /// new ones are made, otherwise each paint would leave more labels behind.
        /// </summary>
        private void updateScaleLabels()
        {
            //PcDataset auf jeden Fall sperren:
            lock (mCsvDatasetLock)
            {
                if (mCsvDataset == null) return;

                //ObereKoordinaten des GLControls bestimmen:
                int glControlX = glControl1.Location.X;
                int glControlY = glControl1.Location.Y;
                int glControlWidth = glControl1.Width;
                int glControlHeight = glControl1.Height;
                int labelWidth = 70;
                int labelHeight = 20;

                //Existierende Labels löschen:
                foreach (Label lbl in mLabelsUpper)
                {
                    this.Controls.Remove(lbl);
                    lbl.Dispose();
                }
                foreach (Label lbl in mLabelsLower)
                {
                    this.Controls.Remove(lbl);
                    lbl.Dispose();
                }
                mLabelsUpper.Clear();
                mLabelsLower.Clear();

                //falls zuwenig Achsen: returnen:
                if (mLastdimsel.Length < 2) return;

                //Labels neu erstellen:
                for (int i = 0; i < mLastdimsel.Length; i++)
                {
                    //Create Upper Label:
                    Label upperLabel = new Label();
                    upperLabel.Width = labelWidth;
                    upperLabel.Height = labelHeight;
                    upperLabel.Text = mCsvDataset.getMaximum(mLastdimsel[i]).ToString("0.00");
                    upperLabel.TextAlign = ContentAlignment.BottomCenter;
                    // Axis i sits at width * i / (n - 1) in integer pixels, and half the label
                    // width is taken off to centre it, e.g. X 32, width 465, n 4, i 1: 32 - 35 +
                    // 155 = 152; the upper label ends at the control's top edge.
                    upperLabel.Location = new System.Drawing.Point(glControlX - labelWidth / 2 + glControlWidth * i / (mLastdimsel.Length - 1), glControlY - upperLabel.Height);
                    mLabelsUpper.Add(upperLabel);
                    this.Controls.Add(upperLabel);

                    //Create Lower Label:
                    Label lowerLabel = new Label();
                    lowerLabel.Width = labelWidth;
                    lowerLabel.Height = labelHeight;
                    lowerLabel.Text = mCsvDataset.getMinimum(mLastdimsel[i]).ToString("0.00");
                    lowerLabel.TextAlign = ContentAlignment.TopCenter;
                    // Same x as the upper label; the lower label begins right at the control's
                    // bottom edge.
                    lowerLabel.Location = new System.Drawing.Point(glControlX - labelWidth / 2 + glControlWidth * i / (mLastdimsel.Length - 1), glControlY + glControlHeight);
                    mLabelsLower.Add(lowerLabel);
                    this.Controls.Add(lowerLabel);
                }//for i in lastdimsel
            }//lock(mCsvDatasetLock)
        }//updateScaleLabels()
    }
}
