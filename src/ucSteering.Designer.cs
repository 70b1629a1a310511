namespace RALDARA
{
    partial class ucSteering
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

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            gbDimensions = new System.Windows.Forms.GroupBox();
            clbDimensions = new System.Windows.Forms.CheckedListBox();
            btnUp = new System.Windows.Forms.Button();
            btnDown = new System.Windows.Forms.Button();
            gbRenderMode = new System.Windows.Forms.GroupBox();
            rbSimple = new System.Windows.Forms.RadioButton();
            rbColormap = new System.Windows.Forms.RadioButton();
            rbContinuous = new System.Windows.Forms.RadioButton();
            gbColormap = new System.Windows.Forms.GroupBox();
            rbGray = new System.Windows.Forms.RadioButton();
            rbHeat = new System.Windows.Forms.RadioButton();
            rbRainbow = new System.Windows.Forms.RadioButton();
            gbContinuous = new System.Windows.Forms.GroupBox();
            lblSigmaWidth = new System.Windows.Forms.Label();
            nudSigmaWidth = new System.Windows.Forms.NumericUpDown();
            lblSamplingPrec = new System.Windows.Forms.Label();
            nudSamplingPrec = new System.Windows.Forms.NumericUpDown();
            cbBilinear = new System.Windows.Forms.CheckBox();
            cbLocalTransform = new System.Windows.Forms.CheckBox();
            gbDimensions.SuspendLayout();
            gbRenderMode.SuspendLayout();
            gbColormap.SuspendLayout();
            gbContinuous.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudSigmaWidth).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudSamplingPrec).BeginInit();
            SuspendLayout();
            // 
            // gbDimensions
            // 
            gbDimensions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbDimensions.Controls.Add(clbDimensions);
            gbDimensions.Controls.Add(btnUp);
            gbDimensions.Controls.Add(btnDown);
            gbDimensions.Location = new System.Drawing.Point(3, 3);
            gbDimensions.Name = "gbDimensions";
            gbDimensions.Size = new System.Drawing.Size(254, 200);
            gbDimensions.Text = "Dimensions";
            // 
            // clbDimensions
            // 
            clbDimensions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            clbDimensions.CheckOnClick = true;
            clbDimensions.Location = new System.Drawing.Point(6, 19);
            clbDimensions.Name = "clbDimensions";
            clbDimensions.Size = new System.Drawing.Size(180, 169);
            clbDimensions.ItemCheck += clbDimensions_ItemCheck;
            // 
            // btnUp
            // 
            btnUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnUp.Location = new System.Drawing.Point(192, 19);
            btnUp.Name = "btnUp";
            btnUp.Size = new System.Drawing.Size(56, 23);
            btnUp.Text = "Up";
            btnUp.Click += btnUp_Click;
            // 
            // btnDown
            // 
            btnDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnDown.Location = new System.Drawing.Point(192, 48);
            btnDown.Name = "btnDown";
            btnDown.Size = new System.Drawing.Size(56, 23);
            btnDown.Text = "Down";
            btnDown.Click += btnDown_Click;
            // 
            // gbRenderMode
            // 
            gbRenderMode.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            gbRenderMode.Controls.Add(rbSimple);
            gbRenderMode.Controls.Add(rbColormap);
            gbRenderMode.Controls.Add(rbContinuous);
            gbRenderMode.Location = new System.Drawing.Point(3, 209);
            gbRenderMode.Name = "gbRenderMode";
            gbRenderMode.Size = new System.Drawing.Size(124, 90);
            gbRenderMode.Text = "Render mode";
            // 
            // rbSimple
            // 
            rbSimple.Checked = true;
            rbSimple.Location = new System.Drawing.Point(6, 19);
            rbSimple.Name = "rbSimple";
            rbSimple.Size = new System.Drawing.Size(110, 20);
            rbSimple.Text = "Simple";
            rbSimple.CheckedChanged += rbRenderMode_CheckedChanged;
            // 
            // rbColormap
            // 
            rbColormap.Location = new System.Drawing.Point(6, 42);
            rbColormap.Name = "rbColormap";
            rbColormap.Size = new System.Drawing.Size(110, 20);
            rbColormap.Text = "Colormap";
            rbColormap.CheckedChanged += rbRenderMode_CheckedChanged;
            // 
            // rbContinuous
            // 
            rbContinuous.Location = new System.Drawing.Point(6, 65);
            rbContinuous.Name = "rbContinuous";
            rbContinuous.Size = new System.Drawing.Size(110, 20);
            rbContinuous.Text = "Continuous";
            rbContinuous.CheckedChanged += rbRenderMode_CheckedChanged;
            // 
            // gbColormap
            // 
            gbColormap.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            gbColormap.Controls.Add(rbGray);
            gbColormap.Controls.Add(rbHeat);
            gbColormap.Controls.Add(rbRainbow);
            gbColormap.Location = new System.Drawing.Point(133, 209);
            gbColormap.Name = "gbColormap";
            gbColormap.Size = new System.Drawing.Size(124, 90);
            gbColormap.Text = "Colormap";
            // 
            // rbGray
            // 
            rbGray.Checked = true;
            rbGray.Location = new System.Drawing.Point(6, 19);
            rbGray.Name = "rbGray";
            rbGray.Size = new System.Drawing.Size(110, 20);
            rbGray.Text = "Gray";
            rbGray.CheckedChanged += rbColormap_CheckedChanged;
            // 
            // rbHeat
            // 
            rbHeat.Location = new System.Drawing.Point(6, 42);
            rbHeat.Name = "rbHeat";
            rbHeat.Size = new System.Drawing.Size(110, 20);
            rbHeat.Text = "Heat";
            rbHeat.CheckedChanged += rbColormap_CheckedChanged;
            // 
            // rbRainbow
            // 
            rbRainbow.Location = new System.Drawing.Point(6, 65);
            rbRainbow.Name = "rbRainbow";
            rbRainbow.Size = new System.Drawing.Size(110, 20);
            rbRainbow.Text = "Rainbow";
            rbRainbow.CheckedChanged += rbColormap_CheckedChanged;
            // 
            // gbContinuous
            // 
            gbContinuous.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            gbContinuous.Controls.Add(lblSigmaWidth);
            gbContinuous.Controls.Add(nudSigmaWidth);
            gbContinuous.Controls.Add(lblSamplingPrec);
            gbContinuous.Controls.Add(nudSamplingPrec);
            gbContinuous.Controls.Add(cbBilinear);
            gbContinuous.Location = new System.Drawing.Point(3, 305);
            gbContinuous.Name = "gbContinuous";
            gbContinuous.Size = new System.Drawing.Size(254, 100);
            gbContinuous.Text = "Continuous";
            // 
            // lblSigmaWidth
            // 
            lblSigmaWidth.Location = new System.Drawing.Point(6, 21);
            lblSigmaWidth.Name = "lblSigmaWidth";
            lblSigmaWidth.Size = new System.Drawing.Size(120, 20);
            lblSigmaWidth.Text = "Sigma width";
            // 
            // nudSigmaWidth
            // 
            nudSigmaWidth.Location = new System.Drawing.Point(130, 19);
            nudSigmaWidth.Maximum = 512;
            nudSigmaWidth.Minimum = 1;
            nudSigmaWidth.Name = "nudSigmaWidth";
            nudSigmaWidth.Size = new System.Drawing.Size(80, 20);
            nudSigmaWidth.Value = 16;
            nudSigmaWidth.ValueChanged += continuousPars_Changed;
            // 
            // lblSamplingPrec
            // 
            lblSamplingPrec.Location = new System.Drawing.Point(6, 47);
            lblSamplingPrec.Name = "lblSamplingPrec";
            lblSamplingPrec.Size = new System.Drawing.Size(120, 20);
            lblSamplingPrec.Text = "Sampling precision";
            // 
            // nudSamplingPrec
            // 
            nudSamplingPrec.Location = new System.Drawing.Point(130, 45);
            nudSamplingPrec.Maximum = 512;
            nudSamplingPrec.Minimum = 16;
            nudSamplingPrec.Name = "nudSamplingPrec";
            nudSamplingPrec.Size = new System.Drawing.Size(80, 20);
            nudSamplingPrec.Value = 128;
            nudSamplingPrec.ValueChanged += continuousPars_Changed;
            // 
            // cbBilinear
            // 
            cbBilinear.Checked = true;
            cbBilinear.Location = new System.Drawing.Point(6, 71);
            cbBilinear.Name = "cbBilinear";
            cbBilinear.Size = new System.Drawing.Size(200, 20);
            cbBilinear.Text = "Bilinear filtering";
            cbBilinear.CheckedChanged += continuousPars_Changed;
            // 
            // cbLocalTransform
            // 
            cbLocalTransform.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbLocalTransform.Location = new System.Drawing.Point(9, 411);
            cbLocalTransform.Name = "cbLocalTransform";
            cbLocalTransform.Size = new System.Drawing.Size(200, 20);
            cbLocalTransform.Text = "Local transform";
            cbLocalTransform.CheckedChanged += cbLocalTransform_CheckedChanged;
            // 
            // ucSteering
            // 
            Controls.Add(gbDimensions);
            Controls.Add(gbRenderMode);
            Controls.Add(gbColormap);
            Controls.Add(gbContinuous);
            Controls.Add(cbLocalTransform);
            Name = "ucSteering";
            Size = new System.Drawing.Size(260, 477);
            gbDimensions.ResumeLayout(false);
            gbRenderMode.ResumeLayout(false);
            gbColormap.ResumeLayout(false);
            gbContinuous.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)nudSigmaWidth).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudSamplingPrec).EndInit();
            ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbDimensions;
        private System.Windows.Forms.CheckedListBox clbDimensions;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.GroupBox gbRenderMode;
        private System.Windows.Forms.RadioButton rbSimple;
        private System.Windows.Forms.RadioButton rbColormap;
        private System.Windows.Forms.RadioButton rbContinuous;
        private System.Windows.Forms.GroupBox gbColormap;
        private System.Windows.Forms.RadioButton rbGray;
        private System.Windows.Forms.RadioButton rbHeat;
        private System.Windows.Forms.RadioButton rbRainbow;
        private System.Windows.Forms.GroupBox gbContinuous;
        private System.Windows.Forms.Label lblSigmaWidth;
        private System.Windows.Forms.NumericUpDown nudSigmaWidth;
        private System.Windows.Forms.Label lblSamplingPrec;
        private System.Windows.Forms.NumericUpDown nudSamplingPrec;
        private System.Windows.Forms.CheckBox cbBilinear;
        private System.Windows.Forms.CheckBox cbLocalTransform;
    }
}
