using System;
using System.Windows.Forms;

using C1.Win.C1Ribbon;
using C1.Win.C1Command;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

using NorleRio.Orion.UI;
using UIOperatorTablet = NorleRio.Orion.UIOperatorTablet;
using UIRESTApiServer = NorleRio.Orion.UIRESTApiServer;
using Model = NorleRio.Orion.Model;
using AutoDataServerUI = NorleRio.Orion.UIAutoDataServer;
using DbMessageServerUI = NorleRio.Orion.UIDbMessageServer;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        #region >>>>>>>>>>>>>>> Ribbon Zoom Tab <<<<<<<<<<<<<<
        // tab zoom item has no settings; tab zoom items will respond in current msgeditor

        #region >>>>>>>>>>>>>> WholeLayoutView <<<<<<<<<<<<<

        private void ribbonButton_WholeLayoutView_Click(object sender, EventArgs e)
        {
            ribbonButton_ZoomTo_WholeLayoutView_Click(sender, e);
        }

        #endregion

        #region >>>>>>>>>>>>>>>> ZoomFactor <<<<<<<<<<<<<<<<

        private void ribbonTrackBar_ZoomFactor_ValueChanged(object sender, EventArgs e)
        {
            // The flag stops the write to the editor zoom below from coming back through a ribbon
            // refresh and stepping the zoom a second time.
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm messageEditor = GetCurrentMessageEditor();
                // The editor's current zoom, not the old slider position, is the reference for
                // deciding whether this change was a single step.
                float currentZoom = messageEditor.ZoomFactor;
                int currentZoomTrackBarValue = ZoomFactorToTrackBarValue(currentZoom);

                int newTrackBarValue = ribbonTrackBar_ZoomFactor.Value;
                float newZoom = TrackBarValueToZoomFactor(newTrackBarValue);

                // value changed, but could be due to user drag, then calculate difference

                // we assume that stepFrequency will never be 0

                if (
                    currentZoomTrackBarValue > newTrackBarValue &&
                    currentZoomTrackBarValue - newTrackBarValue <= ribbonTrackBar_ZoomFactor.StepFrequency
                    )
                {
                    // user decreased
                    newZoom = currentZoom - ribbonTrackBar_ZoomFactor.StepFrequency;
                }
                else if (
                         newTrackBarValue >= currentZoomTrackBarValue &&
                         newTrackBarValue - currentZoomTrackBarValue <= ribbonTrackBar_ZoomFactor.StepFrequency
                         )
                {
                    // user increased
                    newZoom = currentZoom + ribbonTrackBar_ZoomFactor.StepFrequency;
                    // At 200 or more a step adds twice StepFrequency, so a single step stays a
                    // noticeable change where each slider position covers more zoom.
                    if (currentZoom >= 200) newZoom += ribbonTrackBar_ZoomFactor.StepFrequency;
                }

                // round to the nearest 10
                int roundedZoom = (int)(Math.Round(newZoom / 10.0, 0) * 10);

                // The flag is set only for these writes and cleared afterwards; if a setter
                // throws, it stays true and later slider changes are ignored.
                _ribbonDataInUpdating = true;
                GetCurrentMessageEditor().ZoomFactor = roundedZoom;
                Model.Host.Settings.LastInUseZoomFactor = roundedZoom;
                _ribbonDataInUpdating = false;
            }
        }

        // zf range is [10, 500], tb range is [tbMin, tbMax]
        // zf 10..100 maps to the lower half of the track bar span
        // zf 100..500 maps to the upper half of the track bar span
        private int ZoomFactorToTrackBarValue(float zoomFactor)
        {
            int vMin = ribbonTrackBar_ZoomFactor.Minimum; // both max and min are inclusive
            int vMax = ribbonTrackBar_ZoomFactor.Maximum;
            // Clamping to [10, 500] keeps any zoom inside the slider range.
            int z = (int)Math.Round(zoomFactor, 0);
            if (z < 10) z = 10;
            if (z > 500) z = 500;
            int result = 100;
            // Uses only the span (vMax - vMin) and never adds vMin back, so results are offsets
            // from zero; this matches the track bar only when Minimum is 0. Example with span 200:
            // zoom 55 gives 0.25 * 200 = 50, and zoom 300 gives 0.75 * 200 = 150.
            if (z <= 100.0) result = (int)Math.Round((((.5 * (z - 10)) / (90.0)) + (0)) * (vMax - vMin), 0);
            else result = (int)Math.Round((((.5 * (z - 100)) / (400.0)) + (.5)) * (vMax - vMin), 0);
            return result;
        }

        private float TrackBarValueToZoomFactor(int value)
        {
            int vMin = ribbonTrackBar_ZoomFactor.Minimum;
            int vMax = ribbonTrackBar_ZoomFactor.Maximum;
            float result = 100f;
            // Inverse of ZoomFactorToTrackBarValue: the position becomes a fraction of the span,
            // each half is scaled linearly, and the result stays unrounded. Example with span 200:
            // value 150 gives vf 0.75 and a zoom of 300.
            float vf = (1.0f * value) / (vMax - vMin);
            if (vf > .5) result = 100 + (((vf - .5f) * 2.0f) * 400);
            else result = 10 + ((vf) * 2.0f * 90);

            return result;
        }

        #endregion
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer pattern: owned components are released only on an explicit Dispose, never
            // from the finalizer.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion
    }
}
