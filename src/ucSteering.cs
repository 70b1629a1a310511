/*
 * A panel for choosing and ordering the dataset's dimensions and picking how the plot is rendered;
 * it reports each change through events. setDimensions fills the checked list and mDimIndices side
 * by side, the Up/Down buttons move an entry in both at once, and getOrderedDimSelection walks
 * them together. The two lists must therefore keep the same length and order. The other handlers
 * turn radio button, numeric box and check box changes into typed event arguments, and an event is
 * raised only if it has a subscriber.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RALDARA
{
    public partial class ucSteering : UserControl
    {
        public enum RenderModeEnum { Simple, Colormap, Continuous }
        public enum ColormapEnum { Gray, Heat, Rainbow }

        public class RenderModeEventargs : EventArgs
        {
            private RenderModeEnum mRenderMode;
            public RenderModeEventargs(RenderModeEnum _renderMode) { mRenderMode = _renderMode; }
            public RenderModeEnum getRenderMode() { return mRenderMode; }
        }

        public class ColormapEventargs : EventArgs
        {
            private ColormapEnum mColormap;
            public ColormapEventargs(ColormapEnum _colormap) { mColormap = _colormap; }
            public ColormapEnum getColormap() { return mColormap; }
        }

        /// <summary>
        /// Every change to any one continuous setting reports the current values of all three.
        /// </summary>
        public class ContinuousParsEventargs : EventArgs
        {
            private int mSigmaWidth;
            private int mSamplingPrec;
            private bool mUseBilinear;
            public ContinuousParsEventargs(int _sigmaWidth, int _samplingPrec, bool _useBilinear)
            {
                mSigmaWidth = _sigmaWidth;
                mSamplingPrec = _samplingPrec;
                mUseBilinear = _useBilinear;
            }
            public int getSigmaWidth() { return mSigmaWidth; }
            public int getSamplingPrec() { return mSamplingPrec; }
            public bool getUseBilinear() { return mUseBilinear; }
        }

        public class TransformParsEventargs : EventArgs
        {
            private bool mLocalTransform;
            public TransformParsEventargs(bool _localTransform) { mLocalTransform = _localTransform; }
            public bool getLocalTransform() { return mLocalTransform; }
        }

        /// <summary>
        /// This event carries no data, so subscribers read the new order and selection through
        /// getOrderedDimSelection.
        /// </summary>
        public event EventHandler DimensionOrderChanged;
        public event EventHandler<RenderModeEventargs> RenderModeChanged;
        public event EventHandler<ColormapEventargs> ColormapChanged;
        public event EventHandler<ContinuousParsEventargs> ContinuousParsChanged;
        public event EventHandler<TransformParsEventargs> TransformParsChanged;

        //Datensatz-Indizes der Einträge in clbDimensions, in Listenreihenfolge:
        private List<int> mDimIndices = new List<int>();

        public ucSteering()
        {
            InitializeComponent();
        }

        /// <summary>
        /// listet die Dimensionen des Datensatzes, alle ausgewählt, in Dateireihenfolge
        /// </summary>
        public void setDimensions(PcCsvDataset _dataset)
        {
            // Both lists are cleared together so that no stale dataset index stays paired with a
            // new entry.
            clbDimensions.Items.Clear();
            mDimIndices.Clear();
            String[] titles = _dataset.getDimensionTitles();
            clbDimensions.BeginUpdate();
            for (int i = 0; i < titles.Length; i++)
            {
                mDimIndices.Add(i);
                clbDimensions.Items.Add(titles[i], true);
            }
            clbDimensions.EndUpdate();
        }//setDimensions(_)

        /// <summary>
        /// liefert die Datensatz-Indizes der ausgewählten Dimensionen in Listenreihenfolge
        /// </summary>
        public int[] getOrderedDimSelection()
        {
            // With titles a, b, c, after c is moved to the top and b is unchecked, the list is c,
            // a, b and mDimIndices is {2, 0, 1}, so the result is {2, 0}. An empty list gives an
            // empty array.
            List<int> selection = new List<int>();
            for (int i = 0; i < clbDimensions.Items.Count; i++)
            {
                if (clbDimensions.GetItemChecked(i)) selection.Add(mDimIndices[i]);
            }
            return selection.ToArray();
        }//getOrderedDimSelection()

        private void moveSelectedDimension(int _step)
        {
            int from = clbDimensions.SelectedIndex;
            int to = from + _step;
            // SelectedIndex is -1 when nothing is selected. Moves past either end, or with no
            // selection, are ignored without raising the event.
            if (from < 0 || to < 0 || to >= clbDimensions.Items.Count) return;

            //Eintrag samt Haken und Datensatz-Index verschieben:
            object item = clbDimensions.Items[from];
            // The check state and dataset index are saved before RemoveAt drops the entry.
            // SetItemChecked then restores the check on the reinserted entry.
            bool isChecked = clbDimensions.GetItemChecked(from);
            int dimIndex = mDimIndices[from];
            clbDimensions.Items.RemoveAt(from);
            mDimIndices.RemoveAt(from);
            clbDimensions.Items.Insert(to, item);
            mDimIndices.Insert(to, dimIndex);
            clbDimensions.SetItemChecked(to, isChecked);
            // Selecting the moved entry again lets repeated Up or Down clicks keep moving the same
            // dimension.
            clbDimensions.SelectedIndex = to;

            if (DimensionOrderChanged != null) DimensionOrderChanged(this, EventArgs.Empty);
        }//moveSelectedDimension(_)

        private void btnUp_Click(object sender, EventArgs e)
        {
            moveSelectedDimension(-1);
        }//btnUp_Click(_,_)

        private void btnDown_Click(object sender, EventArgs e)
        {
            moveSelectedDimension(1);
        }//btnDown_Click(_,_)

        private void clbDimensions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //ItemCheck kommt vor der Änderung: erst danach melden
            BeginInvoke(new Action(() => { if (DimensionOrderChanged != null) DimensionOrderChanged(this, EventArgs.Empty); }));
        }//clbDimensions_ItemCheck(_,_)

        private void rbRenderMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // Switching radio buttons in a group raises CheckedChanged for both the old and the
            // new button; only the newly checked one is reported.
            if (!rb.Checked || RenderModeChanged == null) return;
            // Any sender other than rbColormap or rbContinuous, which here means rbSimple, is
            // reported as Simple.
            RenderModeEnum mode = rb == rbColormap ? RenderModeEnum.Colormap : rb == rbContinuous ? RenderModeEnum.Continuous : RenderModeEnum.Simple;
            RenderModeChanged(this, new RenderModeEventargs(mode));
        }//rbRenderMode_CheckedChanged(_,_)

        private void rbColormap_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (!rb.Checked || ColormapChanged == null) return;
            // Any sender other than rbHeat or rbRainbow, which here means rbGray, is reported as
            // Gray.
            ColormapEnum colormap = rb == rbHeat ? ColormapEnum.Heat : rb == rbRainbow ? ColormapEnum.Rainbow : ColormapEnum.Gray;
            ColormapChanged(this, new ColormapEventargs(colormap));
        }//rbColormap_CheckedChanged(_,_)

        private void continuousPars_Changed(object sender, EventArgs e)
        {
            // One handler serves all three controls and always reads every current value. The
            // designer limits the boxes to 1–512 and 16–512, so the int casts stay in range.
            if (ContinuousParsChanged != null)
                ContinuousParsChanged(this, new ContinuousParsEventargs((int)nudSigmaWidth.Value, (int)nudSamplingPrec.Value, cbBilinear.Checked));
        }//continuousPars_Changed(_,_)

        private void cbLocalTransform_CheckedChanged(object sender, EventArgs e)
        {
            // Forwards the current state of the local-transform check box.
            if (TransformParsChanged != null)
                TransformParsChanged(this, new TransformParsEventargs(cbLocalTransform.Checked));
        }//cbLocalTransform_CheckedChanged(_,_)
    }
}
