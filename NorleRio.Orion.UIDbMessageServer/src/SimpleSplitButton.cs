/*
 * Button that shows a drop-down arrow image at its right edge and opens an attached
 * ContextMenuStrip below itself. A left click on the arrow area or a right click anywhere opens
 * the menu, while other clicks act as normal button clicks. _mouseClick is set on mouse down and
 * cleared only after the base mouse-up has run, which lets OnClick tell a mouse click from a
 * keyboard one.
 */
using System;
using System.Windows.Forms;

using SApplication = System.Windows.Forms.Application;
using SImage = System.Drawing.Image;
using SRectangle = System.Drawing.Rectangle;
using SPoint = System.Drawing.Point;
using SContentAlignment = System.Drawing.ContentAlignment;
using SMessage = System.Windows.Forms.Message;
using SColor = System.Drawing.Color;
using SSystemColors = System.Drawing.SystemColors;
using SFont = System.Drawing.Font;
using SSize = System.Drawing.Size;

namespace NorleRio.Orion.UIDbMessageServer
{
	public class SimpleSplitButton : Button
	{
		ContextMenuStrip _splitMenuStrip = null;
		bool _mouseClick = false;

		public SimpleSplitButton()
			: base()
		{
			ImageAlign = SContentAlignment.MiddleRight;
			Image = ThisUtils.GetResourceImage("SplitButton");
			TextImageRelation = TextImageRelation.TextBeforeImage;
		}

		public void SetMenuStrip(ContextMenuStrip splitMenuStrip)
		{
			_splitMenuStrip = splitMenuStrip;
		}

		protected override void OnClick(EventArgs e)
		{
			// Uses the current cursor position, since Click carries no coordinates; only a
			// mouse click consults it, so a keyboard click always clicks normally.
			SPoint p = PointToClient(new SPoint(Control.MousePosition.X, Control.MousePosition.Y));
			// The arrow zone is the rightmost Image.Width pixels. For example, on a 100-pixel
			// button with a 16-pixel image, the menu opens for X of 84 or more.
			if (_mouseClick && p.X >= (Size.Width - Image.Width))
				ShowMenuUnderControl();
			else
				base.OnClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			_mouseClick = (mevent.Button & MouseButtons.Left) != 0;
			base.OnMouseDown(mevent);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// A right-button release opens the menu and skips the base mouse-up, so no Click is
			// raised.
			if ((mevent.Button & MouseButtons.Right) != 0)
				ShowMenuUnderControl();
			else
				base.OnMouseUp(mevent);
			// Cleared after base.OnMouseUp, which is where a mouse click raises Click, so OnClick
			// still sees it set.
			_mouseClick = false;
		}

		public void ShowMenuUnderControl()
		{
			if (_splitMenuStrip != null)
			{
				// (0, Height) in button coordinates is the lower-left corner, so the menu opens
				// flush under the button. Nothing happens if no menu has been set.
				_splitMenuStrip.Show(this, new SPoint(0, Height), ToolStripDropDownDirection.BelowRight);
			}
		}
	}
}
