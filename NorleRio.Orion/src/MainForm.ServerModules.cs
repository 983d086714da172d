#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIDbMessageServer;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.UIOperatorTablet;
using NorleRio.Orion.UIRESTApiServer;
using NorleRio.Orion.UISquidCheckLog;
using NorleRio.Orion.Utility;

using C1.Win.C1Ribbon;

#endregion // Imports

namespace NorleRio.Orion
{
	/// <summary>
	/// Main application form
	/// </summary>
	public partial class MainForm : C1RibbonForm, IMessageFilter
	{
		#region SquidCheck Log

		/// <summary>
		/// MainForm_Tools_SquidCheckLog RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Tools_SquidCheckLog_Click(object sender, System.EventArgs e)
		{
			// Pressed is set before the form is found or created, so the button shows as active at
			// once; it is cleared again only when the module raises ModuleUnloaded.
			ribbonButton_Tools_SquidCheckLog.Pressed = true;

			// Only one log form is kept: a loaded instance is reused and brought forward instead
			// of opening a second one.
			SquidCheckLogForm module = GetServerModule(typeof(SquidCheckLogForm)) as SquidCheckLogForm;
			if (module == null)
			{
				module = new SquidCheckLogForm();
				AttachServerModuleEventHandlers(module);
				module.MinimizeBox = true;
			}
			BringServerModuleToForeground(module);
		}

		#endregion // SquidCheck Log

		#region Server Start

		/// <summary>
		/// Start Auto Data Server
		/// </summary>
		private bool StartAutoDataServer(bool startAsBackgroundServer)
		{
			// With startAsBackgroundServer true, the form is modeless, reused if already loaded
			// and minimizable; otherwise a new modal instance is shown and disposed when its
			// dialog closes.
			AutoDataServerForm autoDataServer;

			try
			{
				if (!CheckFeatureLicense(LicenseFeatureEnum.AutoDataServer))
				{
					// Throwing sends a missing license down the same path as a start failure: any
					// loaded instance is closed, the button is released and the reason is logged.
					throw new Exception("Auto Data Server License missing.");
				}

				if (startAsBackgroundServer)
				{
					autoDataServer = GetServerModule(typeof(AutoDataServerForm)) as AutoDataServerForm;
					if (autoDataServer == null)
					{
						autoDataServer = new AutoDataServerForm();
						AttachServerModuleEventHandlers(autoDataServer);
						autoDataServer.MinimizeBox = true;
					}
					BringServerModuleToForeground(autoDataServer);
				}
				else
				{
					// A modal server is a fresh instance every time and is never looked up in the
					// loaded list, so it can exist beside a background instance of the same type.
					using (autoDataServer = new AutoDataServerForm())
					{
						AttachServerModuleEventHandlers(autoDataServer);
						autoDataServer.MinimizeBox = false;
						autoDataServer.ShowDialog(this);
						autoDataServer.Close();
					}
				}

				// A modal run has already returned here and ModuleUnloaded has cleared the button,
				// so only a background start leaves it pressed until ModuleUnloaded clears it.
				if (startAsBackgroundServer)
					ribbonButton_Tools_AutoDataServer.Pressed = true;
				return true;
			}
			catch (Exception exp)
			{
				// Failure closes whatever instance of this type is loaded, even one that was
				// running before this call.
				CloseServerModule(typeof(AutoDataServerForm));
				ribbonButton_Tools_AutoDataServer.Pressed = false;
				Host.ForceLogRunningStatus("Start Auto Data Server Error: " + exp.Message, true);
			}
			return false;
		}

		/// <summary>
		/// Start DB Message Server
		/// </summary>
		private bool StartDBMessageServer(bool startAsBackgroundServer)
		{
			DBServerForm dbMessageServer;

			try
			{
				if (!CheckFeatureLicense(LicenseFeatureEnum.DbMessageServer))
				{
					throw new Exception("Tier 3 License is required to start DB Message Server.");
				}

				if (startAsBackgroundServer)
				{
					dbMessageServer = GetServerModule(typeof(DBServerForm)) as DBServerForm;
					if (dbMessageServer == null)
					{
						dbMessageServer = new DBServerForm();
						AttachServerModuleEventHandlers(dbMessageServer);
						dbMessageServer.MinimizeBox = true;
					}
					BringServerModuleToForeground(dbMessageServer);
				}
				else
				{
					using (dbMessageServer = new DBServerForm())
					{
						AttachServerModuleEventHandlers(dbMessageServer);
						dbMessageServer.MinimizeBox = false;
						dbMessageServer.ShowDialog(this);
						dbMessageServer.Close();
					}
				}

				if (startAsBackgroundServer)
					ribbonButton_Tools_DatabaseServer.Pressed = true;
				return true;
			}
			catch (Exception exp)
			{
				CloseServerModule(typeof(DBServerForm));
				ribbonButton_Tools_DatabaseServer.Pressed = false;
				Host.ForceLogRunningStatus("Start DB Message Server Error: " + exp.Message, true);
			}
			return false;
		}

