/*
 * Borderless child form that edits one printer of a print station. SetUIData copies the printer's
 * and station's values into the controls, UpdateControlStatus enables or hides controls from the
 * printer type and the selected template mode, and GetUIData validates the entries and writes them
 * back. The Shown handler waits until SetUIData has set _printer before sizing the vertical-space
 * range. GetUIData turns every failure into an exception with an empty message, so the caller
 * learns the save failed without showing the error a second time.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using IPAddressControlLib;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.PrintMonitor.Model;
using PrinterModel = NorleRio.PrintMonitor.Model.PrinterModel;

#endregion //Using directives

namespace NorleRio.PrintMonitor
{
	public partial class PrinterInfoChildForm : Form
	{
		#region Private members

		private PrintStationModel			_printStation;
		/// <summary>
		/// Position of the edited printer in the station's Printers list.
		/// </summary>
		private int							_index;

		/// <summary>
		/// Entry at _index; null until SetUIData runs, which several handlers check for.
		/// </summary>
		private PrinterModel				_printer;

		#endregion //Private members

		#region Constructors

		public PrinterInfoChildForm( )
		{
			InitializeComponent( );
		}

		#endregion // Constructors

		#region Event Handlers

		private void PrinterInfoChildForm_Shown( object sender, EventArgs e )
		{
			if( _printer == null )
			{
				// Mono raises Shown inside Visible = true, before SetUIData and before this form
				// has a handle; it runs again from the main window's queue, as .NET raises it.
				NorleRio.PrintMonitor.Model.Host.MainWindow.BeginInvoke( new EventHandler( PrinterInfoChildForm_Shown ), sender, e );
				return;
			}
			// Gives the IP control the same width as the name text box.
			printerIPAddressControl.Width = printerNameTextBox.Width;

			// The range is symmetric around zero, so an overlay display value of 10 gives -10 to
			// 10, replacing the designer's -20 to 20.
			int maxValueForVerticalSpace = _printer.PrintheadType.GetOverlayDisplay( 1 );
			verticalSpaceNumericUpDown.Minimum = -maxValueForVerticalSpace;
			verticalSpaceNumericUpDown.Maximum = maxValueForVerticalSpace;

			GeneralUtility.SetNumericUpDownMaxLength( messageDelayNumericUpDown );
			GeneralUtility.SetNumericUpDownMaxLength( portNumericUpDown );
			GeneralUtility.SetNumericUpDownMaxLength( verticalSpaceNumericUpDown );
			GeneralUtility.SetNumericUpDownMaxLength( printerHeadsNumericUpDown );

			UpdateControlStatus( );
		}

		/// <summary>
		/// Connects with EnsurePrintConnect(true) and disconnects at once; an exception from either
		/// call is shown in an error box.
		/// </summary>
		private void retrieveConfigButton_Click( object sender, EventArgs e )
		{
			try
			{
				_printer.EnsurePrintConnect( true );
				_printer.Disconnect( );
			}
			catch( Exception ex )
			{
				GeneralUtility.ShowError( this, "Error occurs in downloading configuration from the printer.\n\n" + ex.Message );
				return;
			}
		}

		private void templateRadioButton_CheckedChanged( object sender, EventArgs e )
		{
			UpdateControlStatus( );
		}

		/// <summary>
		/// The dialog starts from the current trimmed path; an empty result, as from a cancel,
		/// leaves the text box unchanged.
		/// </summary>
		private void browseTemplateButton_Click( object sender, EventArgs e )
		{
			string userTemplateMessageFile = userTemplateTextBox.Text.Trim( );
			userTemplateMessageFile = FileIOUtility.OpenFileDialog( this,
					ThisUtils.GetResourceString( "PRINTEROPTIONS_TEMPLATEFILE_FILTER" ),
					userTemplateMessageFile, null, ThisUtils.GetResourceString( "PRINTEROPTIONS_TITLE_SELECTUSERTEMPLATE" ) );
			if( !string.IsNullOrEmpty( userTemplateMessageFile ) )
			{
				userTemplateTextBox.Text = userTemplateMessageFile;
			}
		}

		private void printerOpenPrinterFolderButton_Click( object sender, EventArgs e )
		{
			string printerLogFolder = _printer.LocalPrinterFolder;
			// Creating the folder first means Process.Start opens a folder that exists.
			FileIOUtility.CreateFolder( printerLogFolder );
			System.Diagnostics.Process.Start( printerLogFolder );
		}

		private void retrieveVerticalSpaceButton_Click( object sender, EventArgs e )
		{
			// Virtual printers have nothing to query; UpdateControlStatus also disables this
			// button for them.
			if( _printer.IsVirtual )
			{
				return;
			}

			try
			{
				Cursor = Cursors.WaitCursor;

				_printer.Connect( false );
				int verticalSpace = _printer.GetVerticalSpace( );
				_printer.Disconnect( );
				GeneralUtility.ShowInformation( this, "Vertical Space retrieved successfully from printer: " + verticalSpace );
				GeneralUtility.SetNumericUpDownIntValue( verticalSpaceNumericUpDown, verticalSpace );
			}
			catch( Exception ex )
			{
				GeneralUtility.ShowError( this, ex.Message );
			}
			finally
			{
				// Restores the cursor on both the success and the error path.
				Cursor = Cursors.Default;
			}
		}
		#endregion // Event Handlers

		#region Private methods

		private void UpdateControlStatus( )
		{
			// Called from CheckedChanged during SetUIData and before it, when _printer may still
			// be null.
			if( _printer == null )
			{
				return;
			}

			// The name can be edited only for virtual printers.
			printerNameTextBox.ReadOnly = !_printer.IsVirtual;

			// Heads enable or not
			printerHeadsLabel.Enabled = printerHeadsNumericUpDown.Enabled = ( printerHeadsNumericUpDown.Minimum != printerHeadsNumericUpDown.Maximum );

			// Retrieve configuration
			retrieveConfigButton.Visible = !_printer.IsVirtual;

			// The message delay applies only to auto-created templates, and the file path applies
			// only to a user file.
			messageDelayLabel.Enabled = messageDelayNumericUpDown.Enabled = createTemplateRadioButton.Checked;
			userTemplateTextBox.Enabled = browseTemplateButton.Enabled = userTemplateRadioButton.Checked;

			// Vertical Space
			int maxValueForVerticalSpace = _printer.PrintheadType.GetOverlayDisplay( 1 );
			// When the overlay display value is 0 the vertical-space controls are hidden and the
			// value is forced to 0, so GetUIData then saves 0.
			verticalSpaceLabel.Visible =
				verticalSpaceNumericUpDown.Visible =
					retrieveVerticalSpaceButton.Visible = ( maxValueForVerticalSpace != 0 );
			if( maxValueForVerticalSpace == 0 )
			{
				verticalSpaceNumericUpDown.Value = 0;
			}
			retrieveVerticalSpaceButton.Enabled = !_printer.IsVirtual;
		}
		#endregion // Private methods

		#region Public methods

		/// <summary>
		/// Must run before the Shown handler can finish its work, because that handler keeps
		/// re-posting itself while _printer is null.
		/// </summary>
		public void SetUIData( PrintStationModel printerStation, int index )
		{
			_printStation		= printerStation;
			_index				= index;

			_printer		= printerStation.Printers[ _index ];

			printerSNTextBox.Text = _printer.SerialNo;
			printerIPAddressControl.Text = _printer.IP;
			printerNameTextBox.Text = _printer.PrettyName;
			GeneralUtility.SetNumericUpDownIntValue( portNumericUpDown, _printer.Port );

			int maxHeadCount = _printer.GetMaxHeadCount( );
			int printerHeadCount = _printStation.GetPrinterHeadCount( _printer );
			// The station's count is used unless it is zero or less, or above the maximum; for
			// example, with a maximum of 2, a stored 3 falls back to the printer's own Heads.
			if( printerHeadCount <= 0 || printerHeadCount > maxHeadCount )
				printerHeadCount = _printer.Heads;
			// With a maximum of 1 the minimum equals the maximum, so UpdateControlStatus disables
			// the head count control.
			GeneralUtility.SetNumericUpDownIntValueRange( printerHeadsNumericUpDown, 1, maxHeadCount );
			GeneralUtility.SetNumericUpDownIntValue( printerHeadsNumericUpDown, printerHeadCount );

			// A mode outside these three cases leaves the radio buttons as they are.
			switch( _printStation.GetPrinterTplMessageMode( _printer ) )
			{
				case PrintStationModel.TemplateMessageModeEnum.Printer:
					printerTemplateRadioButton.Checked = true;
					break;

				case PrintStationModel.TemplateMessageModeEnum.AutoCreate:
					createTemplateRadioButton.Checked = true;
					break;

				case PrintStationModel.TemplateMessageModeEnum.UserFile:
					userTemplateRadioButton.Checked = true;
					break;
			}

			GeneralUtility.SetNumericUpDownIntValue( messageDelayNumericUpDown, _printStation.GetPrinterMessageDelay( _printer ) );

			userTemplateTextBox.Text = _printStation.GetPrinterTplMessage( _printer );

			GeneralUtility.SetNumericUpDownIntValue( verticalSpaceNumericUpDown, _printer.VerticalSpace );
			UpdateControlStatus( );
		}

		public int GetHeadCount( )
		{
			// The decimal value is truncated to an int.
			return ( int ) printerHeadsNumericUpDown.Value;
		}

		/// <summary>
		/// prompt decides whether an error is shown and the faulty control focused; in both cases
		/// the error is rethrown, and nothing is written to the printer or station until every
		/// check has passed.
		/// </summary>
		public void GetUIData( bool prompt )
		{
			Control controlToFocus = null;

			try
			{
				// Virtual printers skip the IP check.
				if( !_printer.IsVirtual && !GeneralUtility.IsValidIpAddress( printerIPAddressControl.Text ) )
				{
					controlToFocus = printerIPAddressControl;
					throw new Exception( ThisUtils.GetResourceString( "PRINTEROPTIONS_WARNING_IPADDR" ) );
				}

				string userTemplateMessageFile = userTemplateTextBox.Text.Trim( );
				if( userTemplateRadioButton.Checked )
				{
					if( string.IsNullOrEmpty( userTemplateMessageFile ) || !File.Exists( userTemplateMessageFile ) )
					{
						controlToFocus = userTemplateTextBox;
						throw new Exception( ThisUtils.GetResourceString( "PRINTEROPTIONS_WARNING_USERTEMPLATENOTFOUND" ) );
					}
					MessageModel messageModel = new MessageModel( );
					messageModel.OpenMessage( userTemplateMessageFile );

					// We support one printer only, and this message has to contain data
					int printerCount = 0;
					MessageModel.PrinterData printerData = null;
					System.Collections.Generic.List<ElementModel> elementList = null;
					// Counts the entries that contain elements and keeps the first one with its
					// element list; two such entries give printerCount 2 and an error.
					foreach( MessageModel.PrinterData pd in messageModel.PrintersData )
					{
						if( pd.ContainsElement( ) )
						{
							if( printerData == null )
							{
								printerData = pd;
								elementList = pd.GetElementListWithAutoData( );
							}
							printerCount++;
						}
					}
					if( printerCount > 1 )
					{
						throw new Exception( ThisUtils.GetResourceString( "PRINTEROPTIONS_WARNING_USERTEMPLATEMULTIPRINTER", printerCount ) );
					}

					// Add autodata if no element data
					if( elementList == null || elementList.Count == 0 )
					{
						// Declining throws an empty-message exception, so the catch shows nothing
						// but still rethrows.
						if( !GeneralUtility.YesToPrompt( this, ThisUtils.GetResourceString( "PRINTEROPTIONS_PROMPT_USERTEMPLATEADDAUTODATA" ) ) )
						{
							throw new Exception( string.Empty );
						}

						// Create AutoData graphic
						try
						{
							// No entry had elements, so the first entry in PrintersData is taken.
							if( printerData == null )
							{
								foreach( MessageModel.PrinterData pd in messageModel.PrintersData )
								{
									printerData = pd;
									break;
								}
							}
							OrionLib.CreateAutoDataGraphicForMessage( printerData, 0, true );
						}
						catch( Exception ex )
						{
							// Wraps the failure with the resource message, which includes the
							// inner error text.
							throw new Exception( ThisUtils.GetResourceString( "PRINTEROPTIONS_ERROR_CREATEADGRAPHIC", ex.Message ) );
						}
					}
				}

				// Don't use accessors to reduce file IO
				_printer.PrettyName		= printerNameTextBox.Text;
				_printer.IP				= printerIPAddressControl.Text;
				_printer.Port			= ( int ) portNumericUpDown.Value;

				int headCount = ( int ) printerHeadsNumericUpDown.Value;
				// Use PrintStationModel methods to make sure the message file is deleted
				_printStation.SetHeadCount( _printer, headCount );
				// Any state that is neither auto-create nor printer, including no button checked,
				// is saved as a user file.
				if( createTemplateRadioButton.Checked )
				{
					_printStation.SetPrinterTplMessageMode( _printer, PrintStationModel.TemplateMessageModeEnum.AutoCreate );
					_printStation.SetPrinterMessageDelay( _printer, ( int ) messageDelayNumericUpDown.Value );
				}
				else if( printerTemplateRadioButton.Checked )
				{
					_printStation.SetPrinterTplMessageMode( _printer, PrintStationModel.TemplateMessageModeEnum.Printer );
				}
				else
				{
					_printStation.SetPrinterTplMessageMode( _printer, PrintStationModel.TemplateMessageModeEnum.UserFile );
					_printStation.SetPrinterTplMessage( _printer, userTemplateTextBox.Text.Trim( ) );
				}

				_printer.VerticalSpace = ( int ) verticalSpaceNumericUpDown.Value;
				// The printer's own Heads is updated only when the station IsPrinter; otherwise
				// the count is kept through SetHeadCount alone.
				if( _printStation.IsPrinter )
				{
					_printer.Heads = headCount;
				}
			}
			catch( Exception ex )
			{
				if( prompt )
				{
					if( !string.IsNullOrEmpty( ex.Message ) )
					{
						GeneralUtility.ShowError( this, ex.Message );
					}
					if( controlToFocus != null && controlToFocus.CanFocus )
					{
						controlToFocus.Focus( );
					}
				}

				// The empty message keeps callers from repeating the error, and the original
				// exception stays available as InnerException.
				throw new Exception( string.Empty, ex );
			}
		}
		#endregion // Public methods

	}
}
