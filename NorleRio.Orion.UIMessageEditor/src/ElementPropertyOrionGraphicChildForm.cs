/*
 * Edits a graphic element's tint, pixel width and height, aspect lock, line thickness and fill,
 * and writes them back to the element model. InitializeDataAndControls casts the element and picks
 * the controls and thickness limit that fit its format. SetControlData then loads the model into
 * the controls, and GetControlData writes the controls back. _sizeInPixel is the shared working
 * size: the width and height handlers and UpdateGraphicScaleRange keep it clamped and in step with
 * the spin boxes. BeginSettingData/EndSettingData bracket programmatic control changes so the size
 * handlers return early instead of re-entering each other.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UIMessageEditor
{
	public class ElementPropertyOrionGraphicChildForm : ElementPropertyChildFormBase
	{
		/// <summary>
		/// Set from _element in InitializeDataAndControls and null before that; if _element is not
		/// a GraphicElementModel it stays null and the following Format read throws.
		/// </summary>
		GraphicElementModel _graphicElement = null;
		/// <summary>
		/// Working pixel size. It is loaded in SetControlData, clamped by UpdateGraphicScaleRange,
		/// changed by the width/height handlers and written to the model by GetControlData.
		/// </summary>
		Size _sizeInPixel = Size.Empty;

		public ElementPropertyOrionGraphicChildForm()
		{
			InitializeComponent();
		}

		/// Clean up any resources being used.
		///
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		///
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyOrionGraphicChildForm));
            this.graphicTintNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.graphicTintLabel = new System.Windows.Forms.Label();
            this.keepAspectRatioCheckBox = new System.Windows.Forms.CheckBox();
            this.pixelHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pixelWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pixelHeightLabel = new System.Windows.Forms.Label();
            this.pixelWidthLabel = new System.Windows.Forms.Label();
            this.graphicLineThicknessNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.graphicLineThicknessLabel = new System.Windows.Forms.Label();
            this.graphicFillCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.graphicTintNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixelHeightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixelWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.graphicLineThicknessNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // graphicTintNumericUpDown
            // 
            resources.ApplyResources(this.graphicTintNumericUpDown, "graphicTintNumericUpDown");
            this.graphicTintNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.graphicTintNumericUpDown.Name = "graphicTintNumericUpDown";
            this.graphicTintNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.graphicTintNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // graphicTintLabel
            // 
            resources.ApplyResources(this.graphicTintLabel, "graphicTintLabel");
            this.graphicTintLabel.Name = "graphicTintLabel";
            // 
            // keepAspectRatioCheckBox
            // 
            resources.ApplyResources(this.keepAspectRatioCheckBox, "keepAspectRatioCheckBox");
            this.keepAspectRatioCheckBox.Name = "keepAspectRatioCheckBox";
            this.keepAspectRatioCheckBox.CheckedChanged += new System.EventHandler(this.keepAspectRatioCheckBox_CheckedChanged);
            // 
            // pixelHeightNumericUpDown
            // 
            resources.ApplyResources(this.pixelHeightNumericUpDown, "pixelHeightNumericUpDown");
            this.pixelHeightNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.pixelHeightNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pixelHeightNumericUpDown.Name = "pixelHeightNumericUpDown";
            this.pixelHeightNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pixelHeightNumericUpDown.ValueChanged += new System.EventHandler(this.heightNumericUpDown_ValueChanged);
            // 
            // pixelWidthNumericUpDown
            // 
            resources.ApplyResources(this.pixelWidthNumericUpDown, "pixelWidthNumericUpDown");
            this.pixelWidthNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.pixelWidthNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pixelWidthNumericUpDown.Name = "pixelWidthNumericUpDown";
            this.pixelWidthNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pixelWidthNumericUpDown.ValueChanged += new System.EventHandler(this.widthNumericUpDown_ValueChanged);
            // 
            // pixelHeightLabel
            // 
            resources.ApplyResources(this.pixelHeightLabel, "pixelHeightLabel");
            this.pixelHeightLabel.Name = "pixelHeightLabel";
            // 
            // pixelWidthLabel
            // 
            resources.ApplyResources(this.pixelWidthLabel, "pixelWidthLabel");
            this.pixelWidthLabel.Name = "pixelWidthLabel";
            // 
            // graphicLineThicknessNumericUpDown
            // 
            resources.ApplyResources(this.graphicLineThicknessNumericUpDown, "graphicLineThicknessNumericUpDown");
            this.graphicLineThicknessNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.graphicLineThicknessNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.graphicLineThicknessNumericUpDown.Name = "graphicLineThicknessNumericUpDown";
            this.graphicLineThicknessNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.graphicLineThicknessNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // graphicLineThicknessLabel
            // 
            resources.ApplyResources(this.graphicLineThicknessLabel, "graphicLineThicknessLabel");
            this.graphicLineThicknessLabel.Name = "graphicLineThicknessLabel";
            // 
            // graphicFillCheckBox
            // 
            resources.ApplyResources(this.graphicFillCheckBox, "graphicFillCheckBox");
            this.graphicFillCheckBox.Name = "graphicFillCheckBox";
            this.graphicFillCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // ElementPropertyOrionGraphicChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.graphicFillCheckBox);
            this.Controls.Add(this.graphicLineThicknessNumericUpDown);
            this.Controls.Add(this.graphicLineThicknessLabel);
            this.Controls.Add(this.keepAspectRatioCheckBox);
            this.Controls.Add(this.pixelHeightNumericUpDown);
            this.Controls.Add(this.pixelWidthNumericUpDown);
            this.Controls.Add(this.pixelHeightLabel);
            this.Controls.Add(this.pixelWidthLabel);
            this.Controls.Add(this.graphicTintNumericUpDown);
            this.Controls.Add(this.graphicTintLabel);
            this.Name = "ElementPropertyOrionGraphicChildForm";
            ((System.ComponentModel.ISupportInitialize)(this.graphicTintNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixelHeightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pixelWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.graphicLineThicknessNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.NumericUpDown graphicTintNumericUpDown;
		private System.Windows.Forms.Label graphicTintLabel;
        private System.Windows.Forms.CheckBox keepAspectRatioCheckBox;
        private System.Windows.Forms.NumericUpDown pixelHeightNumericUpDown;
        private System.Windows.Forms.NumericUpDown pixelWidthNumericUpDown;
        private System.Windows.Forms.Label pixelHeightLabel;
        private System.Windows.Forms.Label pixelWidthLabel;
        private System.Windows.Forms.NumericUpDown graphicLineThicknessNumericUpDown;
        private System.Windows.Forms.Label graphicLineThicknessLabel;
        private System.Windows.Forms.CheckBox graphicFillCheckBox;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The early return skips programmatic Value changes, such as those made by
        /// UpdateGraphicScaleRange. The bracket stops the height box, when it is set under the
        /// aspect lock, from running heightNumericUpDown_ValueChanged in turn.
        /// </summary>
        void widthNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (IsInSettingData())
                return;

            BeginSettingData();
            UpdateGraphicSizeForWidthChanged();
            EndSettingData();

            this.generalUIDataChangedEventHandler(sender, e);
        }

        void heightNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (IsInSettingData())
                return;

            BeginSettingData();
            UpdateGraphicSizeForHeightChanged();
            EndSettingData();

            this.generalUIDataChangedEventHandler(sender, e);
        }

        /// <summary>
        /// Ranges are recomputed first, because the lock caps both sides at the smaller bound.
        /// Height is then re-derived from width, so unlocked 40x25 becomes 40x40 once locked, if 40
        /// is within the height range.
        /// </summary>
        void keepAspectRatioCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (IsInSettingData())
                return;

            BeginSettingData();
            UpdateGraphicScaleRange();
            UpdateGraphicSizeForWidthChanged();
            EndSettingData();

            this.generalUIDataChangedEventHandler(sender, e);
        }

        /// <summary>
        /// Shared by the tint, thickness and fill controls, and called last by the three size
        /// handlers; it forwards straight to UpdateElementProperties.
        /// </summary>
        void generalUIDataChangedEventHandler(object sender, EventArgs e)
		{
            UpdateElementProperties();
		}

		/// <summary>
		/// SetDataInternal loads the model into the controls; GetDataInternal below writes the
		/// controls back to the model.
		/// </summary>
		protected override void SetDataInternal()
		{
			SetControlData();
		}

		protected override void GetDataInternal()
		{
			GetControlData();
		}

		protected override void InitializeDataAndControls()
		{
			_graphicElement = _element as GraphicElementModel;
			GraphicElementDataFormatEnum format = _graphicElement.Format;

			// The aspect lock is offered only for Image, Ellipse and Rectangle.
			keepAspectRatioCheckBox.Visible = (format == GraphicElementDataFormatEnum.Image || format == GraphicElementDataFormatEnum.Ellipse || format == GraphicElementDataFormatEnum.Rectangle);
			keepAspectRatioCheckBox.Enabled = (format == GraphicElementDataFormatEnum.Image || format == GraphicElementDataFormatEnum.Ellipse || format == GraphicElementDataFormatEnum.Rectangle);

			// Line thickness is hidden for HorzVertLine and Image and shown for every other
			// format, None included.
			graphicLineThicknessLabel.Visible = graphicLineThicknessNumericUpDown.Visible = (format != GraphicElementDataFormatEnum.HorzVertLine && format != GraphicElementDataFormatEnum.Image);
            graphicLineThicknessLabel.Enabled = graphicLineThicknessNumericUpDown.Enabled = (format != GraphicElementDataFormatEnum.HorzVertLine && format != GraphicElementDataFormatEnum.Image);

            graphicFillCheckBox.Visible = graphicFillCheckBox.Enabled = (format == GraphicElementDataFormatEnum.Ellipse || format == GraphicElementDataFormatEnum.Rectangle);
            // Unchecking a disabled box means GetControlData never writes fill or lock as true for
            // a format that does not offer it.
            if (!graphicFillCheckBox.Enabled)
                graphicFillCheckBox.Checked = false;

            if (!keepAspectRatioCheckBox.Enabled)
                keepAspectRatioCheckBox.Checked = false;

            graphicLineThicknessNumericUpDown.Minimum = (decimal)1;

            // Filled shapes cap thickness at (Jets + 1) / 2 in integer division, so 7 or 8 jets
            // both give 4; other formats allow the full jet count.
            bool isFilledGraphic = (format == GraphicElementDataFormatEnum.Ellipse || format == GraphicElementDataFormatEnum.Rectangle);
            if (isFilledGraphic)
                graphicLineThicknessNumericUpDown.Maximum = (decimal)((_graphicElement.PrintheadData.Jets + 1) / 2);
            else
                graphicLineThicknessNumericUpDown.Maximum = (decimal)_graphicElement.PrintheadData.Jets;
		}

        protected override void UpdateUIStatus()
        {
            // Enabled here follows the fill box alone: a filled shape has no line thickness to
            // edit.
            graphicLineThicknessLabel.Enabled = graphicLineThicknessNumericUpDown.Enabled = !graphicFillCheckBox.Checked;
        }

        protected void GetControlData()
		{
            int lineThickness = (int)graphicLineThicknessNumericUpDown.Value;
            bool fill = graphicFillCheckBox.Checked;

			GraphicElementDataFormatEnum format = _graphicElement.Format;

			// None is stored as a plain line, and the size grows so each side is at least the line
			// thickness: 3x10 with thickness 5 becomes 5x10.
			if (format == GraphicElementDataFormatEnum.None)
			{
				_graphicElement.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Line(lineThickness, false);

				// Adjust the graphic size when it's too small.
				Size graphicSizeInPixel = _sizeInPixel;
				if (graphicSizeInPixel.Height < lineThickness)
					graphicSizeInPixel.Height = lineThickness;
				if (graphicSizeInPixel.Width < lineThickness)
					graphicSizeInPixel.Width = lineThickness;
				if (!_graphicElement.GraphicSize.Equals(graphicSizeInPixel))
				{
					_graphicElement.GraphicSize = graphicSizeInPixel;
				}
				_sizeInPixel = graphicSizeInPixel;
			}
			else if (format == GraphicElementDataFormatEnum.HorzVertLine)
			{
                // The HorzVertLine hint carries no thickness or fill, unlike the other formats.
                _graphicElement.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_HorzVertLine();
			}
            else if (format == GraphicElementDataFormatEnum.Rectangle)
            {
                _graphicElement.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Rectangle(lineThickness, fill);
            }
            else if (format == GraphicElementDataFormatEnum.Ellipse)
            {
                _graphicElement.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Ellipse(lineThickness, fill);
            }

            // This assignment writes the working size, including any adjustment made in the None branch above.
            _graphicElement.GraphicSize = _sizeInPixel;
			_graphicElement.Tint = (int)graphicTintNumericUpDown.Value;
            _graphicElement.KeepAspectRatio = keepAspectRatioCheckBox.Checked;
            // Written as -1 on every save, whatever the controls hold.
            _graphicElement.GrayLevelThreshold = -1;
		}

		protected void SetControlData()
		{
			// The bracket keeps the Value and Checked assignments below from running the size
			// handlers while the form loads.
			BeginSettingData();

            // The size is loaded before UpdateGraphicScaleRange, which clamps it and then pushes
            // it into the width and height boxes.
            _sizeInPixel = _graphicElement.GraphicSize;
            graphicTintNumericUpDown.Value = (decimal)_graphicElement.Tint;

            keepAspectRatioCheckBox.Checked = _graphicElement.KeepAspectRatio;

            string graphicSourceHint = _graphicElement.SourceGraphicFileNameHint;
            // Fill and thickness are read back from the same source hint string that
            // GetControlData builds with the GenerateOrionGraphicType methods.
            graphicFillCheckBox.Checked = GraphicElementModel.GetOrionGraphicFill(graphicSourceHint);
            Utility.GeneralUtility.SetNumericUpDownIntValue(graphicLineThicknessNumericUpDown, GraphicElementModel.GetOrionGraphicLineThickness(graphicSourceHint));

            UpdateGraphicScaleRange();

			EndSettingData();
		}

        void UpdateGraphicScaleRange()
        {
            // Limits come from the printhead's substrate jet bound, with the height further
            // limited by GetAllowedMaxElementHeight.
            Rectangle r = _graphicElement.PrintheadData.GetSubstrateJetBound();
            Size bound = r.Size;
            bound.Height = _graphicElement.GetAllowedMaxElementHeight(bound.Height);

            int valueWidth = _sizeInPixel.Width;
            int valueHeight = _sizeInPixel.Height;

            int minWidth, minHeight, maxWidth, maxHeight;
            minWidth = minHeight = 1;

            if (keepAspectRatioCheckBox.Checked)
            {
                maxWidth = maxHeight = Math.Min(bound.Width, bound.Height);
            }
            else
            {
                maxWidth = bound.Width;
                maxHeight = bound.Height;
            }

            int rotate = _graphicElement.Rotation;
            // A 90 or 270 degree rotation swaps the width and height limits. With a 200x64 bound,
            // unlocked, rotated 90 degrees, the max is 64 wide by 200 high, so a 100x100 size
            // clamps to 64x100.
            if (rotate == 90 || rotate == 270)
            {
                int t = minWidth;
                minWidth = minHeight;
                minHeight = t;

                t = maxWidth;
                maxWidth = maxHeight;
                maxHeight = t;
            }

            if (valueWidth < minWidth)
                valueWidth = minWidth;
            if (valueWidth > maxWidth)
                valueWidth = maxWidth;

            if (valueHeight < minHeight)
                valueHeight = minHeight;
            if (valueHeight > maxHeight)
                valueHeight = maxHeight;

            _sizeInPixel.Width = valueWidth;
            _sizeInPixel.Height = valueHeight;

            // Minimum and Maximum are set before Value, and Value is already clamped, so the
            // assignment stays in range; NumericUpDown throws on an out-of-range Value.
            pixelWidthNumericUpDown.Minimum = (decimal)minWidth;
            pixelWidthNumericUpDown.Maximum = (decimal)maxWidth;
            pixelWidthNumericUpDown.Value = (decimal)valueWidth;

            pixelHeightNumericUpDown.Minimum = (decimal)minHeight;
            pixelHeightNumericUpDown.Maximum = (decimal)maxHeight;
            pixelHeightNumericUpDown.Value = (decimal)valueHeight;
        }

        /// <summary>
        /// When locked, width copies height and is then clamped to the width box's range. A height
        /// of 150 with a width maximum of 64 gives 64x150, so the two sides can differ after
        /// clamping. When unlocked, the stored width is kept.
        /// </summary>
        void UpdateGraphicSizeForHeightChanged()
        {
            int valueWidth, valueHeight;
            if (keepAspectRatioCheckBox.Checked)
            {
                valueHeight = (int)pixelHeightNumericUpDown.Value;
                valueWidth = valueHeight;

                if (valueWidth < pixelWidthNumericUpDown.Minimum)
                    valueWidth = (int)pixelWidthNumericUpDown.Minimum;
                if (valueWidth > pixelWidthNumericUpDown.Maximum)
                    valueWidth = (int)pixelWidthNumericUpDown.Maximum;

                Utility.GeneralUtility.SetNumericUpDownValue(pixelWidthNumericUpDown, (decimal)valueWidth);
            }
            else
            {
                valueWidth = _sizeInPixel.Width;
                valueHeight = (int)pixelHeightNumericUpDown.Value;
            }

            _sizeInPixel.Width = valueWidth;
            _sizeInPixel.Height = valueHeight;
        }

        /// <summary>
        /// Mirrors UpdateGraphicSizeForHeightChanged with the roles swapped: when locked, height
        /// copies width and is clamped to the height box's range; when unlocked, the stored height
        /// is kept.
        /// </summary>
        void UpdateGraphicSizeForWidthChanged()
        {
            int valueWidth, valueHeight;
            if (keepAspectRatioCheckBox.Checked)
            {
                valueWidth = (int)pixelWidthNumericUpDown.Value;
                valueHeight = valueWidth;

                if (valueHeight < pixelHeightNumericUpDown.Minimum)
                    valueHeight = (int)pixelHeightNumericUpDown.Minimum;
                if (valueHeight > pixelHeightNumericUpDown.Maximum)
                    valueHeight = (int)pixelHeightNumericUpDown.Maximum;
                Utility.GeneralUtility.SetNumericUpDownValue(pixelHeightNumericUpDown, (decimal)valueHeight);
            }
            else
            {
                valueHeight = _sizeInPixel.Height;
                valueWidth = (int)pixelWidthNumericUpDown.Value;
            }

            _sizeInPixel.Width = valueWidth;
            _sizeInPixel.Height = valueHeight;
        }
	}
}
