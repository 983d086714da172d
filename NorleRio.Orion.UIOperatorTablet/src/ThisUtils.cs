using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace NorleRio.Orion.UIOperatorTablet
{
    internal static class ThisUtils
    {
        /// <summary>
        /// Get this library resource manager
        /// </summary>
        public static ResourceManager ThisResourceManager
        {
            get
            {
                // The manager is fetched on first use and cached; concurrent first calls may both
                // assign, but they get the same manager.
                if (_resourceManager == null)
                {
                    _resourceManager = Properties.Resources.ResourceManager;
                }

                return _resourceManager;
            }
        }

        /// <summary>
        /// Fetch a string from the resource table
        /// </summary>
        /// <param name="name">The resource name of an string</param>
        /// <param name="args">format arguments for the found string</param>
        /// <returns></returns>
        public static string GetResourceString(string name, params object[] args)
        {
            // GetString returns null for an unknown name, and that null is passed on to the caller
            // and into label texts.
            string stringValue = ThisResourceManager.GetString(name);

            // Formatting is skipped with no args or an empty string, so braces in an unformatted
            // resource stay as written.
            if (args != null && args.Length > 0 && stringValue != null && stringValue.Length > 0)
            {
                return string.Format(stringValue, args);
            }

            return stringValue;
        }

        /// <summary>
        /// Get an image from the resource table
        /// </summary>
        /// <param name="name">The resource name of an image</param>
        /// <returns></returns>
        public static Image GetResourceImage(string name)
        {
            object ret = ThisResourceManager.GetObject(name);
            // Resources that exist but are not images are treated as missing.
            if (ret != null && ret is Image)
                return ret as Image;

            return null;
        }

        /// <summary>
        /// Display a form as a child of a container, settings' style is the same with ***ChildForm classes
        /// </summary>
        /// <param name="form"></param>
        /// <param name="controls"></param>
        public static void DisplayPanelChildIn(Form form, Control.ControlCollection controls)
        {
            // A form must stop being top level before it can be added to another control's
            // collection.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            // Starting at 1x1 makes the Dock = Fill below cause a real resize, so the child's
            // layout runs against the container's size.
            form.Size = new Size(1, 1); // Resize needs to make the child form flow layout
            // The form is added only if absent, so calling this twice does not add it twice.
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
                // On failure the form is removed again, so a host never keeps a half-shown child;
                // the base exception is kept as the inner one.
                throw new Exception(ex.Message, ex.GetBaseException());
            }
        }

        /// <summary>
        /// Display a form as a child of a container,
        /// 'original size' means original BackColor
        /// settings' style is the same with ***ChildForm classes
        /// </summary>
        /// <param name="form"></param>
        /// <param name="controls"></param>
        public static void DisplayPanelChildWithOriginalSizeIn(System.Windows.Forms.Form form, System.Windows.Forms.Control.ControlCollection controls)
        {
            form.SuspendLayout();

            try
            {
                form.TopLevel = false;
                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                form.Location = new Point(0, 0);
                if (controls.IndexOf(form) < 0) controls.Add(form);
                // Needs the form to have a parent, which the add just above ensures; alpha is
                // forced to 255 because forms do not take a transparent back colour.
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
                // Layout resumes in every case, including when the show fails and the exception is
                // rethrown.
                form.ResumeLayout();
            }
        }

        /// <summary>
        /// Display a control as a child of a container,
        /// settings' style is the same with ***ChildForm classes
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controls"></param>
        public static void DisplayChildControlIn(Control control, Control.ControlCollection controls)
        {
            control.Size = new Size(1, 1); // Resize needs to make the child panel flow layout
            // Unlike the form version, this always adds and never removes on failure, so a failed
            // control stays in the collection.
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

        /// <summary>
        /// Update the image of a radio box according to sttings
        /// </summary>
        /// <param name="radioButton"></param>
        /// <param name="imageResourceIdBase"></param>
        public static void SetRadioBoxImage(RadioButton radioButton, string imageResourceIdBase)
        {
            Image image;

            if (radioButton.Checked)
            {
                image = ThisUtils.GetResourceImage(imageResourceIdBase + "_on");
            }
            else
            {
                image = ThisUtils.GetResourceImage(imageResourceIdBase + "_off");
            }

            // Falls back to the base name when there is no "_on" or "_off" image; if that is
            // missing too, the image is cleared to null.
            if (image == null)
            {
                image = ThisUtils.GetResourceImage(imageResourceIdBase);
            }

            radioButton.Image = image;
        }

        private static ResourceManager _resourceManager = null;
    }
}
