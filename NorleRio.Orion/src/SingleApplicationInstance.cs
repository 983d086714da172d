/*
 * Keeps a single copy of the application running by means of a named global mutex, and hands work
 * over to the copy that is already running. CheckAppRunningInstance is the entry point. It calls
 * IsAlreadyRunning to create or open the mutex. When another copy owns it, matching file paths
 * from the command line are sent to that copy's main window as copy-data messages, and that window
 * is then brought to the front. The window is found by scanning processes that share this
 * executable's name for one that has a main window. The mutex is kept in a static field, so the
 * name stays taken while this process runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using NorleRio.Orion.Utility;
using System.IO;

namespace NorleRio.Orion
{
	public class SingleApplicationInstance
	{
		/// <summary>
		/// The Global\ prefix places the mutex in the machine-wide namespace, so launches from
		/// different sessions see the same object.
		/// </summary>
		public const string ORION_MUTEX_ID = @"Global\NorleRio.Orion.M";
		public const string ARG_FORCE_RESTART = @"/force_restart";
		public const string APP_PROCESS_NAME = @"NorleRio.Orion";
		/// <summary>
		/// Sent as dwData so the receiving window can recognise the payload as a file path to open.
		/// </summary>
		public const int ORION_IPC_FLAG_OPENMESSAGE = 1;
		/// <summary>
		/// ShowWindow command that restores a minimized window to its normal size.
		/// </summary>
		const int SW_RESTORE = 9;

		/// <summary>
		/// The static reference keeps the mutex open for the life of the process; later launches
		/// then find the name already created.
		/// </summary>
		static Mutex mutex = null;

		public SingleApplicationInstance()
		{
		}



		#region Private Methods

		/// <summary>
		/// Returns the main window of the first other process with a matching name that has one, or
		/// IntPtr.Zero when none does.
		/// </summary>
		private static IntPtr GetRunningAppInstanceWindowHandle()
		{
			IntPtr iret = IntPtr.Zero;

			var currProc = System.Diagnostics.Process.GetCurrentProcess();
			// The third slot takes the current process name only when it differs from both known
			// names, so a renamed executable still finds its siblings; otherwise the empty slot is
			// skipped below.
			string[] procNames = new string[] { APP_PROCESS_NAME, APP_PROCESS_NAME + ".vshost", string.Empty };
			if (Array.IndexOf(procNames, currProc.ProcessName) < 0) procNames[2] = currProc.ProcessName;

			foreach (string procName in procNames)
			{
				if (string.IsNullOrEmpty(procName)) continue;

				var procs = System.Diagnostics.Process.GetProcessesByName(procName);

				foreach (var proc in procs)
				{
					if (proc.Id != currProc.Id)
					{
						if (proc.MainWindowHandle != IntPtr.Zero)
						{
							iret = proc.MainWindowHandle;
							return iret;
						}
					}
				}
			}

			return iret;
		}

		private static void SwitchToCurrentRunningAppInstance()
		{
			IntPtr handle = GetRunningAppInstanceWindowHandle();
			if (handle != IntPtr.Zero)
			{
				// A nonzero IsIconic result means the window is minimized, so it is restored
				// before it is brought to the foreground.
				if (User32Api.IsIconic(handle) != 0)
				{
					User32Api.ShowWindow(handle, SW_RESTORE);
				}
				User32Api.SetForegroundWindow(handle);
			}
		}

		#endregion


		#region Public Methods



		public static bool ExistAnyRunningAppInstance()
		{
			IntPtr handle = GetRunningAppInstanceWindowHandle();
			return (handle != IntPtr.Zero);
		}

		/// <summary>
		/// Returns true when this is the first instance and startup should go on; otherwise it
		/// forwards files, activates the running copy and returns false.
		/// </summary>
		public static bool CheckAppRunningInstance()
		{
			if (IsAlreadyRunning())
			{
				bool blOk = false;

				string[] args = System.Environment.GetCommandLineArgs();

				// When the force-restart switch is the first argument, nothing is forwarded and
				// the already-started message is shown instead.
				if ((args.Length > 1) && (args[1] != ARG_FORCE_RESTART))
				{
					string ext = GeneralUtility.OrionFileExtension;
					List<string> files = new List<string>();

					for (int i = 1; i < args.Length; i++)
					{
						string filename = args[i];

						//remove all the quote marks
						while (filename.StartsWith("\""))
							filename = filename.Substring(1).Trim();

						//remove all the ending quote marks
						while (filename.EndsWith("\""))
							filename = filename.Substring(0, filename.Length - 1).Trim();


						// Only existing files with the application extension, compared
						// case-insensitively, are forwarded; an argument such as "\"doc\"" has
						// already been reduced to doc.
						if (filename.EndsWith(ext, StringComparison.OrdinalIgnoreCase) &&
							File.Exists(filename))
						{
							files.Add(filename);
						}
					}

					if (files.Count > 0)
					{
						IntPtr hOrionWnd = IntPtr.Zero;
						//try 10 seconds
						int tryCounts = 0;

						// Polls for the other copy's window, which may still be starting: up to
						// 101 tries with a 100 ms sleep each, about ten seconds.
						while (hOrionWnd == IntPtr.Zero)
						{
							hOrionWnd = GetRunningAppInstanceWindowHandle();
							System.Threading.Thread.Sleep(100);
							tryCounts++;

							if (tryCounts > 100) break;
						}

						if (hOrionWnd != IntPtr.Zero)
						{
							for (int i = 0; i < files.Count; i++)
							{
								var filePtr = Marshal.StringToHGlobalAuto(files[i]);

								try
								{
									try
									{
										User32Api.COPYDATASTRUCT cd;
										cd = new User32Api.COPYDATASTRUCT();
										cd.dwData = (IntPtr)ORION_IPC_FLAG_OPENMESSAGE;
										// The size is in bytes, two per UTF-16 character plus the
										// terminating null; a 10-character path gives 22.
										cd.cbData = (files[i].Length + 1) * 2;
										cd.lpData = filePtr;

										User32Api.SendCopyDataMessage(hOrionWnd, ref cd);
									}
									catch (Exception ex)
									{
										GeneralUtility.ShowError(null, ex.Message);
									}
								}
								finally
								{
									// Frees the unmanaged buffer whether or not the send threw.
									Marshal.FreeHGlobal(filePtr);
								}

								// Set after every attempt, even a failed send, which suppresses
								// the already-started message.
								blOk = true;
							}
						}
					}
				}

				if (!blOk)
				{
					string msg = ThisUtils.GetResourceString("ORION_INFO_ALREADYSTARTED");
					GeneralUtility.ShowInformation(null, msg);
				}

				SwitchToCurrentRunningAppInstance();

				return false;
			}
			else
				return true;


		}


		/// <summary>
		/// Returns true when the mutex name already existed. If creating the mutex throws, the flag
		/// stays false and an instance is reported as running.
		/// </summary>
		private static bool IsAlreadyRunning()
		{
			bool bIsFirstInstance = false;

			try
			{
				mutex = new Mutex(false, ORION_MUTEX_ID, out bIsFirstInstance);

				if (bIsFirstInstance)
				{
					// Full control for the world SID lets processes under other accounts or
					// sessions open the same mutex.
					MutexAccessRule mr = new MutexAccessRule(
					   new SecurityIdentifier(WellKnownSidType.WorldSid, null),
					   MutexRights.FullControl,
					   AccessControlType.Allow);
					MutexSecurity ms = new MutexSecurity();
					ms.AddAccessRule(mr);

					mutex.SetAccessControl(ms);
				}

			}
			catch { }

			return !bIsFirstInstance;
		}

		#endregion

	}
}
