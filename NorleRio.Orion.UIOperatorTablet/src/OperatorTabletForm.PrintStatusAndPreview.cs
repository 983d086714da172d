/*
 * Turns printer properties read from _printerInfo into the print status label (text, colour and a
 * blink marker kept in its Tag) and into the visibility and enabled state of the jetting, print
 * and repeat start/stop buttons; the blink method later reads that Tag. It also builds the print
 * preview: each connected head's preview file is loaded, rotated, masked by raster mode and placed
 * in its own horizontal band of one 1bpp bitmap. That bitmap may be widened to the substrate,
 * expanded by a dot pattern for DOD printers, split by dotted lines and stamped with failure
 * notices. It also fills the message list from _messageFileList through a wildcard filter and
 * highlights the message being printed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
	public partial class OperatorTabletForm : OrionFormBaseWithScanner
	{
        /// <summary>
        /// Raises PrintTriggerStatusChangeHanlder with _printerInfo before anything else. Jetting
        /// status is read only for CIJ printers; for all other printers it stays Unknown, so none
        /// of the jetting branches match and only the print or repeat state decides the label.
        /// </summary>
        protected void UpdateUIData_PrintTriggerStatus()
        {
			if (this.PrintTriggerStatusChangeHanlder != null)
			{
                this.PrintTriggerStatusChangeHanlder(this, new DataEventArgs(_printerInfo));
			}

			var printJettingStatus = JettingStatusEnum.Unknown;
			var isPrinterTypeCIJ = false;
			if (_printer != null)
			{
				isPrinterTypeCIJ = _printer.PrinterType.IsCIJPrinter();
				if (isPrinterTypeCIJ)
				{
					// The raw integer, -1 when the property is absent, is cast to the enum without
					// a range check.
					var statusValue =_printerInfo.GetIntProperty(PROP_JETTING_STATUS, -1);
					printJettingStatus = (JettingStatusEnum)statusValue;
				}
			}

			var printStatus = _printerInfo.GetIntProperty(PROP_PRINT_STATUS, -1);
			var manualRepeatPrintStatus = _printerInfo.GetIntProperty(PROP_MANUAL_REPEAT_PRINT, -1);

			var printTrigger = _printerInfo.GetProperty(PROP_REPEAT_TRIGGER, string.Empty);

			var isRepeatModeMessage = _printerInfo.GetBoolProperty(PROP_IS_REPEATMODE_MESSAGE, false);
			// The trigger comparison ignores case, so "manual" also counts; an absent trigger
			// reads as empty and is not manual.
			var isManualPrint = printTrigger.Equals("Manual", StringComparison.OrdinalIgnoreCase);

			// Every later use of the manual-repeat status is also guarded by isRepeatModeMessage,
			// so for other messages the zeroed value is never shown.
			if (!isRepeatModeMessage)
			{
				manualRepeatPrintStatus = 0;
			}

			var statusText = string.Empty;
			var statusColor = Color.Transparent;
			var blinkTag = false;

            // Transitional and failed jetting states take priority over print state and always
            // blink: blue while jetting changes, red when invalid or failed.
            if (printJettingStatus == JettingStatusEnum.IsJetting)
            {
                statusText = ThisUtils.GetResourceString("OPERATOR_JETSTATUS_JETTING");
                statusColor = Color.Blue;
				blinkTag = true;
            }
            else if (printJettingStatus == JettingStatusEnum.IsInjectingInk)
            {
                statusText = ThisUtils.GetResourceString("OPERATOR_JETSTATUS_INJECTING");
                statusColor = Color.Blue;
				blinkTag = true;
            }
			else if (printJettingStatus == JettingStatusEnum.IsStoppingJetting)
			{
				statusText = ThisUtils.GetResourceString("OPERATOR_JETSTATUS_STOPJETTING");
				statusColor = Color.Blue;
				blinkTag = true;
			}
            else if (printJettingStatus == JettingStatusEnum.InvalidStatus)
            {
                statusText = ThisUtils.GetResourceString("OPERATOR_JETSTATUS_INVALID");
                statusColor = Color.Red;
				blinkTag = true;
            }
            else if (printJettingStatus == JettingStatusEnum.JetFailed)
            {
                statusText = ThisUtils.GetResourceString("OPERATOR_JETSTATUS_JETTINGFAIL");
                statusColor = Color.Red;
				blinkTag = true;
            }
            else
            {
				// A manual-trigger repeat message reports its repeat flag instead of the print
				// status. For example, a repeat message with trigger "Manual" and repeat flag
				// Start shows blue "repeat printing" even when the print status is not Start.
				if (isRepeatModeMessage && isManualPrint)
				{
					if (manualRepeatPrintStatus == (int)StartFlag.Start)
					{
						statusText = ThisUtils.GetResourceString("OPERATOR_STATUS_REPEATPRINTING");
						statusColor = Color.Blue;
					}
					else
					{
						statusText = ThisUtils.GetResourceString("OPERATOR_STATUS_REPEATNOTPRINTING");
						statusColor = Color.Red;
					}
				}
				else
				{
					if (printStatus == (int)StartFlag.Start)
                    {
                        statusText = ThisUtils.GetResourceString("OPERATOR_STATUS_PRINTING");
                        statusColor = Color.Green;
                    }
                    else if (printJettingStatus == JettingStatusEnum.StopJettingCompleted)
                    {
                        statusText = ThisUtils.GetResourceString("OPERATOR_STATUS_NOTJETTING");
                        statusColor = Color.Red;
                    }
                    else
                    {
                        statusText = ThisUtils.GetResourceString("OPERATOR_STATUS_NOTPRINTING");
                        statusColor = Color.Red;
                    }
				}

				// The steady print and repeat states never blink.
				blinkTag = false;
            }

			// 更新'开墨'按扭
			startJettingButton.Visible =
				printJettingStatus == JettingStatusEnum.StopJettingCompleted ||
				printJettingStatus == JettingStatusEnum.InvalidStatus ||
				printJettingStatus == JettingStatusEnum.JetFailed;
			// Start-jetting is clickable exactly when it is shown.
			startJettingButton.Enabled = startJettingButton.Visible;

			// 更新'关墨'按扭
			stopJettingButton.Visible = 
				printJettingStatus == JettingStatusEnum.IsInjectingInk ||
				printJettingStatus == JettingStatusEnum.IsJetting ||
				printJettingStatus == JettingStatusEnum.IsStoppingJetting ||
				printJettingStatus == JettingStatusEnum.JetCompleted;
			// Stop-jetting is shown during every jetting transition but is clickable only once
			// jetting has completed.
			stopJettingButton.Enabled = printJettingStatus == JettingStatusEnum.JetCompleted;

			// 更新'开始打印'及'停止打印'按扭
			bool hasPrintingPermission = Host.IsUserFeatureEnabled(UserFeatureEnum.PrintingStartStop);

			// Manual repeat messages get the repeat pair and everything else gets the print pair;
			// within each pair exactly one button is visible, depending on whether that flag
			// equals Start.
			startRepeatButton.Visible = isRepeatModeMessage && isManualPrint && manualRepeatPrintStatus != (int)StartFlag.Start;
			stopRepeatButton.Visible = isRepeatModeMessage && isManualPrint && manualRepeatPrintStatus == (int)StartFlag.Start;

			startPrintButton.Visible = (!isRepeatModeMessage || !isManualPrint) && printStatus != (int)StartFlag.Start;
			stopPrintButton.Visible = (!isRepeatModeMessage || !isManualPrint) && printStatus == (int)StartFlag.Start;


			// Starting needs the permission and, on CIJ printers, completed jetting; non-CIJ
			// printers ignore jetting state. Stopping needs only the permission.
			startRepeatButton.Enabled = hasPrintingPermission && startRepeatButton.Visible && (!isPrinterTypeCIJ || printJettingStatus == JettingStatusEnum.JetCompleted);
			startPrintButton.Enabled = hasPrintingPermission && startPrintButton.Visible && (!isPrinterTypeCIJ || printJettingStatus == JettingStatusEnum.JetCompleted);

			stopRepeatButton.Enabled = hasPrintingPermission && stopRepeatButton.Visible;
			stopPrintButton.Enabled = hasPrintingPermission && stopPrintButton.Visible;

			#region Print status
			// The "blink" marker is read by UpdateUIData_BlinkPrintStatus; an empty Tag means
			// steady text.
			printingToolStripStatusLabel.Tag = (blinkTag ? "blink" : "");
			printingToolStripStatusLabel.Text = statusText;
			printingToolStripStatusLabel.BackColor = statusColor;
			#endregion
        }

		/// <summary>
		/// Each call flips a blinking label's text colour between White and its own background
		/// colour, so the text vanishes on every other call; a non-blinking label is reset to
		/// White. Head temperature labels with a non-null Tag toggle visibility on each call, and
		/// all the others are forced visible.
		/// </summary>
		private void UpdateUIData_BlinkPrintStatus()
		{
			var blinkTag = printingToolStripStatusLabel.Tag as string;
            if (string.IsNullOrEmpty(blinkTag))
			{
				printingToolStripStatusLabel.ForeColor = Color.White;
			}
			else
			{
				if (printingToolStripStatusLabel.ForeColor == printingToolStripStatusLabel.BackColor)
					printingToolStripStatusLabel.ForeColor = Color.White;
				else
					printingToolStripStatusLabel.ForeColor = printingToolStripStatusLabel.BackColor;
			}

			foreach (var label in _headTemperatureLabels)
            {
                if (label.Tag != null)
                    label.Visible = !label.Visible;
                else
                    label.Visible = true;
            }
		}

        /// <summary>
        /// Builds one name per connected head, numbered from 1, from PREVIEW_FILENAME_FORMAT with
        /// the temp folder and the head number; with zero heads the array is empty.
        /// </summary>
        private String[] GetPreviewImageFileNames()
        {
            String[] fileNames = new String[_connectedHeadCount];
            for (int i = 0; i < fileNames.Length; i++)
            {
                fileNames[i] = String.Format(PREVIEW_FILENAME_FORMAT, _tempFolder, i+1);
            }

            return fileNames;
        }

		/// <summary>
		/// A missing width defaults to 0, and missing margin or jets default to -1, which
		/// MergePreviewImage treats as a head to skip.
		/// </summary>
		void UpdateUIData_PrintPreviewImage()
		{
			String[] previewFiles = GetPreviewImageFileNames();

            int[] substrateWidths = new int[_connectedHeadCount];
            int[] margins = new int[_connectedHeadCount];
            int[] jets = new int[_connectedHeadCount];
            for (int i = 0; i < jets.Length; i++)
            {
                substrateWidths[i] = _printerInfo.GetIntProperty(string.Format(PROP_SUBSTRATEWIDTH_BASE, i + 1), 0);
                margins[i] = _printerInfo.GetIntProperty(string.Format(PROP_PRINTHEADMARGIN_BASE, i + 1), -1);
                jets[i] = _printerInfo.GetIntProperty(string.Format(PROP_PRINTHEADJETS_BASE, i + 1), -1);
            }

			// The substrate is drawn only when the box is checked and the printer type does not
			// ignore substrate.
			var showSubstrate = substrateSizeCheckBox.Checked;
			if (_printer != null && _printer.PrinterType != null)
			{
				showSubstrate &= !_printer.PrinterType.IgnoreSubstrate;
			}

			var previewBmpOK = false;
			Image image = MergePreviewImage(substrateWidths, margins, jets,
				previewFiles, _printer, showSubstrate,out previewBmpOK);
            SetPreviewBitampOK(previewBmpOK);

            Size oldSize = Size.Empty;
			if (previewPictureBox.Image != null) oldSize = previewPictureBox.Image.Size;
            previewPictureBox.Image = image;
            previewPictureBox.Visible = previewPictureBox.Image != null;

            // While _needAdjustZoomFactor is set, an image larger than the panel in either
            // dimension gets the computed zoom and any other image gets 1. The flag clears only
            // after a fully loaded preview, so a failed preview is re-zoomed next time. Otherwise
            // the image is repositioned only when it disappeared or changed size.
            if (_needAdjustZoomFactor && image != null)
            {
                float zoomFactor = 1;
                if (image.Size.Width > previewPanel.Width ||
                    image.Size.Height > previewPanel.Height)
                {
                    zoomFactor = CalculateAutoZoomFactor();
                }
                previewPanel.ChangeZoomFactor(zoomFactor, true);
                if(previewBmpOK) _needAdjustZoomFactor = false;
            }
            else if (image == null || oldSize != image.Size)
            {
                RepositionPreviewImage();
            }
		}

        /// <summary>
        /// Writes the localized failure text with the head number in black on a white 24bpp bitmap,
        /// then converts it to 1bpp. The intermediate bitmap is disposed here, and the caller must
        /// dispose the returned one.
        /// </summary>
        Bitmap CreatePrintPreviewFailureBitmap(int width, int height, int headNo)
        {
            Bitmap bmp = null;
            using (Bitmap grayscaleBmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (Graphics gr = Graphics.FromImage(grayscaleBmp))
                {
                    System.Drawing.SolidBrush whiteBrush = new SolidBrush(Color.White);
                    System.Drawing.SolidBrush blackBrush = new SolidBrush(Color.Black);
                    System.Drawing.Rectangle rect = new Rectangle(0, 0, width, height);
                    gr.FillRectangle(whiteBrush, rect);

                    String msg = ThisUtils.GetResourceString("OPERATOR_INFO_PRINTPREVIEWFAILURE", headNo);
                    gr.DrawString(msg, this.printingToolStripStatusLabel.Font, blackBrush, 0, 0);

                    bmp = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(grayscaleBmp, -1);
                }
            }

            return bmp;
        }

		/// <summary>
		/// Stacks heads vertically with one band per file, each band printer.Jets rows high before
		/// clamping, and shifts each head right by its margin minus the smallest margin. Returns
		/// null when there are no files or no printer. previewBmpOK becomes true only when no
		/// head's file failed to load.
		/// </summary>
		Image MergePreviewImage(int[] substrateWidths,
			int[] printheadMargins, int[] printheadJets,
			String[] imageFiles,
			PrinterModel printer,
			bool showSubstrate,
			out bool previewBmpOK)
		{
            previewBmpOK = false;

            if (imageFiles.Length == 0 || printer == null) return null;

			int totalWidth = 0;
			int totalHeight = printer.Jets;

			Bitmap[] bmps = new Bitmap[imageFiles.Length];

			#region Load bitmaps
			// The smallest non-negative margin, or 0 if there is none. For margins {30, 10, -1},
			// minMargin is 10, head 1 is offset 20, head 2 is offset 0 and head 3 is skipped.
			int minMargin = int.MaxValue;
			for (int i = 0; i < printheadMargins.Length; i++)
			{
				if (printheadMargins[i] >= 0 &&
					printheadMargins[i] < minMargin)
				{
					minMargin = printheadMargins[i];
				}
			}
			if (minMargin == int.MaxValue) minMargin = 0;

			NorleRio.Orion.Model.MessageModel.PrinterData.RasterModeEnum rasterMode = (NorleRio.Orion.Model.MessageModel.PrinterData.RasterModeEnum)_printerInfo.GetIntProperty(PROP_CIJ_RASTER_MODE, -1);
			// Raster mode rows are derived from the first printhead's jet count and applied to
			// every head.
			byte[] rasterModeData = NorleRio.Orion.Model.MessageModel.PrinterData.GetRasterModeData(rasterMode, _printer.Printheads[0].Jets);
            bool[] beingLoadedOK = new bool[imageFiles.Length];
			var bmpLoadError = false;
            for (int i = 0; i < imageFiles.Length; i++)
            {
                beingLoadedOK[i] = true;
                // Heads without a valid margin or jet count are not loaded and stay marked as
                // loaded OK, so their band stays blank with no failure notice.
                if (i < printheadMargins.Length && printheadMargins[i] >= 0 && printheadJets[i] > 0)
                {
					bmps[i] = FileIOUtility.LoadBitmapFromFile(imageFiles[i]);
					if (bmps[i] != null)
					{
						// Width is measured after the 90-degree rotation. For a rotated width of
						// 500, margin 30 and minMargin 10, totalWidth grows to at least 520.
						bmps[i].RotateFlip(RotateFlipType.Rotate90FlipNone);
						ApplyRasterModeOnBmp(bmps[i], rasterModeData, totalHeight);
						if (totalWidth < bmps[i].Width + printheadMargins[i] - minMargin)
							totalWidth = bmps[i].Width + printheadMargins[i] - minMargin;
					}
					else
					{
						bmpLoadError = true;
					}
                    beingLoadedOK[i] = (bmps[i] != null);
                }
            }

			// With no head loaded, a 400-pixel width still gives a blank canvas.
			if (totalWidth == 0) totalWidth = 400;
			#endregion
			
			#region Create bitmap_1bpp
			// Adds the stripped common margin back so each offset becomes the absolute margin,
			// then widens to the widest positive substrate width.
			if (showSubstrate)
			{
				totalWidth += minMargin;
				minMargin = 0;
				foreach (int width in substrateWidths)
				{
					if (width > 0 && totalWidth < width)
						totalWidth = width;
				}
			}
			#region Apply dot pattern if needed
			Bitmap bmp_tempResult = null;
			int copyX = 1;
			int copyY = 1;
			// For DOD printers each pixel later grows to copyX by copyY; copyX shrinks, down to 1,
			// until totalWidth times copyX fits MAX_BITMAP_WIDTH.
			if (printer.PrinterType.IsDODPrinter())
			{
				copyX = Host.PaintTheme.DODPrinterDotPattern.Width;
				copyY = Host.PaintTheme.DODPrinterDotPattern.Height;
				if(totalWidth  * copyX > MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH)
					copyX = Math.Max(1, MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH / totalWidth);
			}

			// Both clamps leave room for the later expansion. With two heads and copyY 2, for
			// example, each band is capped at a quarter of MAX_BITMAP_HEIGHT.
			if (totalWidth > MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH  / copyX)
			{
				totalWidth = MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH  / copyX;
			}

			if (totalHeight > MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT / copyY / imageFiles.Length)
			{
				totalHeight = MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT / copyY / imageFiles.Length;
			}

			bmp_tempResult = new Bitmap(totalWidth, totalHeight * imageFiles.Length, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
			#endregion
			int helperLineLeft;
			int helperLineTop;
			// All heads are written into this byte copy, and the canvas is updated in one
			// SetBitmapDataFromBytes call afterwards.
			byte[] bmp_tempResult_bytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp_tempResult, out helperLineLeft, out helperLineTop, 0xFF);

			for (int i = 0; i < bmps.Length; i++)
			{
				if (bmps[i] != null)
				{
					int jet = printheadJets[i];
					// Band i starts at row totalHeight * i; a jet count of 0 falls back to the
					// first printhead's jets.
					if (jet == 0) jet = printer.Printheads[0].Jets;
					MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(bmps[i], true, bmp_tempResult_bytes, helperLineLeft, helperLineTop, printheadMargins[i] - minMargin, totalHeight * i, 0, jet);

					// Each source bitmap is disposed once copied, but the array keeps its
					// references; later code uses only bmps.Length.
					bmps[i].Dispose();
				}
			}

		    MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmp_tempResult, bmp_tempResult_bytes);

			#region Apply dot pattern if needed
			// If copyX was reduced, the theme pattern is replaced by one copyX wide. The expanded
			// bitmap replaces the canvas and the old one is disposed; bytes are re-read because
			// the dimensions changed, so row offsets below are multiplied by copyY.
			if (printer.PrinterType.IsDODPrinter())
			{
				DotPattern dotPattern = Host.PaintTheme.DODPrinterDotPattern;
				if (dotPattern.Width > copyX)
				{
					dotPattern = DotPattern.GetDotPatternOfWidth(copyX);
				}
				Bitmap tempBmp = bmp_tempResult;
				bmp_tempResult = MonoBitmapDotMatrixHelper.ApplyDotPattern(tempBmp, dotPattern,
					printer.Configuration.CharacterWidthPercentage);
				tempBmp.Dispose();
			}
			#endregion
			bmp_tempResult_bytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp_tempResult, out helperLineLeft, out helperLineTop, -1);


			#region Separetor helper line
			// Alternating-bit bytes (0xAA) draw a dotted line across the full expanded width, one
			// row below the top of each band after the first.
			if (bmps.Length > 1)
			{
				byte[] byteDataHelper = new byte[totalWidth*copyX/8 + 1];
				for (int i = 0; i < byteDataHelper.Length; i++) byteDataHelper[i] = 0xAA;

				for (int i = 1; i < bmps.Length; i++)
				{
					MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(byteDataHelper,
						totalWidth*copyX, 1, bmp_tempResult_bytes, helperLineLeft, helperLineTop, 0,
						totalHeight*i*copyY + 1);
				}
			}
			#endregion
            #region Failure notification in preview
            // A 600 by 40 notice is drawn two rows below the top of each band whose file failed to
            // load, after the separators.
            var hasError = bmpLoadError;
	        if (hasError)
            {
                for (int i = 0; i < beingLoadedOK.Length; i++)
                {
                    if (!beingLoadedOK[i])
                    {
                        Bitmap failureBmp = CreatePrintPreviewFailureBitmap(600, 40, i + 1);
						try
						{
							MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(failureBmp, false,
								bmp_tempResult_bytes, helperLineLeft, helperLineTop,
								0, totalHeight * i * copyY + 2, 0, 0);
						}
						finally
						{
							if(failureBmp != null) failureBmp.Dispose();
						}
					}
                }
            }
            #endregion
            // Commits the separators and notices; previewBmpOK reflects only file load errors.
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmp_tempResult, bmp_tempResult_bytes);

            previewBmpOK = !hasError;

			return bmp_tempResult;
			#endregion
		}

		/// <summary>
		/// Runs only when there is raster data or the image is taller than maxHeight. A taller
		/// image has its middle rows moved to the top: height 40 with maxHeight 32 gives middle 4,
		/// so rows 4 to 35 become rows 0 to 31. offsetX is used as the byte length of one row, and
		/// each row whose raster byte is 0 is cleared, up to the bitmap height.
		/// </summary>
		private void ApplyRasterModeOnBmp(Bitmap bmp, byte[] rasterModeData, int maxHeight)
		{
			int offsetX;
			int offsetY;

			if (bmp != null && (rasterModeData != null || bmp.Height > maxHeight))
			{
				byte[] bmpBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp, out offsetX, out offsetY, -1);

				if (bmp.Height > maxHeight)
				{
					int middle = (bmp.Height - maxHeight)/2;
					Array.Copy(bmpBits, middle*offsetX, bmpBits, 0, maxHeight*offsetX);
				}

				if (rasterModeData != null)
				{
					for (int i = 0; i < rasterModeData.Length; i++)
					{
						if (i >= bmp.Height)
						{
							break;
						}
						if (rasterModeData[i] == 0)
						{
							int lineStartPos = i*offsetX;
							for (int j = 0; j < offsetX; j++)
							{
								bmpBits[lineStartPos + j] = 0;
							}
						}
					}
				}

				MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmp, bmpBits);
			}
		}

		/// <summary>
		/// Matches item text against the printing message case-sensitively; the match gets the
		/// icon, selection and scroll-into-view, and every other item is cleared.
		/// </summary>
		protected void UpdateUIData_SetCurrentPrintingMessage()
		{
			string currentMessage = GetPrintingMessage();

			messageListView.BeginUpdate();
			foreach (ListViewItem item in messageListView.Items)
			{
                string fileName = item.Text;

				if (currentMessage.Equals(fileName))
				{
					item.ImageKey = "message";
					item.Selected = true;
					item.EnsureVisible();
				}
				else
				{
					item.ImageKey = string.Empty;
					item.Selected = false;
				}
			}
			messageListView.EndUpdate();
		}

		/// <summary>
		/// Export and delete need at least one file; print, preview and counter info need a
		/// selection, and counter info also needs a tracking mode other than None.
		/// </summary>
		protected void UpdateUIData_MessageListTab()
		{
			UpdateUIData_MessageList();

			exportMessageButton.Enabled = _messageFileList.Count > 0;
			deleteMessageButton.Enabled = _messageFileList.Count > 0;
			printMessageButton.Enabled = messageListView.SelectedItems.Count > 0;
			previewMessageButton.Enabled = messageListView.SelectedItems.Count > 0;
            counterInfoButton.Enabled = Host.Settings.OpModeTrackCounter != OpModeTrackCounterEnum.None
                                      && messageListView.SelectedItems.Count > 0;
		}
		#region Write messages
		/// <summary>
		/// Rebuilds the list through a wildcard filter: '.' is escaped, '?' matches one character,
		/// '*' matches any run, case is ignored, and other regex characters pass through unchanged.
		/// The pattern is not anchored, so "a?c*" becomes "(?i)a.c.*" and matches any name
		/// containing such text. The message being printed is always listed, whatever the filter.
		/// Exceptions are swallowed, EndUpdate still runs, and the printing message is re-marked
		/// afterwards.
		/// </summary>
		protected void UpdateUIData_MessageList()
		{
			messageListView.BeginUpdate();
			try
			{
				if (_messageFileList != null)
				{
					messageListView.Items.Clear();
					ListViewItem item;
					String filterString = filterTextBox.Text.Trim();
					System.Text.RegularExpressions.Regex regex = null;
					if (!String.IsNullOrEmpty(filterString))
					{
						string pattern = filterString;
						pattern = pattern.Replace(".", @"\.");
						pattern = pattern.Replace("?", ".");
						pattern = pattern.Replace("*", ".*");
						pattern = "(?i)" + pattern;	//忽略大小写
						regex = new System.Text.RegularExpressions.Regex(pattern, 
							System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.Singleline);
					}

				    var currentMessageName = GetPrintingMessage();
					foreach (var file in _messageFileList)
					{
						var messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(file.FileName);
                        if (regex == null || regex.IsMatch(messageName) || 
							currentMessageName.Equals(messageName, StringComparison.OrdinalIgnoreCase))
						{
							item = new ListViewItem(messageName);
							item.SubItems.AddRange(new string[] 
										{
											file.FileDatetimeString,
											file.FileLengthUI
										});
							// The subitems show the formatted strings, while their Tags keep the
							// file object and the raw date and length values.
							item.SubItems[0].Tag = file;
							item.SubItems[1].Tag = file.FileDatetime;
							item.SubItems[2].Tag = file.FileLength;
							messageListView.Items.Add(item);
						}
					}
				}
			}
			catch
			{
			}
			messageListView.EndUpdate();

			UpdateUIData_PrinterStatus(UIUpdateFlagEnum.CurrentPrintingInMessageList);
		}
		#endregion

        /// <summary>
        /// Every text change rebuilds the whole list.
        /// </summary>
        private void filterTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateUIData_MessageList();
        }

		#region Dispose
		/// <summary>
		/// Disposes the designer components container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
