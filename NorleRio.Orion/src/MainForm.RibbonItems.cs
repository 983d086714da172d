/*
 * Handles the main form's ribbon commands: graphic element sizing, printer configuration,
 * connection, tools, status, and mini-bar items such as logout and language. Graphic sizing keeps
 * the Scale Width/Height boxes in step. UpdateGraphicScaleRange sets their limits and display mode
 * and stores the current pixel size in each box's Tag. The width- and height-changed methods then
 * recompute the partner box from those Tags. The shared _ribbonDataInUpdating flag stops
 * programmatic box changes from re-entering those handlers or committing to the element before the
 * ribbon settles, while printer commands mostly pass through ConfirmOnPrinterOperation and then
 * delegate to _printerConnectionPanel.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
	partial class MainForm
	{
		#region Event handlers for Ribbon "Graphic Element Data" items

		/// <summary>
		/// Recomputes the Scale Width/Height limits for the active graphic element and clamps the
		/// pixel size held in each box's Tag into them. Limits come from the printhead's substrate
		/// jet bound, and with Keep Aspect Ratio they are also bound by the source proportions. In
		/// percent mode, limits and values are turned into ratios of the source size. Returns
		/// without change when no graphic element or printhead data is active.
		/// </summary>
		private void ribbonData_Graphic_UpdateGraphicScaleRange() {
			GraphicElementModel theElement = GetCurrentMessageEditor().GetActiveElement() as GraphicElementModel;
			 if (theElement == null || theElement.PrintheadData == null) return;

			bool resizeByPixel = ribbonToggleButton_ResizeByPixel.Pressed;
			bool keepAspectRatio = ribbonCheckBox_Graphic_KeepAspectRatio.Checked;
			int minWidth, maxWidth, minHeight, maxHeight, valueWidth, valueHeight;

			GraphicElementDataFormatEnum graphicFormat = theElement.Format;
			Size sourceSize = theElement.SourceGraphicSize;
			Size actualMax  = theElement.PrintheadData.GetSubstrateJetBound().Size;
			// Only the height limit is narrowed by the element; the width limit stays the jet
			// bound width.
			actualMax.Height = theElement.GetAllowedMaxElementHeight(actualMax.Height);

			// A 1x1 source makes the percent figures equal the pixel counts for non-image
			// elements.
			if(graphicFormat != GraphicElementDataFormatEnum.Image)   // TEXT element is same as simple Line element.
				sourceSize = new Size(1, 1);

			// get preview current value.
			if(ribbonNumericBox_Graphic_ScaleWidth.Tag != null)
				valueWidth = (int)ribbonNumericBox_Graphic_ScaleWidth.Tag;
			else
				valueWidth = sourceSize.Width;

			// Both sizes fall back to the source size while the Tags are unset; after the first
			// update they hold the last pixel size chosen.
			if(ribbonNumericBox_Graphic_ScaleHeight.Tag != null)
				valueHeight = (int)ribbonNumericBox_Graphic_ScaleHeight.Tag;
			else
				valueHeight = sourceSize.Height;

			// Example: source 200x100, allowed 1000x300, no rotation. minWidth = round(2.0) = 2
			// and maxWidth = min(1000, round(200*300/100)) = 600. minHeight = max(1, round(0.5)) =
			// 1, since Math.Round rounds half to even. maxHeight = min(300, round(100*1000/200)) =
			// 300.
			if(keepAspectRatio) {
				Size ratioSize = sourceSize;
				// With 90 or 270 rotation the ratio uses the swapped source dimensions; the
				// resulting limits are swapped again after this block.
				if (ribbonToggleButton_Rotation90.Pressed || ribbonToggleButton_Rotation270.Pressed)
				{
					ratioSize.Width = sourceSize.Height;
					ratioSize.Height = sourceSize.Width;
				}

				// Calculate the range using ratio.
				minWidth  = Math.Max(1, (int)Math.Round(ratioSize.Width * 1.0 / ratioSize.Height, 0));
				// minWidth is the width matching a height of one pixel, capped at the bound width;
				// maxWidth is the width matching the full allowed height, capped by the bound
				// width and floored at 1.
				if(minWidth > actualMax.Width)
					minWidth = actualMax.Width;
				maxWidth  = Math.Min(actualMax.Width, (int)Math.Round((double)ratioSize.Width * actualMax.Height / ratioSize.Height, 0));
				if(maxWidth < 1) maxWidth = 1;

				// Same rule for height: one pixel of width gives the minimum, the full bound width
				// gives the maximum.
				minHeight = Math.Max(1, (int)Math.Round(ratioSize.Height * 1.0 / ratioSize.Width, 0));
				if(minHeight > actualMax.Height)
					minHeight = actualMax.Height;
				maxHeight = Math.Min(actualMax.Height, (int)Math.Round((double)ratioSize.Height * actualMax.Width / ratioSize.Width, 0));
				if(maxHeight < 1) maxHeight = 1;
			}
			else {
				// Without the ratio, each dimension ranges on its own from 1 to its bound.
				minWidth = 1;
				maxWidth = actualMax.Width;
				minHeight = 1;
				maxHeight = actualMax.Height;
			}

			// The swap applies to both branches, so under rotation the width box receives the
			// height limits and the height box the width limits.
			if (ribbonToggleButton_Rotation90.Pressed || ribbonToggleButton_Rotation270.Pressed)
			{
				int tmp = minWidth;
				minWidth = minHeight;
				minHeight = tmp;

				tmp = maxWidth;
				maxWidth = maxHeight;
				maxHeight = tmp;
			}

			// Check if value is out of the range.
			if(valueWidth < minWidth)
				valueWidth = minWidth;
			if(valueWidth > maxWidth)
				valueWidth = maxWidth;
			if(valueHeight < minHeight)
				valueHeight = minHeight;
			if(valueHeight > maxHeight)
				valueHeight = maxHeight;

			// The Tags always hold pixel sizes in both display modes; the size-changed methods
			// read the partner's Tag when the aspect is not kept.
			ribbonNumericBox_Graphic_ScaleWidth.Tag = valueWidth;
			ribbonNumericBox_Graphic_ScaleHeight.Tag = valueHeight;

			// update the Ribbon items.
			decimal zoomMinWidth, zoomMaxWidth, zoomMinHeight, zoomMaxHeight;
			decimal zoomValueWidth, zoomValueHeight;
			// Pixel mode: whole-number display, step 1, limits and values in pixels.
			if(resizeByPixel) {
				ribbonNumericBox_Graphic_ScaleWidth.Format    = "#######";
				ribbonNumericBox_Graphic_ScaleHeight.Format   = "#######";

				ribbonNumericBox_Graphic_ScaleWidth.Minimum   = minWidth;
				ribbonNumericBox_Graphic_ScaleWidth.Maximum   = maxWidth;
				ribbonNumericBox_Graphic_ScaleWidth.Increment = 1;
				ribbonNumericBox_Graphic_ScaleWidth.Value     = valueWidth;

				ribbonNumericBox_Graphic_ScaleHeight.Minimum   = minHeight;
				ribbonNumericBox_Graphic_ScaleHeight.Maximum   = maxHeight;
				ribbonNumericBox_Graphic_ScaleHeight.Value     = valueHeight;
				ribbonNumericBox_Graphic_ScaleHeight.Increment = 1;
			} 
			else {
				// Percent mode: each value is a ratio of the source size shown with a percent
				// format, so 1.00 displays as 100.00%. With the 200x100 example, width limits
				// become 2/200 = 0.01 to 600/200 = 3.0 and height limits 1/100 = 0.01 to 300/100 =
				// 3.0.
				zoomMinWidth    = (decimal)(minWidth  * 1.0 / sourceSize.Width);
				zoomMaxWidth    = (decimal)(maxWidth  * 1.0 / sourceSize.Width);
				zoomMinHeight   = (decimal)(minHeight * 1.0 / sourceSize.Height);
				zoomMaxHeight   = (decimal)(maxHeight * 1.0 / sourceSize.Height);

				// Ajust for keep aspect ratio
				if(keepAspectRatio) {
					// With the aspect kept, both boxes share one range, taking the larger minimum
					// and the smaller maximum. Any single ratio applied to both sides then fits
					// both limits.
					zoomMinWidth = zoomMinHeight = Math.Max(zoomMinWidth, zoomMinHeight);
					zoomMaxWidth = zoomMaxHeight = Math.Min(zoomMaxWidth, zoomMaxHeight);
				}

				// Adjust the value.
				zoomValueWidth  = (decimal)(valueWidth  * 1.0 / sourceSize.Width);
				// The pixel Tags are turned into ratios and clamped again, since the merged
				// percent range can be narrower than the pixel range.
				zoomValueHeight = (decimal)(valueHeight * 1.0 / sourceSize.Height);
				if(zoomValueWidth < zoomMinWidth) zoomValueWidth = zoomMinWidth;
				if(zoomValueWidth > zoomMaxWidth) zoomValueWidth = zoomMaxWidth;
				if(zoomValueHeight < zoomMinHeight) zoomValueHeight = zoomMinHeight;
				if(zoomValueHeight > zoomMaxHeight) zoomValueHeight = zoomMaxHeight;

				ribbonNumericBox_Graphic_ScaleWidth.Format = "######0.00%";
				ribbonNumericBox_Graphic_ScaleHeight.Format = "######0.00%";

				ribbonNumericBox_Graphic_ScaleWidth.Minimum   = zoomMinWidth;
				ribbonNumericBox_Graphic_ScaleWidth.Maximum   = zoomMaxWidth;
				// new Decimal(1, 0, 0, false, 2) is 0.01, so each step is one percent.
				ribbonNumericBox_Graphic_ScaleWidth.Increment = new Decimal(1, 0, 0, false, 2);
				ribbonNumericBox_Graphic_ScaleWidth.Value     = zoomValueWidth;

				ribbonNumericBox_Graphic_ScaleHeight.Minimum   = zoomMinHeight;
				ribbonNumericBox_Graphic_ScaleHeight.Maximum   = zoomMaxHeight;
				ribbonNumericBox_Graphic_ScaleHeight.Value     = zoomValueHeight;
				ribbonNumericBox_Graphic_ScaleHeight.Increment = new Decimal(1, 0, 0, false, 2);
			}
		}

		/// <summary>
		/// Runs after the height box changes. It refreshes the pixel sizes in both Tags and, with
		/// Keep Aspect Ratio, moves the width box to match. An empty source size is treated as 1x1
		/// to avoid dividing by zero. The branch that does not keep the aspect unboxes the width
		/// Tag directly, so it expects an int there, as UpdateGraphicScaleRange stores.
		/// </summary>
		private void ribbonData_Graphic_UpdateGraphicSizeForHeightChanged() {
			GraphicElementModel theElement = GetCurrentMessageEditor().GetActiveElement() as GraphicElementModel;
			if(theElement == null || theElement.PrintheadData == null) return;

			Size sourceSize = theElement.SourceGraphicSize;
			if(sourceSize == Size.Empty)
				sourceSize = new Size(1, 1);

			int valueWidth, valueHeight;

			if (ribbonCheckBox_Graphic_KeepAspectRatio.Checked)
			{
				if (ribbonToggleButton_ResizeByPixel.Pressed)
				{
					valueHeight = (int)ribbonNumericBox_Graphic_ScaleHeight.Value;

					// Example: source 200x100 and height 150 give width round(200*150/100) = 300.
					// That width is then clamped into the width box's own limits before it is
					// written.
					valueWidth = (int)Math.Round((double)sourceSize.Width * valueHeight / sourceSize.Height, 0);
					if (valueWidth < ribbonNumericBox_Graphic_ScaleWidth.Minimum)
						valueWidth = (int)ribbonNumericBox_Graphic_ScaleWidth.Minimum;
					if (valueWidth > ribbonNumericBox_Graphic_ScaleWidth.Maximum)
						valueWidth = (int)ribbonNumericBox_Graphic_ScaleWidth.Maximum;

					SafeSetRibbonNumericBoxValue(ribbonNumericBox_Graphic_ScaleWidth, valueWidth);
				}
				else
				{
					// In percent mode the height box holds a ratio, and the same ratio d is
					// applied to both sides. The width box receives d itself, while valueWidth is
					// clamped against the width box limits turned back into pixels.
					double d = (double)ribbonNumericBox_Graphic_ScaleHeight.Value;

					valueWidth = (int)Math.Round(sourceSize.Width * d, 0);
					valueHeight = (int)Math.Round(sourceSize.Height * d, 0);

					if (valueWidth < (int)Math.Round(sourceSize.Width * ribbonNumericBox_Graphic_ScaleWidth.Minimum, 0))
						valueWidth = (int)Math.Round(sourceSize.Width * ribbonNumericBox_Graphic_ScaleWidth.Minimum, 0);
					if (valueWidth > (int)Math.Round(sourceSize.Width * ribbonNumericBox_Graphic_ScaleWidth.Maximum, 0))
						valueWidth = (int)Math.Round(sourceSize.Width * ribbonNumericBox_Graphic_ScaleWidth.Maximum, 0);

					SafeSetRibbonNumericBoxValue(ribbonNumericBox_Graphic_ScaleWidth, (decimal)d);
				}
			}
			else
			{
				// Without the aspect kept, the width stays at the size last stored in its Tag.
				// Only the height is read from the box, turned from a ratio into pixels in percent
				// mode.
				valueWidth = (int)ribbonNumericBox_Graphic_ScaleWidth.Tag;
				if (ribbonToggleButton_ResizeByPixel.Pressed)
				{
					valueHeight = (int)ribbonNumericBox_Graphic_ScaleHeight.Value;
				}
				else
				{
					double d = (double)ribbonNumericBox_Graphic_ScaleHeight.Value;
					valueHeight = (int)Math.Round(sourceSize.Height * d, 0);
				}
			}

			// Storing both pixel sizes keeps the Tags as the reference that the next range update
			// and the partner method read.
			ribbonNumericBox_Graphic_ScaleWidth.Tag = valueWidth;
			ribbonNumericBox_Graphic_ScaleHeight.Tag = valueHeight;
		}

		/// <summary>
		/// Mirror of the height-changed method with width and height swapped. The width box drives,
		/// and the height box follows when the aspect is kept; otherwise the height stays at its
		/// Tag value.
		/// </summary>
		private void ribbonData_Graphic_UpdateGraphicSizeForWidthChanged() {
			GraphicElementModel theElement = GetCurrentMessageEditor().GetActiveElement() as GraphicElementModel;
			 if (theElement == null || theElement.PrintheadData == null) return;

			Size sourceSize = theElement.SourceGraphicSize;
			if(sourceSize == Size.Empty)
				sourceSize = new Size(1, 1);

			int valueWidth, valueHeight;

			if (ribbonCheckBox_Graphic_KeepAspectRatio.Checked)
			{
				if (ribbonToggleButton_ResizeByPixel.Pressed)
				{
					valueWidth = (int)ribbonNumericBox_Graphic_ScaleWidth.Value;

					// Example: source 200x100 and width 300 give height round(100*300/200) = 150.
					valueHeight = (int)Math.Round((double)sourceSize.Height * valueWidth / sourceSize.Width, 0);
					if (valueHeight < ribbonNumericBox_Graphic_ScaleHeight.Minimum)
						valueHeight = (int)ribbonNumericBox_Graphic_ScaleHeight.Minimum;
					if (valueHeight > ribbonNumericBox_Graphic_ScaleHeight.Maximum)
						valueHeight = (int)ribbonNumericBox_Graphic_ScaleHeight.Maximum;

					SafeSetRibbonNumericBoxValue(ribbonNumericBox_Graphic_ScaleHeight, valueHeight);
				}
				else
				{
					double d = (double)ribbonNumericBox_Graphic_ScaleWidth.Value;

					valueWidth = (int)Math.Round(sourceSize.Width * d, 0);
					valueHeight = (int)Math.Round(sourceSize.Height * d, 0);

					if (valueHeight < (int)Math.Round(sourceSize.Height * ribbonNumericBox_Graphic_ScaleHeight.Minimum, 0))
						valueHeight = (int)Math.Round(sourceSize.Height * ribbonNumericBox_Graphic_ScaleHeight.Minimum, 0);
					if (valueHeight > (int)Math.Round(sourceSize.Height * ribbonNumericBox_Graphic_ScaleHeight.Maximum, 0))
						valueHeight = (int)Math.Round(sourceSize.Height * ribbonNumericBox_Graphic_ScaleHeight.Maximum, 0);

					SafeSetRibbonNumericBoxValue(ribbonNumericBox_Graphic_ScaleHeight, (decimal)d);
				}
			}
			else
			{
				valueHeight = (int)ribbonNumericBox_Graphic_ScaleHeight.Tag;
				if (ribbonToggleButton_ResizeByPixel.Pressed)
				{
					valueWidth = (int)ribbonNumericBox_Graphic_ScaleWidth.Value;
				}
				else
				{
					double d = (double)ribbonNumericBox_Graphic_ScaleWidth.Value;
					valueWidth = (int)Math.Round(sourceSize.Width * d, 0);
				}
			}

			ribbonNumericBox_Graphic_ScaleWidth.Tag = valueWidth;
			ribbonNumericBox_Graphic_ScaleHeight.Tag = valueHeight;
		}

		/// <summary>
		/// Switching between pixel and percent mode rebuilds the limits and formats, then
		/// re-derives the sizes from the width box. The flag keeps the box changes made on the way
		/// from re-entering their own handlers. The commit runs after the flag is cleared, so the
		/// element is updated once from the settled ribbon.
		/// </summary>
		private void ribbonToggleButton_ResizeByPixel_PressedButtonChanged(object sender, EventArgs e)
		{
			if (!_ribbonDataInUpdating)
			{
				_ribbonDataInUpdating = true;

				// Update the number format of the Scale Width/Height.
				ribbonData_Graphic_UpdateGraphicScaleRange();

				// Update the Value of the Scale Width/Height.
				ribbonData_Graphic_UpdateGraphicSizeForWidthChanged();

				_ribbonDataInUpdating = false;
			}

			ribbonNumericBox_GraphicData_ChangeCommitted(sender, e);
		}

		/// <summary>
		/// The line thickness box is enabled only while Fill is unchecked, and only touched when
		/// visible. The commit is called either way but returns early while the flag is set.
		/// </summary>
		private void ribbonCheckBox_Graphic_Fill_CheckedChanged(object sender, EventArgs e) {
			// Linetick can't set when "Fill Area" is checked.
			if (!_ribbonDataInUpdating)
			{
				if (ribbonNumericBox_Graphic_LineThickness.Visible)
				{
					ribbonNumericBox_Graphic_LineThickness.Enabled = !ribbonCheckBox_Graphic_Fill.Checked;
				}
			}

			ribbonNumericBox_GraphicData_ChangeCommitted(sender, e);
		}

		/// <summary>
		/// Toggling Keep Aspect Ratio changes the limits, so it follows the same refresh sequence
		/// as the pixel/percent toggle.
		/// </summary>
		private void ribbonCheckBox_Graphic_KeepAspectRatio_CheckedChanged(object sender, EventArgs e) {
			if (!_ribbonDataInUpdating)
			{
				_ribbonDataInUpdating = true;

				// Update the number format of the Scale Width/Height.
				ribbonData_Graphic_UpdateGraphicScaleRange();

				// Update the Value of the Scale Width/Height.
				ribbonData_Graphic_UpdateGraphicSizeForWidthChanged();

				_ribbonDataInUpdating = false;
			}

			ribbonNumericBox_GraphicData_ChangeCommitted(sender, e);
		}

		/// <summary>
		/// User edits of the width box update the height box through
		/// UpdateGraphicSizeForWidthChanged. The guard stops the height box's own ValueChanged from
		/// running the reverse update in turn.
		/// </summary>
		private void ribbonNumericBox_Graphic_ScaleWidth_ValueChanged(object sender, EventArgs e) {
			if (!_ribbonDataInUpdating)
			{
				_ribbonDataInUpdating = true;

				// Update the Value of the Scale Height.
				ribbonData_Graphic_UpdateGraphicSizeForWidthChanged();

				_ribbonDataInUpdating = false;
			}

			ribbonNumericBox_GraphicData_ChangeCommitted(sender, e);
		}

		/// <summary>
		/// Counterpart for the height box, updating the width through
		/// UpdateGraphicSizeForHeightChanged.
		/// </summary>
		private void ribbonNumericBox_Graphic_ScaleHeight_ValueChanged(object sender, EventArgs e) {
			if (!_ribbonDataInUpdating)
			{
				_ribbonDataInUpdating = true;

				// Update the Value of the Scale Width.
				ribbonData_Graphic_UpdateGraphicSizeForHeightChanged();

				_ribbonDataInUpdating = false;
			}

			ribbonNumericBox_GraphicData_ChangeCommitted(sender, e);
		}

		/// <summary>
		/// The gray level threshold is editable only while automatic grayscale is off.
		/// </summary>
		private void ribbonCheckBox_AutoGrayscale_CheckedChanged(object sender, EventArgs e) {
			ribbonNumericBox_GrayLevelThreshold.Enabled = !ribbonCheckBox_AutoGrayscale.Checked;
			ribbonNumericBox_GraphicData_ChangeCommitted(sender, e);
		}

		/// <summary>
		/// Single commit point for the graphic ribbon items. While the flag is set it does nothing;
		/// otherwise it passes the active graphic element, if any, to
		/// RibbonData_GetGraphicProperty.
		/// </summary>
		private void ribbonNumericBox_GraphicData_ChangeCommitted(object sender, EventArgs e) {
			if (_ribbonDataInUpdating) return;

			GraphicElementModel theElement = GetActiveElement() as GraphicElementModel;
			if(theElement != null) {
				RibbonData_GetGraphicProperty(theElement);
			}
		}

		/// <summary>
		/// Ignored during a ribbon refresh; otherwise the current message editor handles the file
		/// change.
		/// </summary>
		private void ribbonButton_Graphic_Browse_Click(object sender, EventArgs e) {
			if (_ribbonDataInUpdating) return;

			MessageEditorForm theEditForm = GetCurrentMessageEditor();
			if(theEditForm != null) {
				theEditForm.ChangeGraphicFile();
			}
		}
		#endregion

		#region Event handlers for Ribbon "Configuration" items.

		/// <summary>
		/// Asks the user to confirm a printer operation and returns true only on a Yes. Returns
		/// false without prompting when the configuration document fails verification or no printer
		/// is current. A virtual printer always gets the virtual-printer warning instead of the
		/// operation's message. The printer name and extraParam are passed to the resource lookup
		/// as arguments.
		/// </summary>
		protected bool ConfirmOnPrinterOperation(string operationResourceName, object extraParam = null) {
			if(VerifyPrinterConfigurationDocument()) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				if(thePrinter != null) {
					string msgStr = null;
					if(thePrinter.IsVirtual) {
						msgStr = ThisUtils.GetResourceString("ORION_WARNING_CONNECTTOVIRTUALPRINTER", thePrinter.DisplayInfoName, extraParam);
					}
					else {
						msgStr = ThisUtils.GetResourceString(operationResourceName, thePrinter.DisplayInfoName, extraParam);
					}

					return GeneralUtility.YesToPrompt(this, msgStr, true);
				}
			}
			return false;
		}

		/// <summary>
		/// Reload asks for confirmation only when the configuration has unsaved changes; an
		/// unmodified one reloads at once.
		/// </summary>
		private void ribbonButton_Configuration_Reload_Click(object sender, EventArgs e) {
			PrinterModel thePrinter = GetCurrentPrinterConfiguration();
			if(thePrinter != null) {
				if(thePrinter.IsModified()) {
					if (!ConfirmOnPrinterOperation("ORION_WARNING_MODIFIEDCONFIGURATION_RELOAD"))
						return;
				}
				_printerConnectionPanel.ReloadConfig(thePrinter, true);
			}
		}

		/// <summary>
		/// The configuration is applied to the printer only after Save succeeds. An
		/// OperationAbortedException ends the command without a message. Any other failure shows
		/// its message, unless empty, and skips the apply.
		/// </summary>
		private void ribbonButton_Configuration_Apply_Click(object sender, EventArgs e) {
			if (ConfirmOnPrinterOperation("ORION_WARNING_MODIFIEDCONFIGURATION_APPLY")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				try {
					thePrinter.Save();
				}
				catch(OperationAbortedException ) {
					return;
				}
				catch(Exception ex) {
					if(ex.Message != string.Empty) {
						GeneralUtility.ShowError(this, ex.Message);
					}
					return;
				}

				_printerConnectionPanel.ApplyConfig(thePrinter);
			}
		}

		/// <summary>
		/// Saves without applying; failures are handled the same way as in Apply.
		/// </summary>
		private void ribbonButton_Configuration_Save_Click(object sender, EventArgs e) {
			if (!VerifyPrinterConfigurationDocument())
				return;

			PrinterModel thePrinter = GetCurrentPrinterConfiguration();
			try {
				thePrinter.Save();
			}
			catch(OperationAbortedException) {
				return;
			}
			catch(Exception ex) {
				if(ex.Message != string.Empty) {
					GeneralUtility.ShowError(this, ex.Message);
				}
			}
		}

		/// <summary>
		/// Attaches the printer's configuration file to a prepared email, with subject and body
		/// built from the serial number and the service address as sender. An empty or missing path
		/// raises FileNotFoundException, which the catch below turns into an error message. The
		/// finally block restores the cursor on every path.
		/// </summary>
		private void ribbonButton_Configuration_EmailTo_Click(object sender, EventArgs e) {
			if(!VerifyPrinterConfigurationDocument())
				return;

			try {
				this.Cursor = Cursors.WaitCursor;
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				string configFile = thePrinter.GetConfigurationFile();
				if(string.IsNullOrEmpty(configFile) || !File.Exists(configFile)) {
					throw new FileNotFoundException("Printer configuration file can't be found.\r\n\r\n" + configFile);
				}

				string subStr = ThisUtils.GetResourceString("PRINTERCFG_MESSAGEEMAILSUBJECT", thePrinter.SerialNo);
				string message = ThisUtils.GetResourceString("PRINTERCFG_MESSAGEEMAILBODY", thePrinter.SerialNo);
				string from = Host.Settings.ServiceEmailAddress;
				string[] attachments = new string[]{configFile };

				UIFactory.PrepareAndSendEmail(this, subStr, message, from, attachments);
			}
			catch(Exception ex) {
				if(ex.Message != string.Empty) {
					GeneralUtility.ShowError(this, ex.Message);
				}
			}
			finally {
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

		#region Event handlers for Ribbon "Connection" items.

		/// <summary>
		/// Connect and Disconnect skip the confirmation prompt and only verify the configuration
		/// document first.
		/// </summary>
		private void ribbonButton_Connection_Connect_Click(object sender, EventArgs e) {
			if (!VerifyPrinterConfigurationDocument()) return;

			PrinterModel thePrinter = GetCurrentPrinterConfiguration();
			_printerConnectionPanel.ConnectToPrinter(thePrinter);
		}

		private void ribbonButton_Connection_Disconnect_Click(object sender, EventArgs e) {
			if (!VerifyPrinterConfigurationDocument()) return;

			PrinterModel thePrinter = GetCurrentPrinterConfiguration();
			_printerConnectionPanel.DisconnectFromPrinter(thePrinter);
		}

		#endregion

		#region Event handlers for Ribbon "Tools" items.

		/// <summary>
		/// Each confirmed Tools command uses its own warning resource and then delegates to
		/// _printerConnectionPanel.
		/// </summary>
		private void ribbonButton_Tools_StartPrinting_Click(object sender, EventArgs e) {
			if (ConfirmOnPrinterOperation("ORION_WARNING_STARTPRINTING")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				_printerConnectionPanel.StartPrinting(thePrinter);
			}
		}

		private void ribbonButton_Tools_StopPrinting_Click(object sender, EventArgs e) {
			if (ConfirmOnPrinterOperation("ORION_WARNING_STOPPRINTING")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				_printerConnectionPanel.StopPrinting(thePrinter);
			}
		}

		private void ribbonButton_Tools_Purge_Click(object sender, EventArgs e) {
			if (!VerifyPrinterConfigurationDocument()) return;
        }

		private void ribbonButton_Tools_Fill_Click(object sender, EventArgs e) {
			if (!VerifyPrinterConfigurationDocument()) return;
		}

		/// <summary>
		/// The success message appears only when FileClean reports true.
		/// </summary>
		private void ribbonButton_Tools_FileClean_Click(object sender, EventArgs e) {
			if(ConfirmOnPrinterOperation("ORION_WARNING_FILECLEANING")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				if(_printerConnectionPanel.FileClean(thePrinter)) {
					string msgStr = ThisUtils.GetResourceString("ORION_INFO_FILECLEANING_SUCCESS", thePrinter.DisplayInfoName);
					GeneralUtility.ShowInformation(this, msgStr);
				}
			}
		}

		private void ribbonButton_Tools_SyncDatetime_Click(object sender, EventArgs e) {
			if(ConfirmOnPrinterOperation("ORION_WARNING_SYNCDATETIME")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				// The time is read once, so the message shows the same value that was sent; "g" is
				// the general short date and time pattern.
				DateTime now = DateTime.Now;
				if(_printerConnectionPanel.SetPrinterDateTime(thePrinter, now)) {
					string msgStr = ThisUtils.GetResourceString("ORION_INFO_SYNCDATETIME_SUCCESS", thePrinter.DisplayInfoName, now.ToString("g"));
					GeneralUtility.ShowInformation(this, msgStr);
				}
			}
		}

		private void ribbonButton_Tools_CustomizeKeyboard_Click(object sender, EventArgs e) {
			if (ConfirmOnPrinterOperation("ORION_WARNING_CUSTOMIZEKEYBOARD")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				_printerConnectionPanel.CustomizeKeyboard(thePrinter);
			}
		}

		/// <summary>
		/// Runs without verification or confirmation.
		/// </summary>
		private void ribbonButton_Tools_StartStopOperatorMode_Click(object sender, EventArgs e) {
			PrinterModel thePrinter = GetCurrentPrinterConfiguration();
			_printerConnectionPanel.StartStopOperatorMode(thePrinter);
		}

		private void ribbonButton_Tools_ResetCalibration_Click(object sender, EventArgs e) {
			if (ConfirmOnPrinterOperation("ORION_WARNING_RESETCALIBRATION")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				_printerConnectionPanel.ResetCalibration(thePrinter);
			}
		}

		#endregion

		#region Event handlers for Ribbon "Status" items.

		/// <summary>
		/// The clicked button's position in _inkLevelResetButtons picks the printhead, numbered
		/// from 1. Holding Shift opens the level editor instead of resetting to full. Buttons not
		/// in the list are ignored.
		/// </summary>
		private void ribbonButton_Status_InkLevelResetToFull_Click(object sender, EventArgs e) {
			RibbonButton button = sender as RibbonButton;
			if (button != null) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				int inkIndex = _inkLevelResetButtons.IndexOf(button);
				if (inkIndex >= 0) {
					bool resetFull = !Host.IsShiftKeyPressed();
					SetPrintheadInkLevel(thePrinter, (inkIndex + 1), resetFull);
				}
			}
		}

		/// <summary>
		/// Returns true only when a level is sent and ResetInkLevel reports success. A value of -1
		/// marks cancellation: a declined prompt or a cancelled dialog leaves it negative, so
		/// nothing is sent. Example: a Shift-click on the second button seeds the dialog from
		/// _inkLevelProgressBars[1], and entering 40 sends level 40 to head 2.
		/// </summary>
		private bool SetPrintheadInkLevel(PrinterModel printer, int headIndex, bool resetToFull) {
			int inkLevelValue = -1;

			if (resetToFull) {
				if (ConfirmOnPrinterOperation("ORION_WARNING_RESETINKLEVEL", headIndex)) {
					inkLevelValue = 100;
				}
			}
			else {
				inkLevelValue = _inkLevelProgressBars[headIndex - 1].Value;
				using(PrinterInkLevelEditorForm dlg = new PrinterInkLevelEditorForm()) {
					dlg.SetData(inkLevelValue);
					if(dlg.EditDataUI(this, printer.SerialNo, headIndex, true)) {
						inkLevelValue = (int)dlg.GetData();
					}
					else {
						inkLevelValue = -1;
					}
				}
			}

			// Only values from 0 to 100 reach the printer; anything else, including -1, returns
			// false.
			if (inkLevelValue >= 0 && inkLevelValue <= 100) {
				return _printerConnectionPanel.ResetInkLevel(printer, headIndex, inkLevelValue);
			}
			return false;

		}

		/// <summary>
		/// After confirmation the counter is reset to 0.
		/// </summary>
		private void ribbonButton_Status_ProductionCounterReset_Click(object sender, EventArgs e) {
			if (ConfirmOnPrinterOperation("ORION_WARNING_RESETPRODUCTIONCOUNTER")) {
				PrinterModel thePrinter = GetCurrentPrinterConfiguration();
				_printerConnectionPanel.ResetProductionCounter(thePrinter, 0);
			}
		}

		#endregion

		#region Event handlers for Ribbon Mini-Bar items.

		/// <summary>
		/// Exactly one of Minimize and Expand is visible, matching the ribbon's current state.
		/// </summary>
		private void mainRibbon_MinimizedChanged(object sender, EventArgs e) {
			if(mainRibbon.Minimized) {
				ribbonButton_Minimize.Visible = false;
				ribbonButton_Expand.Visible = true;
			}
			else {
				ribbonButton_Minimize.Visible = true;
				ribbonButton_Expand.Visible = false;
			}
		}

		private void ribbonButton_Minimize_Click(object sender, EventArgs e) {
			mainRibbon.Minimized = true;
		}

		private void ribbonButton_Expand_Click(object sender, EventArgs e) {
			mainRibbon.Minimized = false;
		}

		/// <summary>
		/// Logging out needs a Yes and a successful SafeClose of the MDI container. The login
		/// dialog then runs as a non-startup login, and its operator-mode result is not used here.
		/// </summary>
		private void logoutRibbonButton_Click(object sender, EventArgs e) {
			if(GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("ORION_WARNING_LOGOUT"), false)) {
				if (_mdiContainer.SafeClose()) {
					bool operatorMode = false;
					UserLogin(false, out operatorMode);
				}
			}
		}

		/// <summary>
		/// Shows the login dialog, preselecting the current user or else the user stored under the
		/// last login ID. On success it stores the user and their login ID. A user without the
		/// ExitApplication feature is put into operator mode through BeginInvoke, so it starts
		/// after this call returns. Cancelling exits the application and returns false.
		/// </summary>
		private bool UserLogin(bool startup, out bool inOperatorMode) {
			Host.LogRunningStatus("  User Login...", true);
			inOperatorMode = false;

			using(UserLoginForm theFrom = new UserLoginForm()) {
				UserModel cachedUser = Host.User;
				if(cachedUser == null) {
					cachedUser = Host.UserManagerInstance.GetUser(Host.Settings.LastLoginID);
				}

				if(theFrom.SelectDataUI(this, cachedUser, false, false)) {
					Host.User = theFrom.GetData() as UserModel;
					Host.Settings.LastLoginID = Host.User.LoginId;

					if (!Host.IsUserFeatureEnabled(UserFeatureEnum.ExitApplication)) {
						inOperatorMode = true;
						StartOperatorModeDelegate mi = new StartOperatorModeDelegate(StartOperatorMode);
						BeginInvoke(mi, true);
					}

					return true;
				}
				else {
					SafeAppExit();
				}
			}
			return false;
		}

		private void quickOperatorModeRibbonButton_Click(object sender, EventArgs e) {
			StartOperatorMode_TabletOperatorMode(true);
		}

		/// <summary>
		/// Takes the language from the first pressed toggle button in the language menu, copying
		/// its text and image onto the split button. The button's Tag holds the language code.
		/// Falls back to "en" when no button is pressed or the Tag is empty.
		/// </summary>
		private void ribbonToggleButton_Lang_Click(object sender, EventArgs e) {
			string langCode = "en";
			foreach(RibbonItem item in ribbonSplitButton_Language.Items) {
				if(item is RibbonToggleButton) {
					RibbonToggleButton toggleBtn = item as RibbonToggleButton;
					if(toggleBtn.Pressed) {
						ribbonSplitButton_Language.Text = toggleBtn.Text;
						ribbonSplitButton_Language.SmallImage = toggleBtn.SmallImage;
						langCode = toggleBtn.Tag.ToString();
						break;
					}
				}
			}
			if(langCode == string.Empty)
				langCode = "en";

			Host.Language = langCode;
		}

		/// <summary>
		/// Reverse direction: finds the toggle whose Tag matches Host.Language, ignoring case,
		/// shows it on the split button and presses it if it is not already pressed. An empty
		/// language is treated as "en".
		/// </summary>
		private void UpdateRibbonConfigurationBarForLanguageChanged() {
			string langCode = Host.Language;
			if(langCode == string.Empty)
				langCode = "en";

			foreach(RibbonItem item in ribbonSplitButton_Language.Items) {
				if(item is RibbonToggleButton) {
					RibbonToggleButton toggleBtn = item as RibbonToggleButton;
					if(langCode.Equals(toggleBtn.Tag.ToString(), StringComparison.OrdinalIgnoreCase)) {
						ribbonSplitButton_Language.Text = toggleBtn.Text;
						ribbonSplitButton_Language.SmallImage = toggleBtn.SmallImage;
						if(!toggleBtn.Pressed)
							toggleBtn.Pressed = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The view buttons forward to the matching Zoom To handlers with the same sender and
		/// arguments.
		/// </summary>
		private void ribbonButton_SelectionView_Click(object sender, EventArgs e) {
			ribbonButton_ZoomTo_SelectionView_Click(sender, e);
		}

		private void ribbonButton_MessageView_Click(object sender, EventArgs e) {
			ribbonButton_ZoomTo_MessageView_Click(sender, e);
		}

		private void ribbonButton_SubstrateView_Click(object sender, EventArgs e) {
			ribbonButton_ZoomTo_SubstrateView_Click(sender, e);
		}

		private void ribbonButton_PrintheadView_Click(object sender, EventArgs e) {
			ribbonButton_ZoomTo_PrintheadView_Click(sender, e);
		}

		#endregion
	}
}
