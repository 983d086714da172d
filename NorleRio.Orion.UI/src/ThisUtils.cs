using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using C1.Win.C1Command;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Resources and child-form helpers of this library (the same helpers as the other parts' ThisUtils).
    /// </summary>
    internal static class ThisUtils
    {
        private static ResourceManager _resourceManager = null;

        public static ResourceManager ThisResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = Properties.Resources.ResourceManager;
                return _resourceManager;
            }
        }

        /// <summary>
        /// Fetch a string from the resource table; called as ThisUtils.GetResourceString("KEY", ...) or "KEY".GetResourceString(...)
        /// </summary>
        public static string GetResourceString(this string name, params object[] args)
        {
            string str = ThisResourceManager.GetString(name);
            if ((args != null) && (args.Length > 0) && (str != null) && (str.Length > 0))
                return string.Format(str, args);
            else
                return str;
        }

        public static Image GetResourceImage(string name)
        {
            object obj = ThisResourceManager.GetObject(name);
            if ((obj != null) && (obj is Image))
                return obj as Image;
            else
                return null;
        }

        public static VisualStyle GetVisualStyle()
        {
            VisualStyle vs;
            if (!Enum.TryParse(Host.PaintTheme.VisualStyle, out vs))
                vs = VisualStyle.Office2013;
            return vs;
        }

        public static TabStyleEnum GetTabStyle()
        {
            TabStyleEnum e;
            if (!Enum.TryParse(Host.PaintTheme.TabStyle, out e))
                e = TabStyleEnum.ExplorerBarPlusPlus;
            return e;
        }

        /// <summary>
        /// Display a form as a child of a container, filling it
        /// </summary>
        public static void DisplayPanelChildIn(this Form form, Control.ControlCollection controls)
        {
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Size = new Size(1, 1); // Resize needs to make the child form flow layout
            if (controls.IndexOf(form) < 0) controls.Add(form);
            form.Dock = DockStyle.Fill;
            try
            {
                form.Visible = true;
            }
            catch (Exception ex)
            {
                form.Visible = false;
                controls.Remove(form);
                throw new Exception(ex.Message, ex.GetBaseException());
            }
        }

        /// <summary>
        /// Display a form as a child of a container at its own size, with the container's back colour
        /// </summary>
        public static void DisplayPanelChildWithOriginalSizeIn(Form form, Control.ControlCollection controls)
        {
            form.SuspendLayout();
            try
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Location = new Point(0, 0);
                if (controls.IndexOf(form) < 0) controls.Add(form);
                form.BackColor = Color.FromArgb(255, form.Parent.BackColor);
                form.Visible = true;
            }
            catch (Exception ex)
            {
                form.Visible = false;
                controls.Remove(form);
                throw new Exception(ex.Message, ex.GetBaseException());
            }
            finally
            {
                form.ResumeLayout();
            }
        }

        /// <summary>
        /// Display a control as a child of a container, filling it; called as control.DisplayChildControlIn(controls)
        /// </summary>
        public static void DisplayChildControlIn(this Control control, Control.ControlCollection controls)
        {
            control.Size = new Size(1, 1); // Resize needs to make the child panel flow layout
            controls.Add(control);
            control.Dock = DockStyle.Fill;
            try
            {
                control.Visible = true;
            }
            catch (Exception ex)
            {
                control.Visible = false;
                throw new Exception(ex.Message, ex.GetBaseException());
            }
        }
    }
}
