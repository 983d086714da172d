/*
 * Holds the shared state of one queued print document: a process-wide job number, its creation
 * time, the source info file, the station it targets, a status and an error text. Subclasses
 * supply loading, processing and removal of the source file, while the status decides which of
 * pause, resume and remove the properties allow.
 */
using System;
using System.ComponentModel;
using System.Threading;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
	/// <summary>
	/// Base class 
	/// </summary>
	abstract class PrintDocModel
	{
		// Variables
		protected int				_jobId;
		protected DateTime			_createTime;
		/// <summary>
		/// Shared by every instance, so job ids count up across all document types; the first
		/// document gets 1.
		/// </summary>
		static int					_currentJobId;

		// Unique doc information
		protected PrintDocTypeEnum	_docType;
		protected string			_docInfoFile;

		protected PrintStationModel					_printStation;

		// Runtime information
		protected PrintDocStatusEnum	_printStatus;
		protected string				_errorMessage;

		protected	PropertyList		_printDocInfo;		// Loaded information

		public PrintDocModel( PrintDocTypeEnum docType, string docInfoFile, PrintStationModel printer )
		{
			// Interlocked keeps ids distinct even when documents are created on several threads at
			// once.
			_jobId = Interlocked.Increment( ref _currentJobId );
			_createTime = DateTime.Now;
			_docType = docType;
			_docInfoFile = docInfoFile;
			_printStation = printer;
			// New documents start as Waiting, so CanPause is true until the status is changed.
			_printStatus = PrintDocStatusEnum.Waiting;
			_printDocInfo = new PropertyList( );
		}

		public abstract void LoadPrintDoc( );
		public abstract void DeleteOriginalPrintDocFile( );

		#region Public Properties

		public int JobId
		{
			get
			{
				return _jobId;
			}
		}

		/// <summary>
		/// Prefers the loaded "Name" property; when that is empty it falls back to the file name
		/// taken from _docInfoFile through FileIOUtility, and returns an empty string if both are
		/// empty.
		/// </summary>
		public virtual string DocName
		{
			get
			{
				string docName = string.Empty;
				if( _printDocInfo != null )
				{
					docName = _printDocInfo.GetProperty( "Name", string.Empty );
				}
				if( string.IsNullOrEmpty( docName ) && !string.IsNullOrEmpty( _docInfoFile ) )
				{
					docName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath( _docInfoFile );
				}
				return docName;
			}
		}

		public PropertyList PrintDocInfo
		{
			get
			{
				return _printDocInfo;
			}
		}

		public PrintDocTypeEnum DocType
		{
			get
			{
				return _docType;
			}
		}

		/// <summary>
		/// Defaults of one page and one copy; subclasses may override them.
		/// </summary>
		public virtual int PageCount
		{
			get
			{
				return 1;
			}
		}

		public virtual int Copies
		{
			get
			{
				return 1;
			}
		}

		public string DocInfoFile
		{
			get
			{
				return _docInfoFile;
			}
			set
			{
				_docInfoFile = value;
			}
		}

		public PrintStationModel PrintStation
		{
			get
			{
				return _printStation;
			}
			set
			{
				_printStation = value;
			}
		}

		public PrintDocStatusEnum PrintStatus
		{
			get
			{
				return _printStatus;
			}
			set
			{
				_printStatus = value;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return _errorMessage;
			}
			set
			{
				_errorMessage = value;
			}
		}

		public bool CanPause
		{
			get
			{
				return ( PrintStatus == PrintDocStatusEnum.Waiting );
			}
		}

		public bool CanResume
		{
			get
			{
				// Error counts as resumable, the same as Pause.
				return ( PrintStatus == PrintDocStatusEnum.Pause || PrintStatus == PrintDocStatusEnum.Error );
			}
		}

		public bool CanRemove
		{
			get
			{
				// Every status except Printing, including Error and Pause, allows removal.
				return !( PrintStatus == PrintDocStatusEnum.Printing );
			}
		}

		public abstract void ProcessPrintDoc( PrintDocManager printDocManager, CancellationTokenSource tokenSource, BackgroundWorker worker );

		#endregion // Public Properties

		public static void LogPrintStatus( string log, int jobId = 0 )
		{
			// A positive jobId is padded to at least four digits and prefixed, so 7 logs "0007:
			// text" and 12345 logs "12345: text"; the default 0 logs the text alone.
			Host.LogRunningStatus( ( jobId > 0 ? jobId.ToString( "0000" ) + ": " : "" ) + log );
		}
	}
}
