/*
 * Builds the per-printer task items that a printer monitor runs, each holding an ordered list of
 * printer jobs. For software updates, the version XML on disk is loaded and
 * GetAvailableUpdateForPrinter picks the printer software and ink system entries to install for
 * each printer. GeneratePrinterUpdateTask then turns those entries into directory, upload, start,
 * wait, ink, reset and reconnect jobs. The message send path builds extra, clean, upload and build
 * jobs from a prepared file list, while the time sync and auto data paths make small fixed job
 * lists. The two builders that take a window report problems in a message box and return null on
 * failure; the other builders do no checking.
 */
namespace NorleRio.Orion.UI {
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.IO;

    using NorleRio.Orion.Communication;
    using NorleRio.Orion.Model;
    using NorleRio.Orion.Utility;

    using PrinterTaskItem = NorleRio.Orion.Model.PrinterConnectionModel.PrinterTaskItem;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Helper class for generating printer task items which being used in printer monitor
    /// </summary>
    public static class PrinterTasksGenerator {
        /// <summary>
        /// Generate a list of printer tasks for updating printers
        /// </summary>
        /// <param name="printers">list of printers</param>
        /// <param name="ownerWindow">owner window</param>
        /// <returns>A list of printer tasks</returns>
        public static IList<PrinterTaskItem> GenerateUpdatePrinterTasks(IList<PrinterModel> printers, IWin32Window ownerWindow) {
            // This list is returned to the caller, but every failure inside the try block replaces
            // it with null, so callers must treat null as nothing to run; an empty list is never
            // returned because that case throws below.
            List<PrinterTaskItem> result = new List<PrinterTaskItem>();
            try {
                // Parse task version xml
                string updateVersionXmlFile = ProductVersionDataModel.GetVersionXmlFile();
                // Both the version XML and the downloaded updates folder must exist before any
                // printer is checked; otherwise a localized error is thrown and handled by the
                // catch block below.
                if (!File.Exists(updateVersionXmlFile) || !Directory.Exists(Host.UpdatesFolder)) {
                    throw new Exception(ThisUtils.GetResourceString("UPDATEPRINTERS_ERROR_NOUPDATEDOWNLOAD"));
                }

                ProductVersionDataModel updateVersionXmlData = new ProductVersionDataModel();
                // The code treats any non-null return from LoadData as a failure and aborts with
                // the invalid version XML message.
                if (updateVersionXmlData.LoadData(updateVersionXmlFile, null, false) != null) {
                    throw new Exception(ThisUtils.GetResourceString("UPDATEPRINTERS_ERROR_INVALIDVERSIONXML"));
                }

                ProductItemVersionDataModel printerUpdateVersionData, inkSystemUpdateVersionData;
                bool dependentVersion;
                // Printers with nothing to install are gathered for one information message rather
                // than one per printer, and printers whose chosen entry is not the first one
                // listed get a separate warning.
                IList<PrinterModel> printersWithoutAvailableUpdate = new List<PrinterModel>();
                IList<PrinterModel> printersWithDependentUpdate = new List<PrinterModel>();
                foreach (PrinterModel printer in printers) {
                    // The three out values are recomputed on every iteration, so values from the
                    // previous printer never carry over.
                    GetAvailableUpdateForPrinter(printer, updateVersionXmlData, out printerUpdateVersionData, out inkSystemUpdateVersionData, out dependentVersion);
                    if (printerUpdateVersionData == null && inkSystemUpdateVersionData == null) {
                        printersWithoutAvailableUpdate.Add(printer);
                    } else {
                        // Passing null for the monitor means these jobs carry no progress monitor
                        // of their own.
                        var task = GeneratePrinterUpdateTask(printer, printerUpdateVersionData, inkSystemUpdateVersionData, null);
                        result.Add(task);
                        if (dependentVersion) {
                            printersWithDependentUpdate.Add(printer);
                        }
                    }
                }

                // No tasks means no printer had any update, including an empty printer list. This
                // is reported as an error and yields null, and the information message below is
                // skipped because the throw comes first.
                if (result.Count == 0) {
                    throw new Exception(ThisUtils.GetResourceString("UPDATEPRINTERS_ERROR_NOPRINTER"));
                }

                // These messages are shown only after at least one task exists, and they do not
                // stop the result from being returned.
                if (printersWithoutAvailableUpdate.Count > 0) {
                    string info = ThisUtils.GetResourceString("UPDATEPRINTERS_INFO_NOUPDATEPRINTERS", PrinterManager.GeneratePrinterListString(printersWithoutAvailableUpdate));
                    GeneralUtility.ShowInformation(ownerWindow, info);
                }

                if (printersWithDependentUpdate.Count > 0) {
                    string info = ThisUtils.GetResourceString("UPDATEPRINTERS_INFO_DEPENDENTUPDATEPRINTERS", PrinterManager.GeneratePrinterListString(printersWithDependentUpdate));
                    GeneralUtility.ShowWarning(ownerWindow, info);
                }
            } catch (Exception ex) {
                // An exception with an empty message is not shown, but it still makes the method
                // return null.
                if (!string.IsNullOrEmpty(ex.Message)) {
                    GeneralUtility.ShowError(ownerWindow, ex.Message);
                }
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Generate printer update task
        /// </summary>
        /// <param name="printer">printer</param>
        /// <param name="printerUpdateVersionData">printer software version xml data</param>
        /// <param name="inkSystemUpdateVersionData">ink system version xml data</param>
        /// <param name="monitor">progress monitor</param>
        /// <returns>printer task item instance</returns>
        private static PrinterTaskItem GeneratePrinterUpdateTask(PrinterModel printer, ProductItemVersionDataModel printerUpdateVersionData, ProductItemVersionDataModel inkSystemUpdateVersionData, IProgressMonitor monitor) {
            // The caller already filters this case; with neither entry there is nothing to
            // install.
            if (printerUpdateVersionData == null && inkSystemUpdateVersionData == null) {
                return null;
            }

            // Generate tasks
            PrinterConnectionModel.PrinterJob finishUpdateJob = null;
            List<PrinterConnectionModel.PrinterJob> printerFirmwareUpdateJobs = new List<PrinterConnectionModel.PrinterJob>();
            List<PrinterConnectionModel.PrinterJob> inkSystemUpdateJobs = new List<PrinterConnectionModel.PrinterJob>();
            List<PrinterConnectionModel.PrinterJob> rebootJobs = new List<PrinterConnectionModel.PrinterJob>();
            string localUpdateFile = null;
            string version = null;
            bool needReboot = false;
            // Times from the version XML are treated as seconds and scaled by 1000 below; zero or
            // less falls back to a configured default.
            int updateTime = 0;
            int rebootTime = 0;
            // Only the printer software entry supplies the local file and the version shown in
            // titles. With just an ink system entry, localUpdateFile stays null and no software
            // jobs are made.
            if (printerUpdateVersionData != null) {
                localUpdateFile = printerUpdateVersionData.LocalFilename;
                version = printerUpdateVersionData.Version;
                needReboot = printerUpdateVersionData.RebootRequired;
                updateTime = printerUpdateVersionData.UpdateTime;
                rebootTime = printerUpdateVersionData.RebootTime;
            }
            // The ink system entry can only raise the values. A reboot is needed if either entry
            // requires one, and the longer update and reboot times win; for example, update times
            // of 120 and 180 give 180.
            if (inkSystemUpdateVersionData != null) {
                needReboot = needReboot || inkSystemUpdateVersionData.RebootRequired;
                updateTime = Math.Max(updateTime, inkSystemUpdateVersionData.UpdateTime);
                rebootTime = Math.Max(rebootTime, inkSystemUpdateVersionData.RebootTime);
            }

            // Update preparation
            string updateFolder = Host.ORION_PRINTER_FTP_UPDATES_FOLDER;
            PrinterConnectionModel.PrinterJob updateDirJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.PT_MAKEDIR,
                updateFolder,
                monitor) {
                    Title = ThisUtils.GetResourceString("PRINTERUPDATE_CREATEUPDATEDIR")
            };
            // The make-directory job is always the first job of the task, since every upload below
            // writes into updateFolder.
            finishUpdateJob = updateDirJob;

            // update printer software
            if (!string.IsNullOrEmpty(localUpdateFile)) {
                PrinterConnectionModel.PrinterJob uploadUpdateJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PT_WRITEFILE,
                    new string[] { localUpdateFile, updateFolder + "update.tar.gz" },
                    monitor) {
                        Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADSWUPDATE", version)
                };
                printerFirmwareUpdateJobs.Add(uploadUpdateJob);

                // Within the software group the order is upload, start, then wait; the start job
                // takes no input and relies on the file just written.
                uploadUpdateJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PT_STARTSWUPDATE,
                    null,
                    monitor) {
                        Title = ThisUtils.GetResourceString("PRINTERUPDATE_STARTSWUPDATE")
                };
                printerFirmwareUpdateJobs.Add(uploadUpdateJob);

                int swWaitSeconds;
                // Despite its name, swWaitSeconds holds milliseconds; an update time of 300 gives
                // 300000.
                if (updateTime > 0) {
                    swWaitSeconds = updateTime * 1000;
                } else {
                    swWaitSeconds = Host.Settings.SoftwareUpdateWaitingSeconds * 1000;
                }
                // The polling interval is one hundredth of the wait, with a floor of one second. A
                // wait of 300000 gives 3000, while 60000 would give 600 and is raised to 1000.
                int refreshTime = swWaitSeconds / 100;
                if (refreshTime < 1000) refreshTime = 1000;
                uploadUpdateJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PT_WAITUNTIL,
                    new int[] {
                        swWaitSeconds, 
                        refreshTime, 
                        2000,
                    },
                    monitor) {
                        Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITSWUPDATE")
                };
                printerFirmwareUpdateJobs.Add(uploadUpdateJob);
            }

