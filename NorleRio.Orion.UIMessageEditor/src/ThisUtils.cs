/*
 * Helpers for the message editor that read strings and images from the project's resources and
 * embed a form or control inside a control collection. The resource manager is fetched once and
 * reused. Each display helper adds the child to the collection, then shows it. If showing fails,
 * it hides the child and throws a new exception carrying the base exception as inner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Resources;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIMessageEditor
{
	// Note: internal class, but public members
	internal static class ThisUtils
	{
		/// <summary>
		/// Cache filled on the first read of ThisResourceManager.
		/// </summary>
		private static ResourceManager _resourceManager;
		
		public static ResourceManager ThisResourceManager
		{
			get
			{
				if (_resourceManager == null)
				{
					_resourceManager = Properties.Resources.ResourceManager;
				}
				return _resourceManager;
			}
		}

		public static string GetResourceString(string name, params object[] args)
		{
			string format = ThisResourceManager.GetString(name);
			// Formats only when arguments are given and the format is non-empty, so "Count {0}"
			// with 3 gives "Count 3". Otherwise the raw string is returned, or null for an unknown
			// name.
			return ((args != null && args.Length != 0 && format != null) && format.Length > 0) ? string.Format(format, args) : format;
		}
		
		public static Image GetResourceImage(string name)
		{
			object resource = ThisResourceManager.GetObject(name);
			// Yields null both for a missing name and for a resource that is not an Image.
			return ((resource == null) || !(resource is Image)) ? null : resource as Image;
		}

		public static void DisplayPanelChildIn(Form form, Control.ControlCollection controls)
		{
			form.TopLevel = false;
			form.FormBorderStyle = FormBorderStyle.None;
			form.Size = new Size(1, 1);
			// The check keeps a form that is already present from being added twice.
			if (controls.IndexOf(form) < 0) controls.Add(form);
			form.Dock = DockStyle.Fill;
			try
				{
					form.Visible = true;
				}
				catch (Exception e)
				{
					form.Visible = false;
					controls.Remove(form);
					// The original stack trace survives only inside the inner exception.
					throw new Exception(e.Message, e.GetBaseException());
				}
				
		}

		public static void DisplayPanelChildWithOriginalSizeIn(Form form, Control.ControlCollection controls)
		{
			form.SuspendLayout();

			try
			{
				form.TopLevel = false;
				form.FormBorderStyle = FormBorderStyle.None;
				form.Location = new Point(0, 0);
				if (controls.IndexOf(form) < 0) controls.Add(form);

				// to ensure it will have a same background color with what dock fill outcome.
				form.BackColor = Color.FromArgb(255, form.Parent.BackColor);

				form.Visible = true;
			}
				catch (Exception e)
			{
				form.Visible = false;
				controls.Remove(form);
				throw new Exception(e.Message, e.GetBaseException());
			}
			finally
			{
				form.ResumeLayout();
			}
		}

		public static void DisplayChildControlIn(Control control, Control.ControlCollection controls)
		{
			control.Size = new Size(1, 1);
			// This is added without a membership check, and it stays in the collection if showing
			// fails.
			controls.Add(control);
			control.Dock = DockStyle.Fill;
			try
				{
					control.Visible = true;
				}
			catch (Exception e)
			{
				control.Visible = false;
				throw new Exception(e.Message, e.GetBaseException());
			}
		}
	} // end of class ThisUtils
}
