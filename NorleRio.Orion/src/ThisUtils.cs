/*
 * Provides shared helpers for the application. Resource strings and images are read through a
 * resource manager cached on first use. Theme names from Host.PaintTheme are parsed into C1
 * ribbon, command, tab and docking enums, with fixed defaults when parsing fails. There is also a
 * temporary-file naming helper and the interactive update check. CheckForUpdates runs the download
 * dialog, builds a prompt from its results, and may close the application so that a chosen update
 * file can be applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion
{
	static class ThisUtils
	{
		private static System.Resources.ResourceManager _resourceManager = null;
		public static System.Resources.ResourceManager ThisResourceManager
		{
			get
			{
				// Resolved on first access and reused for every later lookup.
				if (_resourceManager == null)
					_resourceManager = Properties.Resources.ResourceManager;
				return _resourceManager;
			}
		}

		/// <summary>
		/// Formats only when arguments are given and the resource text is non-empty; a missing name
		/// returns null without formatting.
		/// </summary>
		public static string GetResourceString(string name, params object[] args)
		{
			string str = ThisResourceManager.GetString(name);
			if ((args != null) && (args.Length > 0) && (str != null) && (str.Length > 0))
				return string.Format(str, args);
			else
				return str;
		}

		public static System.Drawing.Image GetResourceImage(string name)
		{
			object obj = ThisResourceManager.GetObject(name);
			// A missing resource or one that is not an image returns null.
			if ((obj != null) && (obj is System.Drawing.Image))
				return obj as System.Drawing.Image;
			else
				return null;
		}

		public static string GenerateTempFilename()
		{
			string filename = GeneralUtility.GenerateGUID() + ".tmp";
			// No separator is inserted, so the result is TempFolder exactly as stored followed by
			// a GUID-based name ending in ".tmp".
			return Host.TempFolder + filename;
		}

		public static C1.Win.C1Ribbon.VisualStyle GetRibbonVisualStyle()
		{
			C1.Win.C1Ribbon.VisualStyle vs;
			// TryParse fails on null, empty or unknown names and the default applies; a numeric
			// string parses as the matching underlying value.
			if (!Enum.TryParse(Host.PaintTheme.RibbonVisualStyle, out vs))
				vs = C1.Win.C1Ribbon.VisualStyle.Office2013;
			return vs;

		}


		public static C1.Win.C1Command.VisualStyle GetVisualStyle()
		{
			C1.Win.C1Command.VisualStyle vs;
			if (!Enum.TryParse(Host.PaintTheme.VisualStyle, out vs))
				vs = C1.Win.C1Command.VisualStyle.Office2013;
			return vs;
		}

		public static TabStyleEnum GetTabStyle()
		{
			TabStyleEnum e;
			if (!Enum.TryParse(Host.PaintTheme.TabStyle, out e))
				e = TabStyleEnum.ExplorerBarPlusPlus;
			return e;
		}


		public static DockingStyle GetDockingStyle()
		{
			DockingStyle e;
			if (!Enum.TryParse(Host.PaintTheme.DockingStyle, out e))
				e = DockingStyle.OutlookNet;
			return e;
		}


		/// <summary>
		/// Returns the download dialog's success flag, whatever the user later decides about
		/// installing.
		/// </summary>
		public static bool CheckForUpdates(Form ownerForm, AppUpdateChecker _appUpdateChecker)
		{
			bool success = false;

			List<ProductItemUpdateDataModel> foundUpdates = new List<ProductItemUpdateDataModel>();
			StringBuilder sB = new StringBuilder();

			using (CheckForUpdatesForm frm = new CheckForUpdatesForm())
			{
				frm.ShowDialog(ownerForm);
				success = frm.AllDownloadSuccessful();

				foundUpdates.AddRange(frm.DownloadedOrionUpdates);

				// The printer notice comes first, and a blank line separates it from the
				// application-update notice when both are present.
				if (frm.NeedToUpdatePrinterSoftwareFirmware())
				{
					sB.Append(ThisUtils.GetResourceString("PROGRAMOPTIONS_PROMPT_PRINTERUPDATE"));
					Host.NotifyPrinterUpdateDownloaded(ownerForm);
				}
				if (foundUpdates.Count > 0)
				{
					if (sB.Length > 0) sB.Append("\n\n");
					sB.Append(ThisUtils.GetResourceString("PROGRAMOPTIONS_PROMPT_ORIONUPDATE"));
				}

				frm.Close();
			}

			if (foundUpdates.Count > 0)
			{
				if (GeneralUtility.YesToPrompt(ownerForm, sB.ToString(), false, ThisUtils.GetResourceString("ORION_TITLE_UPDATEAVAILABLE")))
				{
					string filename = string.Empty;
					// With several updates the user picks one; cancelling leaves filename empty,
					// and nothing further happens.
					if (foundUpdates.Count > 1)
					{
						using (SelectOrionUpdateForm frm2 = new SelectOrionUpdateForm())
						{
							frm2.SetData(foundUpdates);
							if (frm2.ShowDialog(ownerForm) == DialogResult.OK)
							{
								filename = frm2.GetData();
							}
							frm2.Close();
						}

					}
					else
					{
						filename = foundUpdates[0].LocalFilename;
					}

					if (!string.IsNullOrEmpty(filename))
					{
						// Records the chosen file for Host before exiting with true.
						Host.DownloadedUpdateFile = filename;
						Host.AppExit(true);
					}
				}
			}
			else
			{
				// Without application updates, any printer notice is shown and an online check
				// follows when a checker was supplied.
				if (sB.Length > 0)
				{
					GeneralUtility.ShowInformation(ownerForm, sB.ToString(),
						ThisUtils.GetResourceString("PROGRAMOPTIONS_PROMPT_UPDATERESULT"));
				}

				if (_appUpdateChecker != null)
				{
					_appUpdateChecker.CheckOnlineUpdates(true, false);
				}
			}

			return success;

		}


	}
}