            // update printer ink system
            string localInkSystemUpdateFile = null;
            if (inkSystemUpdateVersionData != null) {
                localInkSystemUpdateFile = inkSystemUpdateVersionData.LocalFilename;
            }
            // The ink file is uploaded only when the printer type supports ink system
            // configuration updates and the entry names a local file. Its target name is the
            // entry's export filename with surrounding whitespace removed.
            if (printer.PrinterType.SupportInkSystemConfigUpdate && !string.IsNullOrEmpty(localInkSystemUpdateFile)) {
                PrinterConnectionModel.PrinterJob uploadInkSystemJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PT_WRITEFILE,
                    new string[] { localInkSystemUpdateFile, updateFolder + inkSystemUpdateVersionData.ExportFilename.Trim() },
                    monitor) {
                    // The title shows the version that GetInkSystemVersionForPrinter derives from
                    // the local file for this printer. Unlike the same lookup in
                    // GetAvailableUpdateForPrinter, an exception here is not caught locally; it
                    // reaches the catch in GenerateUpdatePrinterTasks and discards every task.
                    Title = ThisUtils.GetResourceString("PRINTERUPDATE_UPLOADINKSYSTEMCONFIGUPDATE", ProductVersionDataModel.GetInkSystemVersionForPrinter(localInkSystemUpdateFile, printer))
                };
                inkSystemUpdateJobs.Add(uploadInkSystemJob);
            }

            // update reboot job
            if (needReboot) {
                // When a reboot is needed, a reset followed by a reconnect wait is appended after
                // every upload, and no separate ink refresh job is added.
                PrinterConnectionModel.PrinterJob resetJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PT_RESET,
                    null,
                    monitor) {
                        Title = ThisUtils.GetResourceString("PRINTERUPDATE_RESETPRINTER")
                };
                rebootJobs.Add(resetJob);

                // Wait until online
                int timeout = rebootTime <= 0 ? Host.Settings.PrinterRebootTimeout : rebootTime * 1000;
                int refreshTime = 10000; // 10 seconds
                PrinterConnectionModel.PrinterJob waitUntilJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PT_CONNECT,
                    new int[] {
                        timeout, 
                        refreshTime, 
                        8000  // Wait first 8 sencods for printer to reboot
                    },
                    monitor) {
                        Title = ThisUtils.GetResourceString("PRINTERUPDATE_WAITUNTILCONNECT")
                };
                rebootJobs.Add(waitUntilJob);
            } else {
                // Without a reboot, an uploaded ink configuration is applied by a refresh job
                // placed right after the upload; with no ink upload nothing is added.
                if (inkSystemUpdateJobs.Count > 0) {
                    PrinterConnectionModel.PrinterJob refreshJob = new PrinterConnectionModel.PrinterJob(
                        PrinterConnectionModel.PrinterJobTypeEnum.PT_REFRESH_INK_SYSTEM,
                        null,
                        monitor) {
                            Title = ThisUtils.GetResourceString("PRINTERUPDATE_APPLYINKSYSTEMCONFIG")
                    };
                    inkSystemUpdateJobs.Add(refreshJob);
                }
            }

            // build the task item
            PrinterTaskItem result = new PrinterTaskItem(printer);
            // Final job order: make directory, software upload/start/wait, ink upload and refresh,
            // then reset and reconnect.
            result.Jobs.Add(finishUpdateJob);
            result.Jobs.AddRange(printerFirmwareUpdateJobs);
            result.Jobs.AddRange(inkSystemUpdateJobs);
            result.Jobs.AddRange(rebootJobs);
            return result;
        }

        /// <summary>
        /// Try to find the lastest available update files for the given printer
        /// For a dependent version, e.g. 3.x contains 3.x.y, the result could contain 2 instances of file XML entities with the given printer type id
        /// </summary>
        /// <param name="printer">printer</param>
        /// <param name="versionXmlData">update version xml data</param>
        /// <param name="printerUpdateVersionData">out update file xml entitiy</param>
        /// <param name="inkSystemUpdateVersionData">out ink system update xml entity</param>
        /// <param name="dependentVersion">Whether more than 1 version of fylr needed to update is in a list</param>
        private static void GetAvailableUpdateForPrinter(PrinterModel printer, ProductVersionDataModel versionXmlData, out ProductItemVersionDataModel printerUpdateVersionData, out ProductItemVersionDataModel inkSystemUpdateVersionData, out bool dependentVersion) {
            printerUpdateVersionData = null;
            inkSystemUpdateVersionData = null;
            dependentVersion = false;
            
            // Printer software update
            string printerFilename = printer.PrinterType.PrintSoftwareId;
            // The printer software entry is looked up by the printer type's software id; no entry
            // means no software update for this printer.
            ProductItemVersionDataModel rawxmlData = versionXmlData.GetProductItemVersionData(printerFilename);
            if (rawxmlData != null) {
                List<ProductItemVersionDataModel> availableUpdateFiles = new List<ProductItemVersionDataModel>();
                availableUpdateFiles.Add(rawxmlData);
                // The base entry stays at index 0, and GetDependentProductItem appends further
                // entries for the same id after it.
                versionXmlData.GetDependentProductItem(printerFilename, availableUpdateFiles);
                string currentSwVercion = printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "software_version", string.Empty);
                // Scanning from the end picks the last listed entry whose local file exists and
                // whose software version compares as newer than the version the printer reports.
                // For entries [A, B] that are both newer and downloaded, B is chosen; if B's file
                // is missing, A is chosen.
                for (int i = availableUpdateFiles.Count - 1; i >= 0; i--) {
                    ProductItemVersionDataModel possibleUpdateFile = availableUpdateFiles[i];
                    if (availableUpdateFiles[i].LocalFilenameExists && GeneralUtility.CompareVersionString(possibleUpdateFile.SoftwareVersion, currentSwVercion) > 0) {
                        printerUpdateVersionData = possibleUpdateFile;
                        break;
                    }
                }
                // dependentVersion is set only when the chosen entry is not the base entry at
                // index 0.
                if (printerUpdateVersionData != null && printerUpdateVersionData != availableUpdateFiles[0]) {
                    dependentVersion = true;
                }
            }

            // Ink system config update
            if (printer.PrinterType.SupportInkSystemConfigUpdate) {
                // The ink system entry is keyed by the same software id with "InkSystem" appended.
                rawxmlData = versionXmlData.GetProductItemVersionData(printerFilename + "InkSystem");
                PrintheadTypeModel printheadType = printer.Printheads[0].GetPrintheadType();
                // An ink system entry counts only when its local file has been downloaded.
                if (rawxmlData != null && rawxmlData.LocalFilenameExists) {
                    string currentVersion = printer.InkSystemConfigVersion;
                    string updateVersion = rawxmlData.Version;
                    // The XML version is the default. If the printer reports an ink system file
                    // name, the version read from the downloaded file for this printer is used
                    // instead; any error there is logged and the XML version is kept.
                    try {
                        string fileName = printer.GetInkSystemFileName();
                        if (!string.IsNullOrEmpty(fileName)) {
                            updateVersion = ProductVersionDataModel.GetInkSystemVersionForPrinter(rawxmlData.LocalFilename, printer);
                        }
                    } catch (Exception ex) {
                        Host.ForceLogRunningStatus(ex.Message, true);
                    }
                    // An ink update is offered only when that version compares as newer than the
                    // printer's current ink system config version.
                    if (GeneralUtility.CompareVersionString(updateVersion, currentVersion) > 0) {
                        inkSystemUpdateVersionData = rawxmlData;
                    }
                }
            }
        }

        #region Send task
        public static IList<PrinterTaskItem> GenerateSendMessageToPrinterTasks(List<PrinterCopyingFilesList> printerCopyingFilesList, MessageModel messageToPrint, List<PrinterConnectionModel.PrinterJob> extraJobs, IWin32Window ownerWindow) {
            List<PrinterTaskItem> taskItemList = new List<PrinterTaskItem>();

            try {
                // A license value of 1000 or more imposes no limit. Below that, more entries than
                // the license allows abort the whole send; for example, a license of 5 with 6
                // printers fails, while 5 printers pass.
                int license = NLSV10LicenseHelper.LicenseData.SupportedPrinters;
                if (printerCopyingFilesList.Count > license && license < 1000) {
                    throw new Exception(ThisUtils.GetResourceString("SENDMSG_ERROR_EXCEEDINGLICENSEPRINTERS", license, Host.ReBrandHelperInstance.GetCompanyNameWithEnglish()));
                }

                // Each entry becomes exactly one task, with its jobs in this order: extra jobs,
                // cleaning, uploads, then message build.
                foreach (PrinterCopyingFilesList thisPrinterList in printerCopyingFilesList) {
                    PrinterTaskItem task = new PrinterTaskItem(thisPrinterList.Printer);
                    PrinterConnectionModel.PrinterJob job;

                    // add some jobs
                    if (extraJobs != null) {
                        foreach (PrinterConnectionModel.PrinterJob extraJob in extraJobs) {
                            // Each extra job is rebuilt per printer, so every task gets its own
                            // job objects; only the type, input and title are carried over, and
                            // the Input object is passed along as is. Jobs in this method get no
                            // progress monitor.
                            job = new PrinterConnectionModel.PrinterJob(extraJob.JobType, extraJob.Input);
                            job.Title = extraJob.Title;
                            task.AddJob(job);
                        }
                    }

                    // clean first if necessary
                    if (thisPrinterList.FileCleanFirst) {
                        // Cleaning is a start job followed by a wait job. The wait job's input is
                        // the configured wait in milliseconds plus 3000; for example, a setting of
                        // 20 gives 20000.
                        job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PT_CLEANFILE, null);
                        job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_STARTFILECLEAN");
                        task.Jobs.Add(job);

                        object input = new int[] {
                            Host.Settings.FileCleanWaitingSeconds * 1000, 3000
                        };
                        job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PT_WAIT_CLEANFILE, input);
                        job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_WAITFILECLEANFINISH");
                        task.Jobs.Add(job);
                    }

                    // add upload file tasks
                    for (int i = 0; i < thisPrinterList.Files.Count; i++) {
                        string[] input = new string[] { thisPrinterList.Files[i].SourceFile, thisPrinterList.Files[i].TargetFile };

                        var type = PrinterConnectionModel.PrinterJobTypeEnum.PT_WRITEFILE;
                        // SkipIfExists swaps the plain write for PT_WRITEFILEADD; the source and
                        // target paths are passed in that order either way.
                        if (thisPrinterList.Files[i].SkipIfExists) {
                            type = PrinterConnectionModel.PrinterJobTypeEnum.PT_WRITEFILEADD;
                        }
                        job = new PrinterConnectionModel.PrinterJob(type, input);

                        string fileName = thisPrinterList.Files[i].PrettyName;
                        // When no pretty name is given, the title falls back to the file name of
                        // the source path.
                        if (string.IsNullOrEmpty(fileName)) fileName = FileIOUtility.GetFileNameFromFullPath(thisPrinterList.Files[i].SourceFile);
                        job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_UPLOADFILE", fileName);

                        task.Jobs.Add(job);
                    }

                    // refresh message on the printer
                    if (messageToPrint != null) {
                        // set name and build message
                        if (thisPrinterList.Printer.IsFeatureSupported(PrinterFeatureEnum.Build_message_with_name)) {
                            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PT_MAKEBMP_BYNAME, messageToPrint.MessageName);
                            job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_SETNAMEANDBUILDMESSAGE", FileIOUtility.GetFileNameFromFullPath(messageToPrint.MessageName));
                            task.Jobs.Add(job);
                            
                        // set name, then build message
                        } else {
                            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PT_SETMESSAGENAME, messageToPrint.MessageName);
                            job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_SETWORKINGFILE", FileIOUtility.GetFileNameFromFullPath(messageToPrint.MessageName));
                            task.Jobs.Add(job);
                            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PT_BUILDMESSAGE, null);
                            job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_BUILDMESSAGE");
                            task.Jobs.Add(job);
                        }
                    }

                    taskItemList.Add(task);
                }

                // Only an empty printerCopyingFilesList leads here, since every entry adds a task.
                if (taskItemList.Count == 0) {
                    throw new Exception(ThisUtils.GetResourceString("SENDMSGMONITOR_ERROR_NOPRINTER"));
                }
            } catch (Exception ex) {
                // As in the update path, a failure shows its message if it has one and makes the
                // method return null.
                if (!string.IsNullOrEmpty(ex.Message)) {
                    GeneralUtility.ShowError(ownerWindow, ex.Message);
                }
                taskItemList = null;
            }
            return taskItemList;
        }
        /// <summary>
        /// Sync datetime for a list of printers
        /// </summary>
        /// <param name="printers">list of printers</param>
        /// <param name="datetime">target datetime</param>
        /// <returns>A list of sync printer time task</returns>
        public static IList<PrinterTaskItem> GenerateSyncTimePrinterTasks(IList<PrinterModel> printers, DateTime datetime) {
            // There is no validation or message box here: an empty printer list returns an empty
            // list, and each task holds a single set-time job with no monitor.
            List<PrinterTaskItem> result = new List<PrinterTaskItem>();

            PrinterTaskItem task;
            foreach (PrinterModel printer in printers) {
                task = GenerateSyncPrinterTimeTask(printer, datetime, null);
                result.Add(task);
            }

            return result;
        }

        /// <summary>
        /// Generate syn datetime task for the given printer
        /// </summary>
        /// <param name="printer">printer</param>
        /// <param name="datetime">target datetime</param>
        /// <param name="monitor">progress monitor</param>
        /// <returns>sync datetime task</returns>
        private static PrinterTaskItem GenerateSyncPrinterTimeTask(PrinterModel printer, DateTime datetime, IProgressMonitor monitor) {
            PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.PT_SETTIME_DATETIME,
                datetime,
                monitor);
            printerJob.Title = ThisUtils.GetResourceString("PRINTERJOB_SYNCDATETIME_TITLE");

            // The collection initializer adds the job to the task's existing Jobs list.
            PrinterTaskItem result = new PrinterTaskItem(printer) {
                Jobs = { printerJob },
            };

            return result;
        }

        /// <summary>
        /// Send auto data for a list of printers
        /// </summary>
        /// <param name="printers">list of printers</param>
        /// <param name="autoData">auto data</param>
        /// <param name="monitor">progress monitor</param>
        /// <returns>A list of printer tasks with send auto data job</returns>
        public static IList<NorleRio.Orion.Model.PrinterConnectionModel.PrinterTaskItem> GenerateSendAutoDataPrinterTasks(IList<PrinterModel> printers, string autoData, bool clearADQ, IProgressMonitor monitor) {
            List<PrinterTaskItem> result = new List<PrinterTaskItem>();

            PrinterTaskItem task;
            // Every printer gets a task built with the same auto data, the same clear flag and the
            // shared monitor.
            foreach (PrinterModel printer in printers) {
                task = GenerateSendAutoDataTask(printer, autoData, clearADQ, monitor);
                result.Add(task);
            }

            return result;
        }

        /// <summary>
        /// Generate send auto data task for the given printer
        /// </summary>
        /// <param name="printer">printer</param>
        /// <param name="autoData">auto data</param>
        /// <param name="monitor">progress monitor</param>
        /// <returns>printer task item</returns>
        private static PrinterTaskItem GenerateSendAutoDataTask(PrinterModel printer, string autoData, bool clearADQ, IProgressMonitor monitor) {
            PrinterConnectionModel.PrinterJob job;
            PrinterTaskItem task = new PrinterTaskItem(printer);

            // Clear ADQ
            if (clearADQ) {
                // Clearing reuses the auto data job type with a fixed marker string as input, and
                // it is queued before the data job.
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PT_SENDAUTODATA, "_CLEAR_ADQ_", monitor);
                job.Title = ThisUtils.GetResourceString("PRINTERJOB_CLEARADQ_TITLE");
                task.Jobs.Add(job);
            }

            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PT_SENDAUTODATA, autoData, monitor);
            // The title embeds the auto data text itself.
            job.Title = ThisUtils.GetResourceString("PRINTERJOB_WRITEAUTODATA_TITLE", autoData);
            task.Jobs.Add(job);

            return task;
        }

        #endregion Send task
    }
}
