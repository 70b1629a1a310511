namespace RALDARA
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///  true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            glControl1 = new OpenTK.GLControl();
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mitLoadDs = new System.Windows.Forms.ToolStripMenuItem();
            miQuit = new System.Windows.Forms.ToolStripMenuItem();
            ucSteering1 = new ucSteering();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // glControl1
            // 
            glControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            glControl1.BackColor = System.Drawing.Color.Black;
            glControl1.Location = new System.Drawing.Point(32, 40);
            glControl1.Name = "glControl1";
            glControl1.Size = new System.Drawing.Size(465, 457);
            glControl1.TabIndex = 0;
            glControl1.VSync = false;
            glControl1.Load += glControl1_Load;
            glControl1.Paint += glControl1_Paint;
            glControl1.Resize += glControl1_Resize;
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileToolStripMenuItem });
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(805, 24);
            menuStrip1.TabIndex = 2;
            menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mitLoadDs, miQuit });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            fileToolStripMenuItem.Text = "File";
            // 
            // mitLoadDs
            // 
            mitLoadDs.Name = "mitLoadDs";
            mitLoadDs.Size = new System.Drawing.Size(148, 22);
            mitLoadDs.Text = "Load dataset";
            mitLoadDs.Click += mitLoadDs_Click;
            // 
            // miQuit
            // 
            miQuit.Name = "miQuit";
            miQuit.Size = new System.Drawing.Size(148, 22);
            miQuit.Text = "Quit";
            miQuit.Click += miQuit_Click;
            // 
            // ucSteering1
            // 
            ucSteering1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ucSteering1.Location = new System.Drawing.Point(533, 27);
            ucSteering1.Name = "ucSteering1";
            ucSteering1.Size = new System.Drawing.Size(260, 477);
            ucSteering1.TabIndex = 1;
            // 
            // Form1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(805, 516);
            Controls.Add(ucSteering1);
            Controls.Add(glControl1);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            Name = "Form1";
            Text = "TALSALIA";
            Load += Form1_Load;
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mitLoadDs;
        private System.Windows.Forms.ToolStripMenuItem miQuit;
        private ucSteering ucSteering1;

        #endregion

        private OpenTK.GLControl glControl1;
        private PrimitiveDataInfo mScreenQuadUvInfo;
        private PrimitiveData mScreenQuadUvVbo;
        private GLProgram mScreenQuadTex2dProg;
        private PrimitiveDataInfo mBasicPcInfo;
        private System.Collections.Generic.List<PrimitiveData> mBasicPcVbos;
        private GLProgram mBasicPcPlotProg;
        private GLTextureRgba2D mDensityPcPlotTexture;
        private GLFbo2D mDensityPcPlotFbo;
        private GLTextureRgba1D mGreyTexture;
        private GLTextureRgba1D mHeatTexture;
        private GLTextureRgba1D mRainbowTexture;
        private GLProgram mColorMappingProg;
        private GLProgram mDensityTextureProg;
        private uint mDensityTextureResolution;
        private System.Collections.Generic.List<GLTextureRgba2D> mDensityTextures;
        private System.Collections.Generic.List<GLFbo2D> mDensityTextureFbos;
        private PrimitiveDataInfo mDensityTextureInfo;
        private System.Collections.Generic.List<PrimitiveData> mDensityTextureVbos;
        private int mDensityTexSampleCount;
        private PrimitiveDataInfo mContinuousPcPlotInfo;
        private PrimitiveData mContinuousPcPlotGeometryInvokeVbo;
        private GLTextureRgba2D mContinuousPcPlotTexture;
        private GLFbo2D mContinuousPcPlotFbo;
        private GLProgram mContinuousPcPlotProg;
        private GLTextureRgba2D mContinuousPcPlotNoiseTexture;
        private MipmapGenerator mDensityMipmapGenerator;
        private MipmapGenerator mContinuousMipmapGenerator;
        private GLProgram mMipmapGeneratorProg;
        private GLProgram mAxisProg;
        private System.Collections.Generic.List<GLFbo2D> mAutoResizeFbos;
    }
}