		/// <summary>
		/// Start REST API Server
		/// </summary>
		private bool StartAPIServer(bool startAsBackgroundServer)
		{
			RESTApiServerForm restApiServer;

			try
			{
				if (!CheckFeatureLicense(LicenseFeatureEnum.RESTAPIServer))
				{
					throw new Exception("Tier 3 License is required to start REST API Server.");
				}

				if (startAsBackgroundServer)
				{
					restApiServer = GetServerModule(typeof(RESTApiServerForm)) as RESTApiServerForm;
					if (restApiServer == null)
					{
						restApiServer = new RESTApiServerForm();
						AttachServerModuleEventHandlers(restApiServer);
						restApiServer.MinimizeBox = true;
					}
					BringServerModuleToForeground(restApiServer);
				}
				else
				{
					using (restApiServer = new RESTApiServerForm())
					{
						AttachServerModuleEventHandlers(restApiServer);
						restApiServer.MinimizeBox = false;
						restApiServer.ShowDialog(this);
						restApiServer.Close();
					}
				}

				if (startAsBackgroundServer)
					ribbonButton_Tools_APIServer.Pressed = true;
				return true;
			}
			catch (Exception exp)
			{
				CloseServerModule(typeof(RESTApiServerForm));
				ribbonButton_Tools_APIServer.Pressed = false;
				Host.ForceLogRunningStatus("Start REST API Server Error: " + exp.Message, true);
			}
			return false;
		}

		#region Server Module

		/// <summary>
		/// Helper method to attach event handler to server module
		/// </summary>
		private void AttachServerModuleEventHandlers(IServerModule module)
		{
			if (module != null)
			{
				// Handlers are removed before being added so that calling this twice on a reused
				// module does not subscribe twice and double count it in _loadedServerModule.
				module.ModuleLoaded -= new EventHandler(_ServerModule_ModuleLoaded);
				module.ModuleUnloaded -= new EventHandler(_ServerModule_ModuleUnloaded);

				module.ModuleLoaded += new EventHandler(_ServerModule_ModuleLoaded);
				module.ModuleUnloaded += new EventHandler(_ServerModule_ModuleUnloaded);
			}
		}

		/// <summary>
		/// Called by server module after it is loaded
		/// </summary>
		private void _ServerModule_ModuleLoaded(object sender, EventArgs e)
		{
			// Prevent system sleep
			if (_loadedServerModule.Count == 0)
			{
				// The execution state is set only when the first module loads, so it stays in
				// force while any server module is running.
				try { User32Api.SetThreadExecutionState(User32Api.EXECUTION_STATE.DontBlockAwayMode | User32Api.EXECUTION_STATE.Continuous); }
				catch (EntryPointNotFoundException) { /* no Win32 execution state (Mono): sleep is not held off */ }
			}

			// The list holds one entry per ModuleLoaded raised; GetServerModule finds modules by
			// their exact type in this list.
			_loadedServerModule.Add(sender as IServerModule);

			if (sender is Form)
			{
				GeneralUtility.CenterControl(sender as Form, this);
			}
		}

		/// <summary>
		/// Called by server module after it is unloaded
		/// </summary>
		private void _ServerModule_ModuleUnloaded(object sender, EventArgs e)
		{
			// The guard stops a stray unload from touching the execution state when no module is
			// registered.
			if (_loadedServerModule.Count > 0)
			{
				_loadedServerModule.Remove(sender as IServerModule);
				if (_loadedServerModule.Count == 0)
				{
					// Setting Continuous alone clears the flag set on the first load once the last
					// module has unloaded.
					try { User32Api.SetThreadExecutionState(User32Api.EXECUTION_STATE.Continuous); }
					catch (EntryPointNotFoundException) { /* no Win32 execution state (Mono) */ }
				}
			}

			// The ribbon button may already be disposed while the application shuts down, so
			// failures here are ignored.
			try
			{
				if (sender is DBServerForm)
				{
					ribbonButton_Tools_DatabaseServer.Pressed = false;
				}
				else if (sender is AutoDataServerForm)
				{
					ribbonButton_Tools_AutoDataServer.Pressed = false;
				}
				else if (sender is RESTApiServerForm)
				{
					ribbonButton_Tools_APIServer.Pressed = false;
				}
				else if (sender is SquidCheckLogForm)
				{
					ribbonButton_Tools_SquidCheckLog.Pressed = false;
				}
			}
			catch { }
		}

		/// <summary>
		/// Retrieve started server module of specific type
		/// </summary>
		/// <param name="moduleType">Type of module to be retrieved</param>
		private object GetServerModule(Type moduleType)
		{
			foreach (IServerModule module in _loadedServerModule)
			{
				if (module.GetType() == moduleType)
				{
					// The match is on exact runtime type, not on a subclass, and the first match
					// wins.
					return Convert.ChangeType(module, moduleType);
				}
			}
			return null;
		}

		/// <summary>
		/// Show (if hidden) & place the module to front
		/// </summary>
		private void BringServerModuleToForeground(IServerModule module)
		{
			if (module is Form)
			{
				Form frm = module as Form;

				// Show if hidden
				if (!frm.Visible)
				{
					// A form that already has an owner is shown without one being passed again;
					// otherwise this form becomes its owner, which keeps it in front of the main
					// window.
					if (frm.Owner != null)
						frm.Show();
					else
						frm.Show(this);
				}

				// Restore if minimized
				if (frm.WindowState == FormWindowState.Minimized)
				{
					frm.WindowState = FormWindowState.Normal;
				}

				// Bring to front            		
				try { User32Api.SetForegroundWindow(frm.Handle); }
				catch (EntryPointNotFoundException) { /* no Win32 foreground call (Mono): the form is shown and restored above */ }
			}
		}

		/// <summary>
		/// Close loaded server module of specific type
		/// </summary>
		/// <param name="moduleType">Type of module to close</param>
		private void CloseServerModule(Type moduleType)
		{
			IServerModule module = GetServerModule(moduleType) as IServerModule;
			if (module != null && module is Form)
			{
				Form frm = module as Form;
				// Dispose follows Close because a form shown modelessly is normally disposed on
				// close, but one that is hidden or never shown is not.
				frm.Close();
				frm.Dispose();
			}
		}

		#endregion // Server Module

		#endregion // Server Start
	}
}
