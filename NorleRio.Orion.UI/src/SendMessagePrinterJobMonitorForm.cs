/*
 * Builds a per-printer list of printer jobs, shows them as a two-level tree in a grid, runs them
 * through each printer's connection and reports progress until every job has finished. The caller
 * first calls Initialize, which fills _printerTasks. When the form is shown, it subscribes to each
 * job's start and complete events, builds the grid, records in _jobIdUIDataMapping which grid row
 * belongs to which job id, and then starts the tasks. Job events and the IProgressMonitor
 * callbacks are moved onto the UI thread, where they update row icons, percent cells, the overall
 * bar and the success and failure counts. Once the last counted job finishes, _okToClose lets the
 * form close, and either a retry button or an auto-close countdown appears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	////////////////////////////////////////////////////////////////////
	///////////////////SendMessagePrinterJobMonitorForm/////////////////
	////////////////////////////////////////////////////////////////////
	public class SendMessagePrinterJobMonitorForm : OrionFormBaseWithScanner, IProgressMonitor
	{
		#region Names of images in ImageList
		/// <summary>
		/// Keys into treeNodeImageList, named in InitializeComponent; SetJobIconStatus looks row
		/// icons up by these keys.
		/// </summary>
		private const string IMAGEKEY_EXECUTING = "Executing";
		private const string IMAGEKEY_SUCCESS = "Success";
		private const string IMAGEKEY_FAILURE = "Failure";
		private const string IMAGEKEY_NOTSUPPORTED = "NotSupported";
		private const string IMAGEKEY_CANCELED = "Canceled";
		#endregion

		#region local variable and controls
		private Label statusLabel;
		private Label percentLabel;
		private ImageList treeNodeImageList;
		private System.ComponentModel.IContainer components = null;

		private TableLayoutPanel tableLayoutPanel1;
		private Button cancelButton;
		private ProgressBar progressBar;
		private C1.Win.C1FlexGrid.C1FlexGrid jobsFlexGrid;
		private TableLayoutPanel tableLayoutPanel2;
		private TableLayoutPanel tableLayoutPanel3;
		private Label label1;
		private Label label2;
		private Label successCountLabel;
		private Label failedCountLabel;
		/// <summary>
		/// Set to false by StartPrinterTasks and back to true when the finished count reaches the
		/// total; FormClosing and the close timer both check it.
		/// </summary>
		private bool _okToClose = true;
		/// <summary>
		/// One task per printer, in the order Initialize received them; the grid rows follow the
		/// same order.
		/// </summary>
		private List<PrinterConnectionModel.PrinterTaskItem> _printerTasks = new List<PrinterConnectionModel.PrinterTaskItem>();
		/// <summary>
		/// Counts only the jobs of tasks that were not already Completed when StartPrinterTasks
		/// last ran, so after a retry the percentages cover only the rerun printers.
		/// </summary>
		private int _totalJobs = 0;
		private int _totalJobsFinished = 0;
		/// <summary>
		/// Maps a job's JobId to its grid row; filled by LoadData and read through GetRow.
		/// </summary>
		private Dictionary<int, int> _jobIdUIDataMapping = new Dictionary<int, int>();
		/// <summary>
		/// When true and the auto-close setting is 0, ShowJobResult still starts a 3-second
		/// countdown.
		/// </summary>
		private bool _closeOnSuccess = false;
		/// <summary>
		/// Seconds left on the auto-close countdown; ShowJobResult resets it and
		/// closeFormTimer_Tick counts it down.
		/// </summary>
		private int _waitTime = 5;
		private Button retryButton;
		private System.Windows.Forms.Timer closeFormTimer;
		private TextBox scannedBarcodeTextBox;

		/// <summary>
		/// The green pen and gradient bitmap are created in InitializeGrid and used by
		/// jobsFlexGrid_OwnerDrawCell, so they stay null until the form has been shown.
		/// </summary>
		private Pen _progressBarBorderPen;
		private Pen _progressBarErrorBorderPen;
		private Bitmap _progressBarBitmap;
		private Bitmap _progressBarErrorBitmap;
		/// <summary>
		/// Format string taken from percentLabel's designer text on Load; its {0} receives the
		/// overall percent.
		/// </summary>
		protected string _progressMonitorPercentMacro;

		/// <summary>
		/// UI do not need this OnCompleted event
		/// but orion form frame need it
		/// </summary>
		public event EventHandler<PrinterJobCompleteArgs> PrinterJobCompleted;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public SendMessagePrinterJobMonitorForm()
		{
			// Builds only the controls; grid columns and job rows come later in the Shown handler,
			// after Initialize has filled _printerTasks.
			InitializeComponent();
		}

		/// <summary>
		/// bool for "progress monitor" Interface
		/// </summary>
		protected bool _progressMonitorCanceled = false;
		/// <summary>
		/// IsCanceled reads the cancel flag; FormClosing sets it after the user confirms and
		/// StartPrinterTasks clears it. The ready flag turns true in the Shown handler, just before
		/// jobs start.
		/// </summary>
		protected bool _progressMonitorIsReady = false;

		#region IDispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// These are released whatever the value of disposing; they are null if the form was
			// never shown.
			if (_progressBarBitmap != null)
			{
				_progressBarBitmap.Dispose();
			}
			if (_progressBarBorderPen != null)
			{
				_progressBarBorderPen.Dispose();
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendMessagePrinterJobMonitorForm));
			this.statusLabel = new System.Windows.Forms.Label();
			this.percentLabel = new System.Windows.Forms.Label();
			this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.jobsFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.successCountLabel = new System.Windows.Forms.Label();
			this.failedCountLabel = new System.Windows.Forms.Label();
			this.retryButton = new System.Windows.Forms.Button();
			this.scannedBarcodeTextBox = new System.Windows.Forms.TextBox();
			this.closeFormTimer = new System.Windows.Forms.Timer(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.jobsFlexGrid)).BeginInit();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusLabel
			// 
			resources.ApplyResources(this.statusLabel, "statusLabel");
			this.statusLabel.Name = "statusLabel";
			// 
			// percentLabel
			// 
			resources.ApplyResources(this.percentLabel, "percentLabel");
			this.percentLabel.Name = "percentLabel";
			// 
			// treeNodeImageList
			// 
			this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
			this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.treeNodeImageList.Images.SetKeyName(0, "Printer");
			this.treeNodeImageList.Images.SetKeyName(1, IMAGEKEY_EXECUTING);
			this.treeNodeImageList.Images.SetKeyName(2, IMAGEKEY_SUCCESS);
			this.treeNodeImageList.Images.SetKeyName(3, IMAGEKEY_FAILURE);
			this.treeNodeImageList.Images.SetKeyName(4, IMAGEKEY_NOTSUPPORTED);
			this.treeNodeImageList.Images.SetKeyName(5, "Failure2");
			this.treeNodeImageList.Images.SetKeyName(6, IMAGEKEY_CANCELED);
			this.treeNodeImageList.Images.SetKeyName(7, "Item");
			this.treeNodeImageList.Images.SetKeyName(8, "Executing1");
			this.treeNodeImageList.Images.SetKeyName(9, "Success1");
			this.treeNodeImageList.Images.SetKeyName(10, "Canceled1");
			this.treeNodeImageList.Images.SetKeyName(11, "Canceled2");
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.jobsFlexGrid, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// jobsFlexGrid
			// 
			resources.ApplyResources(this.jobsFlexGrid, "jobsFlexGrid");
			this.jobsFlexGrid.Name = "jobsFlexGrid";
			this.jobsFlexGrid.Rows.DefaultSize = 20;
			this.jobsFlexGrid.StyleInfo = resources.GetString("jobsFlexGrid.StyleInfo");
			this.jobsFlexGrid.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
			this.jobsFlexGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.jobsFlexGrid_OwnerDrawCell);
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.percentLabel, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.statusLabel, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.cancelButton, 7, 0);
			this.tableLayoutPanel3.Controls.Add(this.label1, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.label2, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.successCountLabel, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.failedCountLabel, 3, 0);
			this.tableLayoutPanel3.Controls.Add(this.retryButton, 5, 0);
			this.tableLayoutPanel3.Controls.Add(this.scannedBarcodeTextBox, 4, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// successCountLabel
			// 
			resources.ApplyResources(this.successCountLabel, "successCountLabel");
			this.successCountLabel.Name = "successCountLabel";
			// 
			// failedCountLabel
			// 
			resources.ApplyResources(this.failedCountLabel, "failedCountLabel");
			this.failedCountLabel.Name = "failedCountLabel";
			// 
			// retryButton
			// 
			resources.ApplyResources(this.retryButton, "retryButton");
			this.retryButton.Name = "retryButton";
			this.retryButton.UseVisualStyleBackColor = true;
			this.retryButton.Click += new System.EventHandler(this.retryButton_Click);
			// 
			// scannedBarcodeTextBox
			// 
			resources.ApplyResources(this.scannedBarcodeTextBox, "scannedBarcodeTextBox");
			this.scannedBarcodeTextBox.Name = "scannedBarcodeTextBox";
			this.scannedBarcodeTextBox.TabStop = false;
			// 
			// closeFormTimer
			// 
			this.closeFormTimer.Interval = 1000;
			this.closeFormTimer.Tick += new System.EventHandler(this.closeFormTimer_Tick);
			// 
			// SendMessagePrinterJobMonitorForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.tableLayoutPanel1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SendMessagePrinterJobMonitorForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendMessagePrinterJobMonitorForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SendMessagePrinterJobMonitorForm_FormClosed);
			this.Load += new System.EventHandler(this.SendMessagePrinterJobMonitorForm_Load);
			this.Shown += new System.EventHandler(this.SendMessagePrinterJobMonitorForm_Shown);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.jobsFlexGrid)).EndInit();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Init UI environment with jobs' needed data
		/// </summary>
		public bool Initialize(List<PrinterCopyingFilesList> printerCopyingFilesList, MessageModel messageToPrint, string newTitle, List<PrinterConnectionModel.PrinterJob> extraJobs, bool closeOnSuccess)
		{
			// Stored before the try block, so the value is kept even when Initialize fails.
			this._closeOnSuccess = closeOnSuccess;
			try
			{
				if (!string.IsNullOrEmpty(newTitle))
				{
					this.Text = newTitle;
				}

				//Construct Tasks
				_printerTasks.Clear();
				// The printer-count check applies only while this licensed value is below 1000;
				// too many printers throws, and the catch below shows the error and returns false.
				int maxPrinters = NLSV10LicenseHelper.LicenseData.SupportedPrinters;
				if (printerCopyingFilesList.Count > maxPrinters && maxPrinters < 1000)
				{
					throw new Exception(ThisUtils.GetResourceString("SENDMSG_ERROR_EXCEEDINGLICENSEPRINTERS", maxPrinters, Host.ReBrandHelperInstance.GetCompanyNameWithEnglish()));
				}

				PrinterConnectionModel.PrinterJob job;
				foreach (PrinterCopyingFilesList pcCopyingFiles in printerCopyingFilesList)
				{
					//New task for one printer
					PrinterConnectionModel.PrinterTaskItem task = new PrinterConnectionModel.PrinterTaskItem(pcCopyingFiles.Printer);

					//Add any extra jobs.
					if (extraJobs != null)
					{
						// Each printer gets new PrinterJob objects copied from the extra jobs
						// (type, input, title), with this form as their monitor, and they are
						// placed ahead of every other job.
						foreach (PrinterConnectionModel.PrinterJob extraJob in extraJobs)
						{
							job = new PrinterConnectionModel.PrinterJob(extraJob.JobType, extraJob.Input, this);
							job.Title = extraJob.Title;
							task.AddJob(job);
						}
					}

					//Add jobs for this printer
					if (pcCopyingFiles.FileCleanFirst)
					{
						// A file clean is followed by a wait job whose input is an int array: the
						// configured seconds times 1000, then a fixed 3000. For example, 10
						// seconds gives {10000, 3000}.
						job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.FileClean, null, this);
						job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_STARTFILECLEAN");
						task.Jobs.Add(job);
						object waitingTime = new int[] { Host.Settings.FileCleanWaitingSeconds * 1000, 3000 };
						job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WaitForEvent, waitingTime, this);
						job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_WAITFILECLEANFINISH");
						task.Jobs.Add(job);
					}

					// One upload job per file, in list order, with input {source, target};
					// SkipIfExists switches the job to WriteFileIfNotExists.
					for (int i = 0; i < pcCopyingFiles.Files.Count; i++)
					{
						object objToSend = new string[] { pcCopyingFiles.Files[i].SourceFile, pcCopyingFiles.Files[i].TargetFile };
						PrinterConnectionModel.PrinterJobTypeEnum jobType = PrinterConnectionModel.PrinterJobTypeEnum.WriteFile;
						if (pcCopyingFiles.Files[i].SkipIfExists)
						{
							jobType = PrinterConnectionModel.PrinterJobTypeEnum.WriteFileIfNotExists;
						}

						job = new PrinterConnectionModel.PrinterJob(jobType, objToSend, this);
						string fileName = pcCopyingFiles.Files[i].PrettyName;
						// When PrettyName is empty, the title falls back to the file-name part of
						// the source path.
						if (string.IsNullOrEmpty(fileName)) fileName = FileIOUtility.GetFileNameFromFullPath(pcCopyingFiles.Files[i].SourceFile);
						job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_UPLOADFILE", fileName);
						task.Jobs.Add(job);
					}

					if (messageToPrint != null)
					{
						// Message jobs come after the uploads. Printers with the in-memory name
						// feature get a single SetMemoryMessageName job; the others get
						// SetMessageFile followed by BuildMessage.
						if (pcCopyingFiles.Printer.IsFeatureSupported(PrinterFeatureEnum.UseInMemoryMessageName))
						{
							job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetMemoryMessageName, messageToPrint.MessageName, this);
							job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_SETNAMEANDBUILDMESSAGE", FileIOUtility.GetFileNameFromFullPath(messageToPrint.MessageName));
							task.Jobs.Add(job);
						}
						else
						{
							job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetMessageFile, messageToPrint.MessageName, this);
							job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_SETWORKINGFILE", FileIOUtility.GetFileNameFromFullPath(messageToPrint.MessageName));
							task.Jobs.Add(job);
							job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.BuildMessage, null, this);
							job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_BUILDMESSAGE");
							task.Jobs.Add(job);
						}

						// Added last; CompleteJobUI shows its Output as "<value> ms".
						if (Host.Settings.ShowMessageBuildTime)
						{
							job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReadBuildTime, null, this);
							job.Title = ThisUtils.GetResourceString("SENDMSGMONITOR_READBUILDTIME");
							task.Jobs.Add(job);
						}
					}

					_printerTasks.Add(task);
				}

				// if no task was made there is nothing to send
				if( _printerTasks.Count == 0 )
				{
					// An empty printer list leaves no tasks, and this throw sends it through the
					// same error display and false return.
					throw new Exception( ThisUtils.GetResourceString( "SENDMSGMONITOR_ERROR_NOPRINTER" ) );
				}
			}
			catch (Exception ex)
			{
				// An exception with an empty message still returns false, but shows nothing.
				if (!string.IsNullOrEmpty(ex.Message))
				{
					GeneralUtility.ShowError(Host.MainWindow, ex.Message);
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Init Grid columns
		/// </summary>
		private void InitializeGrid()
		{
			// Leaves only the header row 0, so the first row LoadData adds is row 1. Fixed columns
			// are 0, which keeps column 0 usable as the tree column.
			jobsFlexGrid.Rows.Count = 1;
			jobsFlexGrid.Cols.Count = 3;
			jobsFlexGrid.Cols.Fixed = 0;
			jobsFlexGrid.ExtendLastCol = true;
			jobsFlexGrid.ShowThemedHeaders = C1.Win.C1FlexGrid.ShowThemedHeadersEnum.Both;

			jobsFlexGrid.Cols[0].Caption = ThisUtils.GetResourceString("SENDMSGMONITOR_COLUMNTITLE_TODO");
			// The first two columns split the grid width, each less 70 px; a 500 px grid gives 180
			// px each.
			jobsFlexGrid.Cols[0].Width = jobsFlexGrid.Width / 2 - 70;
			jobsFlexGrid.Cols[0].AllowMerging = true;
			jobsFlexGrid.Cols[0].AllowEditing = false;
			jobsFlexGrid.Cols[1].Caption = ThisUtils.GetResourceString("SENDMSGMONITOR_COLUMNTITLE_PROGRESS");
			jobsFlexGrid.Cols[1].Width = jobsFlexGrid.Width / 2 - 70;
			jobsFlexGrid.Cols[1].AllowMerging = true;
			jobsFlexGrid.Cols[1].AllowEditing = false;
			jobsFlexGrid.Cols[2].Caption = ThisUtils.GetResourceString("SENDMSGMONITOR_COLUMNTITLE_RESULT");
			jobsFlexGrid.Cols[2].Width = 100;
			jobsFlexGrid.Cols[2].AllowMerging = true;
			jobsFlexGrid.Cols[2].AllowEditing = false;

			jobsFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			jobsFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			// Owner drawing lets jobsFlexGrid_OwnerDrawCell paint numeric progress values as bars.
			jobsFlexGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
			jobsFlexGrid.Tree.Column = 0;
			jobsFlexGrid.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Symbols | C1.Win.C1FlexGrid.TreeStyleFlags.Lines;
			// Custom merging is what makes the ranges that AddRowNode adds for printer rows take
			// effect.
			jobsFlexGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Custom;
			jobsFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;

			C1.Win.C1FlexGrid.CellStyle printerStyle = jobsFlexGrid.Styles.Add("Printer");
			printerStyle.BackColor = SystemColors.Info;
			printerStyle.ForeColor = SystemColors.ControlText;

			// A 100x20 horizontal gradient from transparent to half-transparent green; DrawImage
			// stretches it to whatever width the filled part of a cell needs.
			Rectangle rect = new Rectangle(0, 0, 100, 20);
			Color borderColor = Color.FromArgb(150, Color.Green);
			_progressBarBorderPen = new Pen(borderColor, 1.0f);
			_progressBarBitmap = new Bitmap(rect.Width, rect.Height);
			using (Graphics g = Graphics.FromImage(_progressBarBitmap))
			using (Brush bitmapBrush = new LinearGradientBrush(rect, Color.Transparent, borderColor, LinearGradientMode.Horizontal))
			{
				g.FillRectangle(bitmapBrush, rect);
			}

			borderColor = Color.FromArgb(150, Color.Red);
			_progressBarErrorBorderPen = new Pen(borderColor, 1.0f);
			_progressBarErrorBitmap = new Bitmap(rect.Width, rect.Height);
			using (Graphics g = Graphics.FromImage(_progressBarErrorBitmap))
			using (Brush bitmapBrush = new LinearGradientBrush(rect, Color.Transparent, borderColor, LinearGradientMode.Horizontal))
			{
				g.FillRectangle(bitmapBrush, rect);
			}
		}

		/// <summary>
		/// Update Grid rows with data
		/// </summary>
		private void LoadData()
		{
			_jobIdUIDataMapping.Clear();
			string text;
			foreach (PrinterConnectionModel.PrinterTaskItem printerTask in _printerTasks)
			{
				text = printerTask.Printer.DisplayInfoName;

				// Rows go in order: a level-0 printer row, then a level-1 row for each of its
				// jobs.
				AddRowNode(text, 0);
				int row;

				foreach (PrinterConnectionModel.PrinterJob job in printerTask.Jobs)
				{
					text = job.Title;
					row = AddRowNode(text, 1);
					// Dictionary.Add throws on a repeated key, so job ids must be distinct across
					// all tasks.
					_jobIdUIDataMapping.Add(job.JobId, row);
				}
			}

			jobsFlexGrid.AutoSizeCol(0, 5);
			jobsFlexGrid.AutoSizeCol(2, 10);
			// A row value of -1 leaves no row selected.
			jobsFlexGrid.Row = -1;
		}

		private int AddRowNode(string text, int level)
		{
			// The new row's index equals the count before adding; with the header at row 0, the
			// first printer row is 1.
			int row = jobsFlexGrid.Rows.Count;
			jobsFlexGrid.Rows.Add();

			jobsFlexGrid[row, 0] = text;

			jobsFlexGrid.Rows[row].IsNode = true;
			jobsFlexGrid.Rows[row].Node.Level = level;

			Image image = null;
			switch (level)
			{
				case 0:
					image = treeNodeImageList.Images["Printer"];
					break;

				case 1:
					image = treeNodeImageList.Images["Item"];
					break;
			}

			jobsFlexGrid.Rows[row].Node.Image = image;

			// On a printer row, the progress and result columns merge into one cell. CompleteJobUI
			// writes the failure text there and StartPrinterTasks clears it.
			if (level == 0)
			{
				C1.Win.C1FlexGrid.CellRange range = jobsFlexGrid.GetCellRange(row, 1, row, 2);
				jobsFlexGrid.MergedRanges.Add(range);

				jobsFlexGrid.SetCellStyle(row, 0, jobsFlexGrid.Styles["Printer"]);
				jobsFlexGrid.SetCellStyle(row, 1, jobsFlexGrid.Styles["Printer"]);
			}

			return row;
		}

		/// <summary>
		/// Returns -1 for an unknown job id; SetJobIconStatus and SetJobCompletePercent skip such
		/// ids.
		/// </summary>
		private int GetRow(int jobId)
		{
			if (_jobIdUIDataMapping.ContainsKey(jobId))
				return _jobIdUIDataMapping[jobId];
			else
				return -1;
		}
		#endregion

		#region UI Row Icon Operations
		/// <summary>
		/// Called on Job Start to show "Executing" progress image
		/// </summary>
		private void StartJobUI(PrinterConnectionModel.PrinterJob job)
		{
			// Shows the executing icon and text in the result column of the job's row.
			string str = ThisUtils.GetResourceString("JOBCOMPLETE_EXECUTING");
			SetJobIconStatus(job, IMAGEKEY_EXECUTING, str, true);
		}

		/// <summary>
		/// Called on Job Complete to show "Success/Failure/Stop/Canceld/NotSupport" 
		/// result images
		/// </summary>
		private void CompleteJobUI(PrinterConnectionModel.PrinterJob job)
		{
			string imageKey = IMAGEKEY_FAILURE;
			string str = string.Empty;
			// Errors are checked before Succeeded, so a job that succeeded but whose command
			// result reports failure still shows as failed.
			if (job.CompleteType == ProcessCompleteTypeEnum.WithError || (job.Succeeded && !job.IsCommandResultSuccess))
			{
				// Error or command result Failure
				imageKey = IMAGEKEY_FAILURE;

				// Walks up from the job's row to its printer row. For a printer on row 5 with jobs
				// on rows 6 to 9, a job on row 8 steps 8, 7, 6, 5.
				int row = GetRow(job.JobId);
				while (jobsFlexGrid.Rows[row].Node.Level > 0 && row > 1)
					row--;

				// The printer row always gets the generic failure text; a CommandResultUIMessage,
				// when present, replaces it only for the job's result cell and the event.
				str = ThisUtils.GetResourceString("JOBCOMPLETE_FAILURE");
				if (str != string.Empty)
				{
					//row parent row to show progress percent.
					if (row > 0)
					{
						jobsFlexGrid[row, 1] = str;
					}
				}

				// Generate one message from command result.
				if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
					str = job.CommandResultUIMessage;

				//Make the progress bar red.
				NorleRio.Orion.Utility.User32Api.SendMessage(progressBar.Handle, (int)NorleRio.Orion.Utility.User32Api.WINDOW_MESSAGE.PBM_SETSTATE, (IntPtr)NorleRio.Orion.Utility.User32Api.PBST_ERROR, IntPtr.Zero);
			}
			else if (job.Succeeded)
			{
				// Success
				imageKey = IMAGEKEY_SUCCESS;
				str = ThisUtils.GetResourceString("JOBCOMPLETE_SUCCESS");
				// Build-time jobs show their output instead of the success text, for example "250
				// ms".
				if (job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.ReadBuildTime)
				{
					str = job.Output.ToString() + " ms";
				}
			}
			else if (job.CompleteType == ProcessCompleteTypeEnum.NotSupport)
			{
				// NotSupport
				imageKey = IMAGEKEY_NOTSUPPORTED;
				str = ThisUtils.GetResourceString("JOBCOMPLETE_NOTSUPPORTED");
			}
			else if (job.CompleteType == ProcessCompleteTypeEnum.Canceled)
			{
				// Canceled
				imageKey = IMAGEKEY_CANCELED;
				str = ThisUtils.GetResourceString("JOBCOMPLETE_CANCELED");
			}
			else if (job.CompleteType == ProcessCompleteTypeEnum.NotCompleted)
				// Reset
				imageKey = null;

			// A NotCompleted job leaves imageKey null, so SetJobIconStatus restores the plain item
			// icon and clears its progress cell.
			SetJobIconStatus(job, imageKey, str, true);

			//notify listeners of the job result
			if (null != PrinterJobCompleted)
			{
				// Raised after the grid update, carrying the same text that the result column
				// shows.
				PrinterJobCompleted(this, new PrinterJobCompleteArgs(job, str));
			}
		}

		/// <summary>
		/// Lets SetJobIconStatus call itself again on the UI thread.
		/// </summary>
		private delegate void SetJobIconStatusCallback(PrinterConnectionModel.PrinterJob job, string imageKey, string completeString, bool select);

		private void SetJobIconStatus(PrinterConnectionModel.PrinterJob job, string imageKey, string completeString, bool select)
		{
			// UI operation from other thread, use delegate to update
			if (this.InvokeRequired)
			{
				// Invoke blocks the calling thread until the grid update has run on the UI thread.
				SetJobIconStatusCallback d = new SetJobIconStatusCallback(SetJobIconStatus);
				this.Invoke(d, new object[] { job, imageKey, completeString, select });
			}
			else
			{
				int index = GetRow(job.JobId);
				if (index >= 0)
				{
					// A null or empty key resets the row to the plain "Item" icon.
					if (imageKey == null || imageKey == string.Empty)
						jobsFlexGrid.Rows[index].Node.Image = treeNodeImageList.Images["Item"];
					else
						jobsFlexGrid.Rows[index].Node.Image = treeNodeImageList.Images[imageKey];

					// Job got reset:
					if (job.CompleteType == ProcessCompleteTypeEnum.NotCompleted && jobsFlexGrid[index, 1] != null)
					{
						// A job reset back to NotCompleted loses its old percent value, so no
						// stale bar is drawn.
						jobsFlexGrid[index, 1] = null;
					}

					// Null leaves the result cell as it is; an empty string, as StartPrinterTasks
					// passes, clears it.
					if (completeString != null)
					{
						jobsFlexGrid[index, 2] = completeString;
						if (imageKey == IMAGEKEY_EXECUTING)
						{
							//Because the "my computer" line of message is longer.
							jobsFlexGrid.AutoSizeRows(index, 2, index, 2, 0, C1.Win.C1FlexGrid.AutoSizeFlags.None);

							// Column 1 takes the client width left after columns 0 and 2 and 15
							// px, with a 60 px minimum. A 600 px client with 200 and 100 px
							// columns gives 285.
							int w = jobsFlexGrid.ClientSize.Width - jobsFlexGrid.Cols[0].Width - jobsFlexGrid.Cols[2].Width - 15;
							if (w < 60)
								w = 60;

							jobsFlexGrid.Cols[1].Width = w;
							jobsFlexGrid.Update();
						}
					}

					// Scrolling to follow the current job happens only when there is a single
					// printer.
					if (select && _printerTasks.Count == 1)
					{
						int topRow = jobsFlexGrid.TopRow;
						if (index < jobsFlexGrid.TopRow || index > jobsFlexGrid.BottomRow - 1)
						{
							// Centers an off-screen row: with TopRow 1, BottomRow 11 and index 20,
							// the top becomes 20 - 5 = 15.
							topRow = index - ((jobsFlexGrid.BottomRow - jobsFlexGrid.TopRow) / 2);
						}

						// The result is clamped so the header is never the top row and the top
						// never passes the row count.
						if (topRow < 1)
							topRow = 1;
						else if (topRow > jobsFlexGrid.Rows.Count)
							topRow = jobsFlexGrid.Rows.Count;

						jobsFlexGrid.TopRow = topRow;
					}
				}
			}
		}

		/// <summary>
		/// Called when a job is progressing to set the percent complete string
		/// </summary>
		private void SetJobCompletePercent(int jobId, int percent)
		{
			int index = GetRow(jobId);
			if (index >= 0)
			{
				// Stores an int; the owner-draw handler draws any value that parses as an int as a
				// bar, while text such as the failure string is drawn normally.
				jobsFlexGrid[index, 1] = percent;
			}
		}
		#endregion

		#region Barcode Scanner handler
		protected override bool ProcessBarcodeScannedData(string scannedData)
		{
			bool handled = false;
			// Only data that starts with a configured, non-empty prefix counts as a command;
			// anything else is reported as not handled.
			if (!string.IsNullOrEmpty(Host.Settings.BarcodeCommandPrefix) && scannedData.StartsWith(Host.Settings.BarcodeCommandPrefix))
			{
				handled = true;

				// The command word is taken after the prefix and trimmed. Matching is
				// case-insensitive.
				string commandText = scannedData.Substring(Host.Settings.BarcodeCommandPrefix.Length).Trim();
				if (commandText.Equals("Retry", StringComparison.OrdinalIgnoreCase))
				{
					   // Retry runs only while the button is offered. BeginInvoke lets the scan
					   // handler return before the tasks restart.
					   if (retryButton.Visible && retryButton.Enabled)
					{
						   BeginInvoke(new EventHandler(retryButton_Click), retryButton, null);
					}
				}
				else if (commandText.Equals("Close", StringComparison.OrdinalIgnoreCase) || commandText.Equals("Cancel", StringComparison.OrdinalIgnoreCase))
				{
					// This goes through FormClosing, so while jobs are running it asks for a
					// cancel confirmation instead of closing.
					Close();
				}
				else
				{
					// An unknown command word after the prefix is reported as not handled.
					handled = false;
				}
			}
			return handled;
		}
		#endregion

		#region Event Handlers
		private void SendMessagePrinterJobMonitorForm_Load(object sender, EventArgs e)
		{
			// The designer text of percentLabel is kept as the format string, and the label stays
			// blank until the first update.
			_progressMonitorPercentMacro = percentLabel.Text;
			percentLabel.Text = string.Empty;
		}

		/// <summary>
		/// Start Copying/Sending or else after window shown
		/// </summary>
		private void SendMessagePrinterJobMonitorForm_Shown(object sender, EventArgs e)
		{
			// An empty task list, after a failed Initialize or none at all, leaves the grid empty
			// and starts nothing.
			if( _printerTasks.Count == 0 )
			{
				// this means that below this point the whole message
				// sending thing should be skipped.
			}
			else
			// do not start send/copy until this point
			{
				// Paints the form before the job-start work begins.
				this.Update();
				_progressMonitorIsReady = true;
				foreach (PrinterConnectionModel.PrinterTaskItem task in _printerTasks)
				{
					for (int i = 0; i < task.Jobs.Count; i++)
					{
						PrinterConnectionModel.PrinterJob job = task.Jobs[i];
						// Subscribing before StartPrinterTasks makes sure the first start and
						// complete events reach the grid; FormClosed removes the same handlers.
						job.JobStartedEvent += new EventHandler(job_JobStartedEvent);
						job.JobCompletedEvent += new EventHandler(job_JobCompletedEvent);
					}
				}

				// Order matters: InitializeGrid makes the header and drawing resources, LoadData
				// fills the row mapping, and StartPrinterTasks relies on GetRow.
				InitializeGrid();
				LoadData();
				StartPrinterTasks();
			}
		}

		/// <summary>
		/// On Close, we should give user chance to cancel
		/// </summary>
		private void SendMessagePrinterJobMonitorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// While jobs run, every close attempt is canceled. A confirmation only sets the cancel
			// flag, which the running work reads through IsCanceled.
			if (!_okToClose)
			{
				e.Cancel = true;
				if (!_progressMonitorCanceled)
				{
					string message = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");
					if (GeneralUtility.YesToPrompt(this, message, true, this.Text))
					{
						// Checked again because all jobs may have finished while the prompt was
						// open, and then there is nothing left to cancel.
						if (!_okToClose)
						{
							_progressMonitorCanceled = true;
							cancelButton.Enabled = false;
						}
					}
				}
			}
		}

		private void SendMessagePrinterJobMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			foreach (PrinterConnectionModel.PrinterTaskItem task in _printerTasks)
			{
				for (int i = 0; i < task.Jobs.Count; i++)
				{
					PrinterConnectionModel.PrinterJob job = task.Jobs[i];
					// Removal matches the earlier subscriptions, because delegate equality
					// compares target and method.
					job.JobStartedEvent -= new EventHandler(job_JobStartedEvent);
					job.JobCompletedEvent -= new EventHandler(job_JobCompletedEvent);
				}
			}
		}

		/// <summary>
		/// Auto close timeout, if time out, close form
		/// </summary>
		private void closeFormTimer_Tick(object sender, EventArgs e)
		{
			// Ticks every 1000 ms, but counts down only once closing is allowed and no retry is
			// offered, so runs with failures never close by themselves.
			if (!_okToClose)
				return;

			if (retryButton.Visible)
				return;

			// Starting from 5, the button shows 4, 3, 2, 1, 0 and the form closes on the fifth
			// tick.
			_waitTime--;
			cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE") + " (" + _waitTime + ")";
			if (_waitTime == 0)
			{
				closeFormTimer.Enabled = false;
				Close();
			}
		}

		private void retryButton_Click(object sender, EventArgs e)
		{
			// Refreshes printer address detection, then reruns only the tasks that are not
			// Completed.
			PrinterDetector.ForceUpdateIPAddress();
			StartPrinterTasks();
		}
		#endregion

		private void StartPrinterTasks()
		{
			// Puts the form back into its running state: retry hidden, Cancel text, countdown
			// stopped, cancel flag cleared, closing blocked.
			retryButton.Visible = false;
			cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
			cancelButton.Focus();
			closeFormTimer.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			_progressMonitorCanceled = false;
			_okToClose = false;

			_totalJobsFinished = 0;
			_totalJobs = 0;

			foreach (PrinterConnectionModel.PrinterTaskItem task in _printerTasks)
			{
				// Completed printers keep their rows and are neither reset nor counted. With three
				// printers of four jobs each and one failed, _totalJobs becomes 4.
				if (task.GetTaskResult() != ProcessCompleteTypeEnum.Completed)
				{
					for (int i = 0; i < task.Jobs.Count; i++)
					{
						task.Jobs[i].ResetJobForRestart();
						// A null key restores the item icon, and the empty string clears the
						// result cell.
						SetJobIconStatus(task.Jobs[i], null, string.Empty, false);
					}

					// Walks up from the first job's row to the printer row and clears its merged
					// status cell.
					int row = GetRow(task.Jobs[0].JobId);
					while (jobsFlexGrid.Rows[row].Node.Level > 0 && row > 1)
						row--;

					//row is parent row to show progress percent.
					if (row > 0)
						jobsFlexGrid[row, 1] = string.Empty;

					// Marks the first job as executing at once, before its connection reports a
					// start.
					StartJobUI(task.Jobs[0]);
					_totalJobs += task.Jobs.Count;
				}
			}

			// Resets the bar to 0 of 100 in its normal state, which undoes the error state and the
			// lowered maximum from an earlier run.
			progressBar.Value = 0;
			progressBar.Maximum = 100;
			//Make the progress bar normal.
			NorleRio.Orion.Utility.User32Api.SendMessage(progressBar.Handle, (int)NorleRio.Orion.Utility.User32Api.WINDOW_MESSAGE.PBM_SETSTATE, (IntPtr)NorleRio.Orion.Utility.User32Api.PBST_NORMAL, IntPtr.Zero);
			
			percentLabel.Text = string.Format(_progressMonitorPercentMacro, 0);
			statusLabel.Text = string.Format("{0} / {1}", _totalJobsFinished, _totalJobs);
			this.Update();

			// All jobs are queued on their connections first; execution is then triggered once for
			// each connection that reports a job available, with this form as the monitor.
			List<PrinterConnectionModel> taskPrinterConnections = new List<PrinterConnectionModel>();
			foreach (PrinterConnectionModel.PrinterTaskItem task in _printerTasks)
			{
				if (task.GetTaskResult() == ProcessCompleteTypeEnum.Completed)
					continue;

				PrinterConnectionModel pcm = task.Printer.PrinterConnection;
				pcm.AddJobs(task.Jobs);
				taskPrinterConnections.Add(pcm);
			}

			foreach (PrinterConnectionModel printerConnection in taskPrinterConnections)
			{
				if (printerConnection.IsJobAvailable())
				{
					printerConnection.ExecutePrinterJob(this, false);
				}
			}

			Cursor.Current = Cursors.Default;
		}

		#region Grid handlers
		private void jobsFlexGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
		{
			// Only non-header cells of the progress column are considered, and only values that
			// parse as an int get custom drawing.
			if (e.Col == 1 && e.Row > 0 && jobsFlexGrid[e.Row, e.Col] != null)
			{
				string s = jobsFlexGrid[e.Row, e.Col].ToString();
				int percent = 0;
				if (Int32.TryParse(s, out percent))
				{
					e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Border);
					e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Background);

					Rectangle rect = e.Bounds;
					// The border sits 2 px inside the cell; the fill sits 3 px inside and is
					// scaled by percent. A 200 px cell gives 194 px, so 40% fills 77 px.
					rect.Inflate(-2, -2);
					rect.Width -= 1;
					rect.Height -= 1;

					e.Graphics.DrawRectangle(_progressBarBorderPen, rect);

					rect = e.Bounds;
					rect.Inflate(-3, -3);
					rect.Width = rect.Width * percent / 100;
					e.Graphics.DrawImage(_progressBarBitmap, rect);
					e.Text = string.Format("{0}%", percent);

					e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Content);

					e.Handled = true;
				}
			}
		}
		#endregion

		#region Job event handlers, component interface implementation
		private void job_JobStartedEvent(object sender, EventArgs e)
		{
			// StartJobUI moves the update onto the UI thread through SetJobIconStatus when needed.
			PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
			StartJobUI(job);
		}

		// Called when job terminates due to an error or job finished without error
		private void job_JobCompletedEvent(object sender, EventArgs e)
		{
			// Invoke blocks the raising thread until the cancel notices and the UI update are
			// done.
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(job_JobCompletedEvent), sender, e);
			}
			else
			{
				PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

				// When a task failed, other jobs will not be executed
				// And we can mark the left jobs as "Canceled"
				if (!job.Succeeded || !job.IsCommandResultSuccess)
				{
					// Any failure tells every job in that printer's task to cancel; other
					// printers' tasks are left alone.
					NotifyToCancelAllLeftJobs(job);
				}

				CompleteJobUI(job);
			}
		}

		private PrinterConnectionModel.PrinterTaskItem GetPrinterTaskItem(PrinterConnectionModel.PrinterJob job)
		{
			foreach (PrinterConnectionModel.PrinterTaskItem task in _printerTasks)
			{
				// Finds the owning task by searching the job lists one by one; returns null when
				// no task holds the job.
				if (task.Jobs.IndexOf(job) >= 0)
					return task;
			}

			return null;
		}

		private void NotifyToCancelAllLeftJobs(PrinterConnectionModel.PrinterJob job)
		{
			PrinterConnectionModel.PrinterTaskItem task = GetPrinterTaskItem(job);
			if (task != null)
			{
				foreach (PrinterConnectionModel.PrinterJob taskjob in task.Jobs)
				{
					taskjob.NotifyToCancelJob();
				}
			}
		}

		/// <summary>
		/// BeginInvoke queues the update without blocking the caller; the queued updates run on the
		/// UI thread in order.
		/// </summary>
		public void SetJobProgress(int progress, string status, object data, string jobId = null)
		{
			// always on UI thread here, avoid invoke so that
			// data gets updated in a timely manner			
			this.BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), progress, status, data, jobId);
		}

		/// <summary>
		/// Invoke blocks the caller until the counts and the end-of-run handling have been applied.
		/// </summary>
		public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
		{
			// always on UI thread here, 
			this.Invoke(new SetJobCompletedDelegate(SetJobCompletedInternal), completeFlag, data, jobId);
		}

		/// <summary>
		/// Check if user cancelled operation.
		/// </summary>
		/// <returns></returns>
		public bool IsCanceled()
		{
			return _progressMonitorCanceled;
		}

		/// <summary>
		/// Check if user paused operation.
		/// </summary>
		/// <returns></returns>
		public bool IsPaused()
		{
			// Pausing is never reported.
			return false;
		}

		public bool IsReady()
		{
			return _progressMonitorIsReady;
		}

		public void ShowUI(IWin32Window owner)
		{
			// Shows the form modally over the given owner.
			ShowDialog(owner);
		}

		protected void SetJobProgressInternal(int progress, string status, object data, string jobId = null)
		{
			if (jobId != null)
			{
				int iJobId = 0;
				// An id that does not parse becomes 0 and is looked up like any other id.
				Int32.TryParse(jobId, out iJobId);

				SetJobCompletePercent(iJobId, progress);
				this.Update();
			}
		}
		private void ShowJobResult(PrinterConnectionModel.PrinterJob job, int failedPrinters)
		{
			// The auto-close time comes from settings; 0 means no countdown unless closeOnSuccess
			// is set, which turns it into 3.
			_waitTime = Host.Settings.SendMessageAutoCloseTime;

			if (_waitTime == 0 && _closeOnSuccess)
				_waitTime = 3;

			cancelButton.Enabled = true;
			retryButton.Visible = (failedPrinters > 0);
			// The countdown appears on the button only when no printer failed; a failure shows
			// plain Close plus the retry button.
			if (_waitTime > 0 && failedPrinters == 0)
				cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE") + " (" + _waitTime + ")";
			else
				cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");

			closeFormTimer.Enabled = (_waitTime > 0);
			if (retryButton.Visible)
				retryButton.Focus();
			else
				cancelButton.Focus();
		}

		protected void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
		{
			// Restores the maximum first, because the previous 100% completion left it at 99.
			progressBar.Maximum = 100;

			PrinterConnectionModel.PrinterJob job = null;
			if (data is PrinterConnectionModel.PrinterJob)
			{
				job = (PrinterConnectionModel.PrinterJob)data;
			}

			_totalJobsFinished++;
			// Overall percent is integer division over counted jobs; 3 of 8 gives 37. The result
			// is clamped to 0..100.
			int percent = (_totalJobsFinished * 100) / _totalJobs;
			if (percent < 0)
				percent = 0;
			if (percent > 100)
				percent = 100;

			progressBar.Value = percent;
			// At 100% the maximum drops to 99 after the value is set; StartPrinterTasks and the
			// line above put it back to 100.
			if (percent == 100)
				progressBar.Maximum = 99;

			percentLabel.Text = string.Format(_progressMonitorPercentMacro, percent);
			statusLabel.Text = string.Format("{0} / {1}", _totalJobsFinished, _totalJobs);

			int successPrinters = 0;
			int failurePrinters = 0;
			// Counts printers by task result; a task still running counts as neither success nor
			// failure.
			foreach (PrinterConnectionModel.PrinterTaskItem task in _printerTasks)
			{
				ProcessCompleteTypeEnum taskResult = task.GetTaskResult();

				if (taskResult == ProcessCompleteTypeEnum.Completed)
					successPrinters++;
				else
				{
					if (taskResult == ProcessCompleteTypeEnum.WithError || taskResult == ProcessCompleteTypeEnum.Canceled)
					{
						failurePrinters++;
					}
				}
			}

			if (_totalJobs == _totalJobsFinished)
			{
				// Once every counted job has finished, each printer that is not Completed counts
				// as failed, whatever its result.
				failurePrinters = _printerTasks.Count - successPrinters;
			}

			successCountLabel.Text = successPrinters.ToString();
			failedCountLabel.Text = failurePrinters.ToString();
			this.Update();

			if (_totalJobs == _totalJobsFinished)
			{
				// Closing is allowed from here on, and ShowJobResult offers either a retry or the
				// close countdown.
				_okToClose = true;
				ShowJobResult(job, failurePrinters);
			}
		}

		/// <summary>
		/// Carries the completed job and the text shown in its result cell to PrinterJobCompleted
		/// listeners.
		/// </summary>
		public class PrinterJobCompleteArgs : EventArgs
		{
			private PrinterConnectionModel.PrinterJob _job;
			public string ResultMessage;

			public PrinterJobCompleteArgs(PrinterConnectionModel.PrinterJob job, string resultMsg)
			{
				Job = job;
				ResultMessage = resultMsg;
			}

			public PrinterConnectionModel.PrinterJob Job
			{
				get
				{
					return _job;
				}
				set
				{
					_job = value;
				}
			}
		}
		#endregion
	}
	////////////////////////////////////////////////////////////////////
	/////////////////End of SendMessagePrinterJobMonitorForm////////////
	////////////////////////////////////////////////////////////////////
}
