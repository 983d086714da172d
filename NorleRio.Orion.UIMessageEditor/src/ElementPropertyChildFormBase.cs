/*
 * Base form for one property page of an element editor that sits inside a container form.
 * Initialize stores the element and the container, then runs the InitializeDataAndControls hook.
 * SetData loads the model into the controls while the container's setting-data flag is raised, so
 * change handlers that call UpdateElementProperties do nothing during loading. GetData writes the
 * controls back into the element inside a batch of property sets. Derived pages supply the real
 * work by overriding the protected virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UIMessageEditor
{
	public class ElementPropertyChildFormBase : Form,
		IElementPropertyChild, IPluginPanelChild
	{
		#region IElementPropertyChild Members

		public ElementPropertyChildFormBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must run before SetData, GetData or ValidateUIData, since those use _element and
		/// _containerForm; the hook runs only after both fields are set.
		/// </summary>
		public void Initialize(ElementModel element, IElementPropertyContainer containerForm)
		{
			this._element = element;
			this._containerForm = containerForm;

			this.InitializeDataAndControls();
		}

		#region ValidateUIData

		/// <summary>
		/// Returns false after an exception and true otherwise; the page is only brought forward and the
		/// error shown when promptError is set and the message is non-empty.
		/// </summary>
		public virtual bool ValidateUIData(bool promptError)
		{
			// Passed by ref so the override can name the control to focus even if it throws after
			// setting it.
			Control errorCtrl = null;
			try {
				this.ValidateUIDataInternal(promptError, ref errorCtrl);
			}
			catch (Exception exception) {
				// An exception with an empty message still fails validation, but nothing is shown.
				if (promptError && !string.IsNullOrEmpty(exception.Message)) {
					this._containerForm.SelectPropertyPage(this);
					if (errorCtrl != null && errorCtrl.CanFocus) {
						errorCtrl.Focus();
					}
					GeneralUtility.ShowError(this, exception.Message, null);
				}
				return false;
			}

			return true;
		} //ValidateUIData

		#endregion

		#region GetData

		public bool GetData()
		{
			// With no element set, returns false and leaves the model untouched.
			if (this._element == null) {
				return false;
			}

			try {
				// The finally always ends the batch, even when GetDataInternal throws; the
				// exception still propagates to the caller.
				this._element.BeginBatchSetProperties();
				this.GetDataInternal();
			}
			finally {
				this._element.EndBatchSetProperties();
			}

			return true;
		} //GetData

		#endregion

		#region SetData

		public void SetData()
		{
			// The flag stays raised through both overrides so that control events fired while
			// loading skip write-back; finally lowers it even on an exception.
			try {
				this.BeginSettingData();
				this.SetDataInternal();
				this.UpdateUIStatus();

			}
			finally {
				this.EndSettingData();
			}
		} //SetData

		#endregion

		#endregion

		#region Protected Internal Methods

		protected void UpdateElementProperties()
		{
			// Skipped while loading, so values that are only partly loaded are never written to
			// the element.
			if (this.IsInSettingData()) {
				return;
			}
			this.GetData();
		}

		protected virtual void InitializeDataAndControls()
		{
		}

		protected virtual void SetDataInternal()
		{
		}

		protected virtual void GetDataInternal()
		{
		}

		protected virtual void ValidateUIDataInternal(bool promptError, ref Control errorCtrl)
		{
		}

		protected virtual void UpdateUIStatus()
		{
		}

		#endregion

		#region protected IContainerForm methods

		protected bool IsInSettingData()
		{
			// The flag is state held by the container, not by this page.
			return this._containerForm.IsInSettingData();
		}

		protected void BeginSettingData()
		{
			this._containerForm.BeginSettingData();
		}

		protected void EndSettingData()
		{
			this._containerForm.EndSettingData();
		}

		#endregion

		#region IPluginPanelChild methods
		public void PlugIn(Control.ControlCollection controls, params object[] args)
		{
			ThisUtils.DisplayPanelChildIn(this, controls);
		}
		
		public void UnPlugIn()
		{
			// Detaches from the parent before closing and disposing; the instance cannot be
			// plugged in again afterwards.
			if (this.Parent != null) this.Parent.Controls.Remove(this);
			this.Close();
			this.Dispose();
		}
		#endregion

		#region Disposable methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer Generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ElementPropertyChildFormBase
			// AutoScaleMode is set to None, so that scrollbar will not show during initialization.
			// Derived class usually use textbox, NativeTextBox, and different fonts may have different sizes
			// depend on the fonts used by different languages.
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(172, 145);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "ElementPropertyChildFormBase";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		#region Class member variables
		private IContainer components = null;
		protected IElementPropertyContainer _containerForm = null;
		protected ElementModel _element = null;
		#endregion
	}
}
