/*
 * Paragraph text element whose box is set by its bound rather than measured from the text, with
 * the font optionally resized to fit. Rendering takes the bound, swaps width and height for 90 and
 * 270 degree rotation, subtracts border widths and spacing, and passes the remaining area to
 * TextBitmapGenerator. The font height actually used is then recorded as a runtime property. The
 * AllowSetHeight, AutoFontHeight and MaxFontHeight settings form a chain, and normalization drops
 * each dependent setting whenever the flag above it is off.
 */
using System.Drawing;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
	public class ParaTextElementModel : TextElementModel
	{
		/// <summary>
		/// Returned by ElementIdPrefix for element ids of this type.
		/// </summary>
		public static string IdPrefix = "PText";

		// Properties - visible fields
		public static string PROP_PTEXT_ALLOWSETHEIGHT = "AllowSetHeight";
		public static string PROP_PTEXT_AUTOFONTEIGHT = "AutoFontHeight";
		public static string PROP_PTEXT_MAXFONTHEIGHT = "MaxFontHeight";

		// Properties generated at rendering
		public static string PROP_PTEXT_FONTHEIGHT = "$FontHeight";
		
		#region ====== Constructors ======
		protected ParaTextElementModel()
		{
		}
		public ParaTextElementModel(MessageModel.PrintheadData printheadData) : base (printheadData)
		{
		}
		#endregion

		#region ====== Public properties ======
		public bool AllowSetHeight
		{
			get { return _properties.GetBoolProperty(PROP_PTEXT_ALLOWSETHEIGHT, false); }
			set { SetProperty(PROP_PTEXT_ALLOWSETHEIGHT, value); }
		}

		public bool AutoFontHeight
		{
			get { return _properties.GetBoolProperty(PROP_PTEXT_AUTOFONTEIGHT, false); }
			set { SetProperty(PROP_PTEXT_AUTOFONTEIGHT, value); }
		}

		public int MaxFontHeight
		{
			get
			{
				// A stored MaxFontHeight wins; otherwise the default is the bound height, then the
				// font height, then 0. For example, with bound height 0 and a 24-high font, the
				// default is 24.
				int bodyHeight = this.Bound.Size.Height;
				if (bodyHeight == 0)
					bodyHeight = (this.FontData == null) ? 0 : this.FontData.Height;
				return _properties.GetIntProperty(PROP_PTEXT_MAXFONTHEIGHT, bodyHeight);
			}
			set { SetProperty(PROP_PTEXT_MAXFONTHEIGHT, value); }
		}

		public int FontHeightInUse
		{
			get { return _properties.GetIntProperty(PROP_PTEXT_FONTHEIGHT, 0); }
			// Written during GenerateOriginalBitmap with the font height that rendering ended up
			// using.
			set { SetPropertySilent(PROP_PTEXT_FONTHEIGHT, value); }
		}

		public override string ElementIdPrefix
		{
			get { return IdPrefix; }
		}

		public override int MaxTextLength
		{
			get
			{
				// Never below 4096: a MaxXmlDataLength of 1000 gives 4096, and one of 8000 gives
				// 8000.
				int maxLength = Host.Settings.MaxXmlDataLength;
				if (maxLength < 4096)
					maxLength = 4096;
				return maxLength;
			}
		}
		#endregion

		#region ====== Public methods ======
		public override bool AllowEmbed
		{
			get { return false; }
		}

		// Creates a new object exactly like itself (but not bound to any message)
		public override ElementModel DuplicateObject()
		{
			ParaTextElementModel newText = new ParaTextElementModel(_printheadData);
			newText.Copy(this);
			return newText;
		}

		/// <summary>
		/// The size is taken from the user-set bound for every display format rather than measured
		/// from the text.
		/// </summary>
		protected override Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
		{
			return Bound.Size;
		}

		// Create a simple bitmap, 1bpp, width swaps when rotated, do not call base.GenerateOriginalBitmap
		protected override Bitmap GenerateOriginalBitmap(ElementDisplayFormatEnum format)
		{
			Bitmap textBmp = null;

			// Replace all tag to get display data
			if (_printheadData != null && _printheadData.Printhead != null)
			{
				// Without printhead data this block is skipped and the method returns null.
				string text = GetDisplayData(format);
				FontData fontData = this.FontData;
			

			if (text != string.Empty && fontData.Font != null)
			{
				// get overall dimension
				int width = Bound.Width;
				int height = Bound.Height;
				// Text is laid out unrotated, so a 200x50 bound at 90 degrees gives a layout area
				// 50 wide and 200 high.
				if (Rotation == 90 || Rotation == 270)
				{
					width = Bound.Height;
					height = Bound.Width;
				}

				// Border & BorderSpace
				int borderLeft = 0, borderTop = 0, borderRight = 0, borderBottom = 0;
				int borderSpaceLeft = 0, borderSpaceTop = 0, borderSpaceRight = 0, borderSpaceBottom = 0;
				int borderOffsetX = 0, borderOffsetRight = 0, borderOffsetY = 0, borderOffsetBottom = 0;

				// In this class IsStaticElement always returns true, so border widths and spacing
				// are read here unless a subclass overrides it.
				if (IsStaticElement(false))
				{
					GetBorderWidth(out borderLeft, out borderTop, out borderRight, out borderBottom);
					GetBorderSpace(out borderSpaceLeft, out borderSpaceTop, out borderSpaceRight, out borderSpaceBottom);
				}
				borderOffsetX = borderLeft + borderSpaceLeft;
				borderOffsetRight = borderRight + borderSpaceRight;
				borderOffsetY = borderTop + borderSpaceTop;
				borderOffsetBottom = borderBottom + borderSpaceBottom;
				// Only positive sizes are reduced, so a zero dimension stays 0. For example, width
				// 200 with left border 2, left space 3, right border 2 and right space 3 becomes
				// 190.
				if (width > 0)
					width -= borderOffsetX + borderOffsetRight;
				if (height > 0)
					height -= borderOffsetY + borderOffsetBottom;

				// If NOT allow to specify height, overwrite element Height to 0 for autofit
				// Else, if auto font, calculate suitable font height
				if (!AllowSetHeight)
				{
					height = 0;
				}
				else
				{
					// Auto-sizing only runs when the current font is smaller than MaxFontHeight;
					// the current and maximum heights are passed as bounds, along with the
					// available area and spacing.
					if (AutoFontHeight && fontData.Height < MaxFontHeight)
					{
						fontData = TextBitmapGenerator.CalcParaTextAutoFontHeight(text, fontData, fontData.Height, MaxFontHeight,
						                                                          width, height, Alignment,
						                                                          this.WidthX, this.CharacterSpace,
						                                                          this.LineSpace);
					}
				}
				// record acutal font height
				FontHeightInUse = fontData.Height;

				// text
				textBmp = TextBitmapGenerator.GetParaTextBitmapWithWidthX(text, fontData, width, height,
																	      Alignment, this.WidthX,
				                                                          this.CharacterSpace, this.LineSpace,
				                                                          borderOffsetX, borderOffsetY,
				                                                          borderOffsetRight, borderOffsetBottom);

				// Draw border
				MonoBitmapDotMatrixHelper.DrawBorderOnBitmap(textBmp, borderLeft, borderTop, borderRight, borderBottom);

				// display info
				if (textBmp == null)
					_renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_RENDERERROR", Id);
			}
			else
			{
				// display info
				if (text == string.Empty)
					_renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_EMPTYDATA", Id);
				else if (fontData.Font == null)
					_renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_INVALIDFONT", Id);

				// The blank fallback uses the unrotated bound, so the element keeps its footprint
				// when text is empty or the font cannot be loaded.
				textBmp = MonoBitmapDotMatrixHelper.GenerateBlank1bppBitmap(Bound.Width, Bound.Height, true);
			}
			}
			
			return textBmp;
		}

		// Returns a string consisting of all characters in the text (no space or tag)
		protected override string GetIncludedChars()
		{
			StringBuilder includedChars = new StringBuilder();
			MergeCharToStringBuilder(includedChars, Data);
			return includedChars.ToString();
		}

		#endregion
		#region ====== Protected methods ======
		// Calculating for preview and printing, these three callbacks are only different with TextElementModel
		public override bool IsStaticElement(bool shallowCheck)
		{
			// Always true: this element renders into a fixed box and so always takes the border
			// path in GenerateOriginalBitmap.
			return true;
		}

		public override void UpdateElementType(PropertyList properties)
		{
		}

		/// <summary>
		/// Runs the base normalization first, then clears settings that have no effect. With
		/// AllowSetHeight off, all three height settings are removed. With it on but AutoFontHeight
		/// off, AllowSetHeight stays and the other two are removed.
		/// </summary>
		protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
		{
			base.NormalizeElementProperties(ref properties, includeRuntimeProperties);

			if (!properties.GetBoolProperty(PROP_PTEXT_ALLOWSETHEIGHT, false))
			{
				properties.RemoveProperty(PROP_PTEXT_ALLOWSETHEIGHT);
				properties.RemoveProperty(PROP_PTEXT_AUTOFONTEIGHT);
				properties.RemoveProperty(PROP_PTEXT_MAXFONTHEIGHT);
			}
			if (!properties.GetBoolProperty(PROP_PTEXT_AUTOFONTEIGHT, false))
			{
				properties.RemoveProperty(PROP_PTEXT_AUTOFONTEIGHT);
				properties.RemoveProperty(PROP_PTEXT_MAXFONTHEIGHT);
			}
		}
		#endregion
}
}
