/*
 * Shows a modal dialog in which each printer defined on a message is mapped to one or more real or
 * generic target printers, for sending or for exporting the message. SelectDataUI unpacks
 * positional arguments and calls Initialize. Initialize builds _messagePrinters, one target list
 * per message printer in _targetPrinterLists, and a pool of candidates in _onlinePrinters, then
 * fills the targets from a saved pairing or from the message printers and their print-node shadow
 * printers. Once shown, the tree holds one group per message printer, and the list view holds
 * candidates that match the selected group and are not yet chosen; every add or remove edits
 * _targetPrinterLists and rebuilds both views. OK validates through GetUIData, writes user data
 * back to the messages, can persist the pairing through PrintNodeShadowPrintersSetting, and
 * GetData then hands the results back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using C1.Win.C1InputPanel;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
  /// <summary>
  /// Used through IDataSelectorUI: the caller runs SelectDataUI, which blocks until the dialog
  /// closes, and on a true result reads the outcome with GetData.
  /// </summary>
  public class SendMessageToPrinterForm : OrionFormBaseWithScanner, IDataSelectorUI
  {
    #region Nested types and constants

    /// <summary>
    /// Orders list view items for a column sort. Each item's Tag holds a printer id, which is
    /// resolved against the shared printer list so that IP, heads and jets are compared as model
    /// values rather than as displayed text.
    /// </summary>
    protected class PrinterListItemComparer : IComparer
    {
      /// <summary>
      /// Column index: 0 name, 1 IP, 2 heads, 3 jets. Any other value leaves every comparison at 0,
      /// so the order is unchanged.
      /// </summary>
      private int col;
      private bool _increasing;
      private List<PrinterModel> _printers;

      /// <summary>
      /// Leaves _printers null; the form always builds the comparer through the three-argument
      /// constructor.
      /// </summary>
      public PrinterListItemComparer()
      {
        col = 0;
        _increasing = true;
      }
      public PrinterListItemComparer(int column, bool increasing,
                                                        List<PrinterModel> printers)
      {
        col = column;
        _increasing = increasing;
        _printers = printers;
      }

      /// <summary>
      /// Linear scan with a case-insensitive id match, run for both items on every comparison.
      /// Returns null when the item or its Tag is missing or the id is not in the list.
      /// </summary>
      private PrinterModel GetPrinterItem(ListViewItem lvi)
      {
        if( lvi != null && lvi.Tag != null )
        {
          string id = lvi.Tag as string;
          foreach( PrinterModel item in _printers )
          {
            if( item.Id.Equals( id, StringComparison.OrdinalIgnoreCase ) )
            {
              return item;
            }
          }
        }
        return null;
      }

      /// <summary>
      /// Items that do not resolve to a printer sort before those that do, and two such items
      /// compare equal. Direction is applied last: with heads 2 versus 4, CompareTo gives -1, and a
      /// descending sort negates that to 1, so the 4-head printer comes first.
      /// </summary>
      public int Compare(object x, object y)
      {
        if( x == null || y == null )
          return 0;

        PrinterModel printer1 = GetPrinterItem( x as ListViewItem );
        PrinterModel printer2 = GetPrinterItem( y as ListViewItem );

        if( printer1 == null  && printer2 == null )
           return 0;
        if( printer1 == null )
           return -1;
        if( printer2 == null )
           return 1;

        int result = 0;
        // The name column compares the displayed text of the first sub-item, ignoring case. For
        // generic printers that text is PrettyName, not DisplayInfoName.
        if( col == 0 )
        {
            // Compare the Printer Name
            result = String.Compare((x as ListViewItem).SubItems[0].Text,
         (y as ListViewItem).SubItems[0].Text, true);
        }
        else if( col == 1 )
        {
          // Copy numbers for IP compare as they might contain "---" for virual printers which 
          //  are treated as "0.0.0.0".
          string ip1 = printer1.IP;
          string ip2 = printer2.IP;
          if( !GeneralUtility.IsValidIpAddress( ip1 ) ) ip1 = "0.0.0.0";
          if( !GeneralUtility.IsValidIpAddress( ip2 ) ) ip2 = "0.0.0.0";

          uint number1 = GeneralUtility.InternetStringToNumber( ip1 );
          uint number2 = GeneralUtility.InternetStringToNumber( ip2 );

          result = number1.CompareTo( number2 );
        }
        else if( col == 2 )
          result = printer1.Heads.CompareTo( printer2.Heads );
        else if( col == 3 )
          result = printer1.Jets.CompareTo( printer2.Jets );

        // Negating the result applies descending order to every column in one place.
        if( !_increasing )
          result = -result;

        return result;
      }  // Compare
    }  // PrinterListItemComparer

    /// <summary>
    /// Persists, per print node and per mode (send or export), which target printer ids were paired
    /// with each message printer id. The data is stored in an XmlSetting file; GetData and SetData
    /// convert between that stored text and two parallel lists.
    /// </summary>
    protected class PrintNodeShadowPrintersSetting
    {
      /// <summary>
      /// The property name under which the form stores its remembered pairing. It is the only name
      /// the form passes in.
      /// </summary>
      public static string DefaultSettingName = ".default";

      private string _configFile;
      /// <summary>
      /// The field initializer's instance is replaced in the constructor, so the constructor's
      /// instance is the one that is loaded and saved.
      /// </summary>
      private XmlSetting _setting = new XmlSetting();

      public PrintNodeShadowPrintersSetting()
      {
        _setting = new XmlSetting();
        // The path is formed by plain concatenation of Host.BinFolder and the file name.
        _configFile = Host.BinFolder + "NorleRio.Orion.ShadowPrinters.Setting";

        try
        {
          // Load failures are swallowed, so a missing or unreadable file leaves an empty setting
          // and every lookup returns no pairing.
          _setting.Load( _configFile, true );
        }
        catch
        {
        }
      }  // PrintNodeShadowPrintersSetting constructor

      /// <summary>
      /// Reports failure through the return value instead of throwing. SaveTargetShadowPrinters
      /// passes that value on to its caller.
      /// </summary>
      public bool Save()
      {
        try
        {
          _setting.Save( _configFile );
          return true;
        }
        catch  // ignore any exceptions here
        {
        }
        return false;
      }  // Save

      /// <summary>
      /// For a print node id "PN1" the section is "PN1.Send" in send mode or "PN1.Export" in export
      /// mode, so the two modes keep separate pairings.
      /// </summary>
      protected string GetSectionName( string printNodeId, bool isSend )
      {
        return printNodeId + ( isSend ? ".Send" : ".Export" );
      }  // GetSectionName

      /// <summary>
      /// Drops both the send and the export sections of the print node in one call.
      /// </summary>
      public void RemoveData( string printNodeId )
      {
        _setting.RemoveItem( GetSectionName( printNodeId, true ) );
        _setting.RemoveItem( GetSectionName( printNodeId, false ) );
      }  // RemoveData

      /// <summary>
      /// A missing section or property yields an empty string, which parses into two empty lists.
      /// Both output lists are cleared first and are filled in parallel, so index i of one always
      /// belongs to index i of the other.
      /// </summary>
      public void GetData( string printNodeId, bool isSend, string dataName,
                  List<string> printNodeDefinedPrinterIds, List<List<string>> shadowPrinterIdsList )
      {
        string section = GetSectionName( printNodeId, isSend );
        string list = string.Empty;

        PropertyList pl = _setting.GetItem( section );
        if( pl != null )
        {
          list = pl.GetProperty( dataName, string.Empty );
        }

        ParseSettingIntoList( list, printNodeDefinedPrinterIds, shadowPrinterIdsList );
      }  // GetData

      /// <summary>
      /// An empty serialized value means default pairing. In that case the property is removed
      /// rather than stored, and a section left with no properties is deleted, so the file keeps no
      /// trace of the default. A non-empty value creates its section on demand.
      /// </summary>
      public void SetData( string printNodeId, bool isSend, string dataName,
                  List<string> printNodeDefinedPrinterIds, List<List<string>> shadowPrinterIdsList )
      {
        string list = GenerateSettingFromList( printNodeDefinedPrinterIds, shadowPrinterIdsList );
        string section = GetSectionName( printNodeId, isSend );
        PropertyList pl = _setting.GetItem( GetSectionName( printNodeId, isSend ) );
        if( list != string.Empty )
        {
          if( pl == null ) pl = _setting.AddItem( section );
          pl.SetProperty( dataName, list );
        }
        else
        {
          if( pl != null )
          {
            pl.RemoveProperty( dataName );
            if( pl.Properties.Count == 0 )
            {
              _setting.RemoveItem( pl.Id );
            }
          }
        }
      }  // SetData

      /// <summary>
      /// Format: pairs separated by '|', each written as "&lt;message printer id&gt;:&lt;target
      /// id&gt;,&lt;target id&gt;". For example, "A:A,B|C:D" gives ids [A, C] and lists [[A, B],
      /// [D]]. Pairs without a colon, with the colon first, or with a blank key are skipped, and
      /// "E:" gives E with an empty list. Only the whole id string is trimmed, not each id inside
      /// it, so the reader relies on the writer emitting no spaces.
      /// </summary>
      private void ParseSettingIntoList( string settingValue,
                        List<string> printNodeDefinedPrinterIds, List<List<string>> shadowPrinterIdsList )
      {
        printNodeDefinedPrinterIds.Clear();
        shadowPrinterIdsList.Clear();

        string[] pairs = settingValue.Split( new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries );
        int index;
        string printNodeDefinedId;
        string idsString;
        string[] ids;
        List<string> printerIds;

        foreach( string pair in pairs ) // e.g. <id1>:<id2>,<id3> | <id4>:<id5>,<id6>
        {
          index = pair.IndexOf( ":" );
          if( index > 0 )
          {
            printNodeDefinedId = pair.Substring( 0, index ).Trim();
            if( printNodeDefinedId != string.Empty )
            {
              idsString = pair.Substring( index + 1 ).Trim();
              ids = idsString.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries );
              printerIds = new List<string>();
              foreach( string s in ids )
              {
                printerIds.Add( s );
              }
              printNodeDefinedPrinterIds.Add( printNodeDefinedId );
              shadowPrinterIdsList.Add( printerIds );
            }
          }
        }
      }  // ParseSettingIntoList

      /// <summary>
      /// Writes the pairs in the format that ParseSettingIntoList reads. The two lists must have
      /// equal length, because the loop counts shadowPrinterIdsList and indexes
      /// printNodeDefinedPrinterIds with the same i.
      /// </summary>
      private string GenerateSettingFromList( List<string> printNodeDefinedPrinterIds,
                                              List<List<string>> shadowPrinterIdsList )
      {
        StringBuilder builder = new StringBuilder();
        StringBuilder builder2 = new StringBuilder();
        for( int i = 0; i < shadowPrinterIdsList.Count; i++ )
        {
          // builder2 is reused for each pair, so it must be cleared before that pair's ids are
          // joined.
          builder2.Clear();
          foreach( string id in shadowPrinterIdsList[i] )
          {
            if( builder2.Length > 0 ) builder2.Append( ',' );
            builder2.Append( id );
          }
          if( builder.Length > 0 ) builder.Append( "|" );
          builder.Append( printNodeDefinedPrinterIds[i] + ":" );
          builder.Append( builder2.ToString() );
        }

        // Optimize the setting so that if any pairing setting is exactly 
        //    the same as the default pairing setting, we can put a non-existent setting to
        //    indicate that default pairing is to be applied.
        bool optimizeAllSetting = true;
        // The output is reduced to empty only when every pair has exactly one target equal to its
        // own key, as in "A:A|C:C". "A:A,B" or an empty "A:" keeps the full string.
        for( int i = 0; i < shadowPrinterIdsList.Count; i++ )
        {
          if( shadowPrinterIdsList[i].Count != 1 )
          {
            optimizeAllSetting = false;
            break;
          }
          // Plain string inequality is case-sensitive, so "a" paired with "A" is not treated as
          // default, even though ids are matched case-insensitively elsewhere.
          if( shadowPrinterIdsList[i][0] != printNodeDefinedPrinterIds[i] )
          {
            optimizeAllSetting = false;
            break;
          }
        }
        // The empty string tells SetData to delete the stored value. On the next load
        // LoadSavedTargetShadowPrinters then restores nothing, and Initialize falls back to
        // LoadMessagePrintersAsDefaultTarget.
        if( optimizeAllSetting ) builder.Clear();

        return builder.ToString();
      }  // GenerateSettingFromList
    }  // class PrintNodeShadowPrintersSetting
    #endregion Nested types and constants

    #region Controls

    /// <summary>
    /// Its four columns must stay in the order name, IP, heads, jets, because
    /// PrinterListItemComparer and SetOnlinePrinterItem address them by index.
    /// </summary>
    private System.Windows.Forms.ListView onlinePrintersListView;
    private System.Windows.Forms.ColumnHeader name;
    private System.Windows.Forms.ColumnHeader ip;
    private System.Windows.Forms.ColumnHeader heads;
    private System.Windows.Forms.ColumnHeader jets;
    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Each root node's Tag is the int index of a message printer group; each child node's Tag is
    /// the PrinterModel chosen for that group.
    /// </summary>
    private System.Windows.Forms.TreeView targetPrintersTreeView;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.Button removeButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.ImageList treeNodeImageList;
    private System.Windows.Forms.Button resetButton;
    private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
    private System.Windows.Forms.TableLayoutPanel addRemoveButtonsTableLayoutPanel;
    private System.Windows.Forms.TableLayoutPanel okButtonTableLayoutPanel;
    private System.Windows.Forms.TableLayoutPanel messageToPrintTableLayoutPanel;
    private System.Windows.Forms.Label messageToPrintNowLabel;
    private System.Windows.Forms.ComboBox messageToPrintNowComboBox;
    private System.Windows.Forms.Button userDataButton;
    private System.Windows.Forms.Button refreshButton;
    private System.Windows.Forms.Label printerMessageOperationLabel;
    private System.Windows.Forms.ComboBox printerMessageOperationComboBox;
    private System.Windows.Forms.Button addAllButton;
    private System.Windows.Forms.Button removeAllButton;
    private System.Windows.Forms.CheckBox rememberPrinterListCheckBox;
    private System.Windows.Forms.TableLayoutPanel resetPrintersTableLayoutPanel;
    private System.Windows.Forms.FlowLayoutPanel printerMessageFlowLayoutPanel;
    /// <summary>
    /// Its key names are the values that GetPrinterImageKey returns and that
    /// GenerateTargetPrintersNode assigns to root nodes.
    /// </summary>
    private System.Windows.Forms.ImageList printerStatusImageList;
    private System.Windows.Forms.TextBox scannedBarcodeTextBox;
    private System.Windows.Forms.CheckBox removeAllMessageCheckBox;
    #endregion Controls

    #region Private members

    private System.ComponentModel.IContainer components = null;
    private PrinterManager _printerManager;
    private MessageModel _message; // Construct this form based on this message.
    private List<MessageModel> _messages = null;
    /// <summary>
    /// Index i here, _targetPrinterLists[i] and the root tree node tagged i all refer to the same
    /// message printer.
    /// </summary>
    private List<PrinterModel> _messagePrinters;  // The printer list of the message
    /// <summary>
    /// Candidate pool. Initialize fills it with copies of library printers, plus generic
    /// placeholders in export mode; refreshButton_Click refills it with library instances.
    /// </summary>
    private List<PrinterModel> _onlinePrinters;
    /// <summary>
    /// Always the same length as _messagePrinters, one list per message printer. The lists
    /// themselves are returned to the caller through GetData.
    /// </summary>
    private List<List<PrinterModel>> _targetPrinterLists; // The final result of this dialog

    private PrintNodeShadowPrintersSetting _shadowPrintersSetting;
    /// <summary>
    /// Its int value doubles as the operation combo box index; Shown and GetUIData cast between the
    /// two.
    /// </summary>
    private PrinterMessagesOperationEnum _printerMessagesOperation = PrinterMessagesOperationEnum.KeepAndOverwrite;
    /// <summary>
    /// Null means no message is to be printed now, which corresponds to placeholder item 0 in the
    /// combo box.
    /// </summary>
    private MessageModel _messageToPrintNow = null;
    /// <summary>
    /// When true in send mode, Shown queues an OK click so the dialog validates and closes without
    /// user interaction.
    /// </summary>
    private bool _skipSelectPrinter = false;  
    private bool _sendingToPrinter = true;  // or "exporting to printer"

    private bool _removeAllMessages = false;
    /// <summary>
    /// Stays true until Shown has set the remove-all checkbox, so setting it from code does not
    /// trigger the confirmation prompt.
    /// </summary>
    private bool _inLoading = true;

    /// <summary>
    /// Signed, 1-based column of the current sort; the sign gives the direction. The initial
    /// int.MaxValue is out of range, so the list stays unsorted until a header is clicked. Clicking
    /// column index 1 stores 2 (ascending), clicking it again stores -2 (descending), and then
    /// clicking column index 2 stores 3.
    /// </summary>
    private int _lastClickedColumn = int.MaxValue;
    private List<MessageModel.UserData> _userDataList = null;
    /// <summary>
    /// True once user data has been accepted, or when there is none to enter. GetUIData refuses OK
    /// while it is false.
    /// </summary>
    private bool _userDataInputOK = false;
    #endregion Private members

    public SendMessageToPrinterForm() 
    {
      InitializeComponent();
    }  // constructor

    #region Windows Form Designer generated code

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SendMessageToPrinterForm ) );
      this.onlinePrintersListView = new System.Windows.Forms.ListView();
      this.name = new System.Windows.Forms.ColumnHeader();
      this.ip = new System.Windows.Forms.ColumnHeader();
      this.heads = new System.Windows.Forms.ColumnHeader();
      this.jets = new System.Windows.Forms.ColumnHeader();
      this.printerStatusImageList = new System.Windows.Forms.ImageList( this.components );
      this.treeNodeImageList = new System.Windows.Forms.ImageList( this.components );
      this.label1 = new System.Windows.Forms.Label();
      this.targetPrintersTreeView = new System.Windows.Forms.TreeView();
      this.label2 = new System.Windows.Forms.Label();
      this.addButton = new System.Windows.Forms.Button();
      this.removeButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.resetButton = new System.Windows.Forms.Button();
      this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.addRemoveButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.addAllButton = new System.Windows.Forms.Button();
      this.removeAllButton = new System.Windows.Forms.Button();
      this.messageToPrintTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.messageToPrintNowLabel = new System.Windows.Forms.Label();
      this.messageToPrintNowComboBox = new System.Windows.Forms.ComboBox();
      this.resetPrintersTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.rememberPrinterListCheckBox = new System.Windows.Forms.CheckBox();
      this.printerMessageFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.refreshButton = new System.Windows.Forms.Button();
      this.printerMessageOperationLabel = new System.Windows.Forms.Label();
      this.printerMessageOperationComboBox = new System.Windows.Forms.ComboBox();
      this.okButtonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.userDataButton = new System.Windows.Forms.Button();
      this.removeAllMessageCheckBox = new System.Windows.Forms.CheckBox();
      this.scannedBarcodeTextBox = new System.Windows.Forms.TextBox();
      this.mainTableLayoutPanel.SuspendLayout();
      this.addRemoveButtonsTableLayoutPanel.SuspendLayout();
      this.messageToPrintTableLayoutPanel.SuspendLayout();
      this.resetPrintersTableLayoutPanel.SuspendLayout();
      this.printerMessageFlowLayoutPanel.SuspendLayout();
      this.okButtonTableLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // onlinePrintersListView
      // 
      this.onlinePrintersListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.onlinePrintersListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.ip,
            this.heads,
            this.jets} );
      resources.ApplyResources( this.onlinePrintersListView, "onlinePrintersListView" );
      this.onlinePrintersListView.FullRowSelect = true;
      this.onlinePrintersListView.GridLines = true;
      this.onlinePrintersListView.HideSelection = false;
      this.onlinePrintersListView.Name = "onlinePrintersListView";
      this.onlinePrintersListView.SmallImageList = this.printerStatusImageList;
      this.onlinePrintersListView.UseCompatibleStateImageBehavior = false;
      this.onlinePrintersListView.View = System.Windows.Forms.View.Details;
      this.onlinePrintersListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.onlinePrintersListView_ColumnClick );
      this.onlinePrintersListView.SelectedIndexChanged += new System.EventHandler( this.onlinePrintersListView_SelectedIndexChanged );
      this.onlinePrintersListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.onlinePrintersListView_MouseDoubleClick );
      // 
      // name
      // 
      resources.ApplyResources( this.name, "name" );
      // 
      // ip
      // 
      resources.ApplyResources( this.ip, "ip" );
      // 
      // heads
      // 
      resources.ApplyResources( this.heads, "heads" );
      // 
      // jets
      // 
      resources.ApplyResources( this.jets, "jets" );
      // 
      // printerStatusImageList
      // 
      this.printerStatusImageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "printerStatusImageList.ImageStream" ) ) );
      this.printerStatusImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.printerStatusImageList.Images.SetKeyName( 0, "virtualPrinter" );
      this.printerStatusImageList.Images.SetKeyName( 1, "connectedPrinter" );
      this.printerStatusImageList.Images.SetKeyName( 2, "offlinePrinter" );
      this.printerStatusImageList.Images.SetKeyName( 3, "onlinePrinter" );
      this.printerStatusImageList.Images.SetKeyName( 4, "Printer" );
      // 
      // treeNodeImageList
      // 
      this.treeNodeImageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "treeNodeImageList.ImageStream" ) ) );
      this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.treeNodeImageList.Images.SetKeyName( 0, "printer_accept.png" );
      this.treeNodeImageList.Images.SetKeyName( 1, "Printer1" );
      // 
      // label1
      // 
      resources.ApplyResources( this.label1, "label1" );
      this.label1.Name = "label1";
      // 
      // targetPrintersTreeView
      // 
      resources.ApplyResources( this.targetPrintersTreeView, "targetPrintersTreeView" );
      this.targetPrintersTreeView.FullRowSelect = true;
      this.targetPrintersTreeView.HideSelection = false;
      this.targetPrintersTreeView.ImageList = this.printerStatusImageList;
      this.targetPrintersTreeView.ItemHeight = 20;
      this.targetPrintersTreeView.Name = "targetPrintersTreeView";
      this.targetPrintersTreeView.ShowNodeToolTips = true;
      this.targetPrintersTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.targetPrintersTreeView_AfterSelect );
      this.targetPrintersTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler( this.targetPrintersTreeView_NodeMouseDoubleClick );
      // 
      // label2
      // 
      resources.ApplyResources( this.label2, "label2" );
      this.label2.Name = "label2";
      // 
      // addButton
      // 
      resources.ApplyResources( this.addButton, "addButton" );
      this.addButton.Name = "addButton";
      this.addButton.UseVisualStyleBackColor = true;
      this.addButton.Click += new System.EventHandler( this.addButton_Click );
      // 
      // removeButton
      // 
      resources.ApplyResources( this.removeButton, "removeButton" );
      this.removeButton.Name = "removeButton";
      this.removeButton.UseVisualStyleBackColor = true;
      this.removeButton.Click += new System.EventHandler( this.removeButton_Click );
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources( this.cancelButton, "cancelButton" );
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // okButton
      // 
      resources.ApplyResources( this.okButton, "okButton" );
      this.okButton.Name = "okButton";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler( this.okButton_Click );
      // 
      // resetButton
      // 
      resources.ApplyResources( this.resetButton, "resetButton" );
      this.resetButton.Name = "resetButton";
      this.resetButton.UseVisualStyleBackColor = true;
      this.resetButton.Click += new System.EventHandler( this.resetButton_Click );
      // 
      // mainTableLayoutPanel
      // 
      resources.ApplyResources( this.mainTableLayoutPanel, "mainTableLayoutPanel" );
      this.mainTableLayoutPanel.Controls.Add( this.label1, 2, 0 );
      this.mainTableLayoutPanel.Controls.Add( this.onlinePrintersListView, 2, 1 );
      this.mainTableLayoutPanel.Controls.Add( this.targetPrintersTreeView, 0, 1 );
      this.mainTableLayoutPanel.Controls.Add( this.label2, 0, 0 );
      this.mainTableLayoutPanel.Controls.Add( this.addRemoveButtonsTableLayoutPanel, 1, 1 );
      this.mainTableLayoutPanel.Controls.Add( this.messageToPrintTableLayoutPanel, 0, 3 );
      this.mainTableLayoutPanel.Controls.Add( this.resetPrintersTableLayoutPanel, 0, 2 );
      this.mainTableLayoutPanel.Controls.Add( this.printerMessageFlowLayoutPanel, 2, 2 );
      this.mainTableLayoutPanel.Controls.Add( this.okButtonTableLayoutPanel, 2, 3 );
      this.mainTableLayoutPanel.Controls.Add( this.removeAllMessageCheckBox, 0, 4 );
      this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
      // 
      // addRemoveButtonsTableLayoutPanel
      // 
      resources.ApplyResources( this.addRemoveButtonsTableLayoutPanel, "addRemoveButtonsTableLayoutPanel" );
      this.addRemoveButtonsTableLayoutPanel.Controls.Add( this.addButton, 0, 1 );
      this.addRemoveButtonsTableLayoutPanel.Controls.Add( this.addAllButton, 0, 2 );
      this.addRemoveButtonsTableLayoutPanel.Controls.Add( this.removeButton, 0, 3 );
      this.addRemoveButtonsTableLayoutPanel.Controls.Add( this.removeAllButton, 0, 4 );
      this.addRemoveButtonsTableLayoutPanel.Name = "addRemoveButtonsTableLayoutPanel";
      // 
      // addAllButton
      // 
      resources.ApplyResources( this.addAllButton, "addAllButton" );
      this.addAllButton.Name = "addAllButton";
      this.addAllButton.UseVisualStyleBackColor = true;
      this.addAllButton.Click += new System.EventHandler( this.addAllButton_Click );
      // 
      // removeAllButton
      // 
      resources.ApplyResources( this.removeAllButton, "removeAllButton" );
      this.removeAllButton.Name = "removeAllButton";
      this.removeAllButton.UseVisualStyleBackColor = true;
      this.removeAllButton.Click += new System.EventHandler( this.removeAllButton_Click );
      // 
      // messageToPrintTableLayoutPanel
      // 
      resources.ApplyResources( this.messageToPrintTableLayoutPanel, "messageToPrintTableLayoutPanel" );
      this.messageToPrintTableLayoutPanel.Controls.Add( this.messageToPrintNowLabel, 0, 0 );
      this.messageToPrintTableLayoutPanel.Controls.Add( this.messageToPrintNowComboBox, 1, 0 );
      this.messageToPrintTableLayoutPanel.Name = "messageToPrintTableLayoutPanel";
      // 
      // messageToPrintNowLabel
      // 
      resources.ApplyResources( this.messageToPrintNowLabel, "messageToPrintNowLabel" );
      this.messageToPrintNowLabel.Name = "messageToPrintNowLabel";
      // 
      // messageToPrintNowComboBox
      // 
      resources.ApplyResources( this.messageToPrintNowComboBox, "messageToPrintNowComboBox" );
      this.messageToPrintNowComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.messageToPrintNowComboBox.DropDownWidth = 300;
      this.messageToPrintNowComboBox.FormattingEnabled = true;
      this.messageToPrintNowComboBox.Name = "messageToPrintNowComboBox";
      // 
      // resetPrintersTableLayoutPanel
      // 
      resources.ApplyResources( this.resetPrintersTableLayoutPanel, "resetPrintersTableLayoutPanel" );
      this.resetPrintersTableLayoutPanel.Controls.Add( this.resetButton, 0, 0 );
      this.resetPrintersTableLayoutPanel.Controls.Add( this.rememberPrinterListCheckBox, 1, 0 );
      this.resetPrintersTableLayoutPanel.Name = "resetPrintersTableLayoutPanel";
      // 
      // rememberPrinterListCheckBox
      // 
      resources.ApplyResources( this.rememberPrinterListCheckBox, "rememberPrinterListCheckBox" );
      this.rememberPrinterListCheckBox.Name = "rememberPrinterListCheckBox";
      this.rememberPrinterListCheckBox.UseVisualStyleBackColor = true;
      // 
      // printerMessageFlowLayoutPanel
      // 
      this.printerMessageFlowLayoutPanel.Controls.Add( this.refreshButton );
      this.printerMessageFlowLayoutPanel.Controls.Add( this.printerMessageOperationLabel );
      this.printerMessageFlowLayoutPanel.Controls.Add( this.printerMessageOperationComboBox );
      resources.ApplyResources( this.printerMessageFlowLayoutPanel, "printerMessageFlowLayoutPanel" );
      this.printerMessageFlowLayoutPanel.Name = "printerMessageFlowLayoutPanel";
      // 
      // refreshButton
      // 
      resources.ApplyResources( this.refreshButton, "refreshButton" );
      this.refreshButton.Name = "refreshButton";
      this.refreshButton.UseVisualStyleBackColor = true;
      this.refreshButton.Click += new System.EventHandler( this.refreshButton_Click );
      // 
      // printerMessageOperationLabel
      // 
      resources.ApplyResources( this.printerMessageOperationLabel, "printerMessageOperationLabel" );
      this.printerMessageOperationLabel.Name = "printerMessageOperationLabel";
      // 
      // printerMessageOperationComboBox
      // 
      this.printerMessageOperationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.printerMessageOperationComboBox.DropDownWidth = 400;
      this.printerMessageOperationComboBox.FormattingEnabled = true;
      this.printerMessageOperationComboBox.Items.AddRange( new object[] {
            resources.GetString( "printerMessageOperationComboBox.Items" ),
            resources.GetString( "printerMessageOperationComboBox.Items1" )} );
      resources.ApplyResources( this.printerMessageOperationComboBox, "printerMessageOperationComboBox" );
      this.printerMessageOperationComboBox.Name = "printerMessageOperationComboBox";
      // 
      // okButtonTableLayoutPanel
      // 
      resources.ApplyResources( this.okButtonTableLayoutPanel, "okButtonTableLayoutPanel" );
      this.okButtonTableLayoutPanel.Controls.Add( this.okButton, 1, 0 );
      this.okButtonTableLayoutPanel.Controls.Add( this.cancelButton, 2, 0 );
      this.okButtonTableLayoutPanel.Controls.Add( this.userDataButton, 0, 0 );
      this.okButtonTableLayoutPanel.Name = "okButtonTableLayoutPanel";
      // 
      // userDataButton
      // 
      resources.ApplyResources( this.userDataButton, "userDataButton" );
      this.userDataButton.Name = "userDataButton";
      this.userDataButton.UseVisualStyleBackColor = true;
      this.userDataButton.Click += new System.EventHandler( this.userDataButton_Click );
      // 
      // removeAllMessageCheckBox
      // 
      resources.ApplyResources( this.removeAllMessageCheckBox, "removeAllMessageCheckBox" );
      this.removeAllMessageCheckBox.Name = "removeAllMessageCheckBox";
      this.removeAllMessageCheckBox.UseVisualStyleBackColor = true;
      this.removeAllMessageCheckBox.CheckedChanged += new System.EventHandler( this.removeAllMessageCheckBox_CheckedChanged );
      // 
      // scannedBarcodeTextBox
      // 
      resources.ApplyResources( this.scannedBarcodeTextBox, "scannedBarcodeTextBox" );
      this.scannedBarcodeTextBox.Name = "scannedBarcodeTextBox";
      this.scannedBarcodeTextBox.TabStop = false;
      // 
      // SendMessageToPrinterForm
      // 
      this.AcceptButton = this.okButton;
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.Controls.Add( this.mainTableLayoutPanel );
      this.KeyPreview = true;
      this.MinimizeBox = false;
      this.Name = "SendMessageToPrinterForm";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler( this.SendMessageToPrinterForm_Load );
      this.Shown += new System.EventHandler( this.SendMessageToPrinterForm_Shown );
      this.Resize += new System.EventHandler( this.SendMessageToPrinterForm_Resize );
      this.Controls.SetChildIndex( this.mainTableLayoutPanel, 0 );
      this.mainTableLayoutPanel.ResumeLayout( false );
      this.mainTableLayoutPanel.PerformLayout();
      this.addRemoveButtonsTableLayoutPanel.ResumeLayout( false );
      this.messageToPrintTableLayoutPanel.ResumeLayout( false );
      this.resetPrintersTableLayoutPanel.ResumeLayout( false );
      this.printerMessageFlowLayoutPanel.ResumeLayout( false );
      this.okButtonTableLayoutPanel.ResumeLayout( false );
      this.ResumeLayout( false );
      this.PerformLayout();
    }
    #endregion Windows Form Designer generated code

    /// <summary>
    /// Intentionally empty; all inputs arrive through the arguments of SelectDataUI.
    /// </summary>
    public void SetData( Object args )
    {
    }

    /// <summary>
    /// The order is fixed and callers read it by position: target lists aligned with the message
    /// printers, the message to print now (null for none), the export operation, and the remove-all
    /// flag.
    /// </summary>
    public Object GetData()
    {
      return new object[] { _targetPrinterLists, 
                            _messageToPrintNow, _printerMessagesOperation, _removeAllMessages };
    }

    /// <summary>
    /// Argument positions: 0 message, 1 PrinterManager, 2 sending (true) or exporting, 3 message
    /// list, 4 message to print now, 5 skip selection, 6 operation, 7 title, 8 remove all first.
    /// Only the first two are always read; a shorter array leaves the field defaults in place, and
    /// a null title keeps the designer text.
    /// </summary>
    public bool SelectDataUI( IWin32Window parent, params object[] args )
    {
      _message = args[0] as MessageModel;
      _printerManager = args[1] as PrinterManager;
      if( args.Length > 2 ) _sendingToPrinter = (bool)args[2];
      if( args.Length > 3 ) _messages = args[3] as List<MessageModel>;
      if( args.Length > 4 ) _messageToPrintNow = args[4] as MessageModel;
      if( args.Length > 5 ) _skipSelectPrinter = (bool)args[5];
      if( args.Length > 6 ) _printerMessagesOperation = (PrinterMessagesOperationEnum)args[6];
      if( args.Length > 7 && args[7] != null ) this.Text = args[7] as string;

      if( args.Length > 8 ) _removeAllMessages = (bool)args[8];

      // A null message list becomes empty so that LoadMessageLists and the user-data generation
      // can enumerate it without checks.
      if( _messages == null ) _messages = new List<MessageModel>();

      // Must run before ShowDialog, because the Shown handler reads _messagePrinters and
      // _targetPrinterLists.
      Initialize( _message );

      DialogResult dr = base.ShowDialog( parent );

      // The result comes from DialogResult, which only okButton_Click sets to OK; cancelling,
      // closing or a Close command all return false.
      Close();

      return dr == DialogResult.OK;
    }  // SelectDataUI

    /// <summary>
    /// Process the scanned data.
    /// </summary>
    /// <param name="scannedData">
    /// The scanned bar-coded data.
    /// </param>
    /// <returns>
    /// True if the data contains any special command for Orion, false otherwise.
    /// </returns>
    protected override bool ProcessBarcodeScannedData( string scannedData )
    {
      // First handle the scanned data.
      bool result = false;
      // The command text is whatever follows the prefix of the scan. Returning true
      // tells the base class the scan was consumed.
      if( !string.IsNullOrEmpty( Host.Settings.BarcodeCommandPrefix ) && scannedData.StartsWith( Host.Settings.BarcodeCommandPrefix ) )
      {
        // From here the scan counts as consumed; it is reset only when the text after the prefix
        // is not a known command.
        result = true;

        // The text after the prefix is trimmed and compared ignoring case, so with prefix P the
        // scan "P  ok " yields the OK command.
        string command = scannedData.Substring( Host.Settings.BarcodeCommandPrefix.Length ).Trim();
        if( command.Equals( "OK", StringComparison.OrdinalIgnoreCase ) )
        {
          if( okButton.Visible && okButton.Enabled )
          {
            // Each command runs only if its button is visible and enabled, just as with a mouse
            // click. BeginInvoke defers the handler until scan processing has returned.
            this.BeginInvoke( new EventHandler( okButton_Click ), new object[] { okButton, null } );
          }
        }
        else if( command.Equals( "Refresh", StringComparison.OrdinalIgnoreCase ) )
        {
          if( refreshButton.Visible && refreshButton.Enabled )
          {
            this.BeginInvoke( new EventHandler( refreshButton_Click ), new object[] { refreshButton, null } );
          }
        }
        else if( command.Equals( "ud", StringComparison.OrdinalIgnoreCase ) )
        {
          if( userDataButton.Visible && userDataButton.Enabled )
          {
            this.BeginInvoke( new EventHandler( userDataButton_Click ), new object[] { userDataButton, null } );
          }
        }
        else if( command.Equals( "Close", StringComparison.OrdinalIgnoreCase ) ||
                  command.Equals( "Cancel", StringComparison.OrdinalIgnoreCase ) )
        {
          // Closing a modal dialog this way leaves DialogResult at Cancel, so SelectDataUI returns
          // false.
          Close();
        }
        else
        {
          // Unrecognised commands are not consumed, so the base class handles the scan as ordinary
          // data.
          result = false;
        }
      }

      return result;
    }  // ProcessBarcodeScannedData

    #region Event Handlers

    private void SendMessageToPrinterForm_Load( object sender, EventArgs e )
    {
      // Double buffering limits flicker, because the list view is cleared and refilled on every
      // selection change.
      GeneralUtility.SetControlDoubleBuffered( onlinePrintersListView );
    }

    private void SendMessageToPrinterForm_Shown( object sender, EventArgs e )
    {
      // With no message printers there are no groups to show, so the dialog stays empty and
      // nothing else is set up.
      if( _messagePrinters == null || _messagePrinters.Count == 0 ) return;  // garbage data

      LoadMessageLists( _messageToPrintNow );
      // Message-to-print and refresh controls apply only in send mode; the operation selector
      // applies only in export mode.
      messageToPrintNowLabel.Visible = _sendingToPrinter;
      messageToPrintNowComboBox.Visible = _sendingToPrinter;
      refreshButton.Visible = _sendingToPrinter;
      printerMessageOperationLabel.Visible = !_sendingToPrinter;
      printerMessageOperationComboBox.Visible = !_sendingToPrinter;
      // Load the previous selected operation
      printerMessageOperationComboBox.SelectedIndex = (int)_printerMessagesOperation;

      // The remove-all option needs both the host setting and send mode. It starts checked only if
      // it is visible and the caller asked for it.
      removeAllMessageCheckBox.Visible = Host.Settings.EnableRemoveMessagesFirst && _sendingToPrinter;
      removeAllMessageCheckBox.Checked = removeAllMessageCheckBox.Visible && _removeAllMessages;
      if( !removeAllMessageCheckBox.Visible )
      {
        // Shrinking the last table row to height 1 collapses the space that the hidden checkbox
        // would occupy.
        mainTableLayoutPanel.RowStyles[mainTableLayoutPanel.RowCount - 1].Height = 1;
      }

      // When any message carries user data, the user must complete the editor before OK can
      // succeed; GetUIData opens the editor if this was skipped.
      _userDataList = MessageModel.GenerateUserDataListForMessages( _messages, true );
      if( _userDataList.Count > 0 )
      {
        userDataButton.Visible = true;
        _userDataInputOK = false;
      }
      else
      {
        userDataButton.Visible = false;
        _userDataInputOK = true;
      }

      // Called directly so the combo box width is recomputed now that the control visibilities
      // have changed.
      SendMessageToPrinterForm_Resize( this, null );

      // Paints the dialog before loading. The tree is then loaded with _messagePrinters[0] as the
      // selection hint, which selects that printer's child node if it is one of its targets, or
      // otherwise the first group.
      this.Update();

      // Load content into list now
      LoadTargetPrinterLists( _messagePrinters[0] );
      // Must follow the tree load, because the candidates shown depend on the group selected in
      // the tree.
      LoadOnlinePrinterList( null );

      _inLoading = false;

      // Handle show/hide the dialog according to the option settings.
      if( _sendingToPrinter )
      {
        if( _skipSelectPrinter )
        {
          // Auto-OK still runs the full GetUIData validation, so any error or prompt stops it and
          // leaves the dialog open.
          this.BeginInvoke( new EventHandler( okButton_Click ), new object[] { this, null } );
        }
        else
        {
          // Shift inverts the setting: a refresh is queued when exactly one of the setting and the
          // Shift key is on. With the setting on and Shift held, no refresh runs.
          bool bShiftToggle = Host.IsShiftKeyPressed();
          if( ( Host.Settings.RefreshPrinterListOnMessageSend && !bShiftToggle ) ||
                ( !Host.Settings.RefreshPrinterListOnMessageSend && bShiftToggle ) )
          {
            this.BeginInvoke( new EventHandler( refreshButton_Click ), new object[] { this, null } );
          }
        }
      }
    }  // SendMessageToPrinterForm_Shown

    private void SendMessageToPrinterForm_Resize( object sender, EventArgs e )
    {
      // The combo box fills the flow panel to the right of its label, with a minimum of 20. With a
      // panel width of 400, a label Right of 150 and margins of 3 and 3, the width is 400 - 150 -
      // 6 - 2 = 242.
      if( printerMessageOperationComboBox.Visible )
      {
        // re-calculate the size of the combo box and let it near the label
        int width = printerMessageFlowLayoutPanel.Width - 
                  printerMessageOperationLabel.Right - 
                  printerMessageOperationComboBox.Margin.Left - 
                  printerMessageOperationComboBox.Margin.Right - 2;
        if( width < 20 ) width = 20;
        printerMessageOperationComboBox.Width = width;
      }

      if( onlinePrintersListView.Visible )
      {
        GeneralUtility.AutoResizeListViewColumns( onlinePrintersListView, 0 );
      }
    }  // SendMessageToPrinterForm_Resize

    /// <summary>
    /// Rebuilds the default pairing (message printers plus configured shadow printers). The stored
    /// setting changes only if OK is later pressed with the remember option checked.
    /// </summary>
    private void resetButton_Click( object sender, EventArgs e )
    {
      LoadMessagePrintersAsDefaultTarget();
      LoadTargetPrinterLists( _messagePrinters[0] );
      LoadOnlinePrinterList( null );
    }  // resetButton_Click

    private void refreshButton_Click( object sender, EventArgs e )
    {
      // Export mode keeps the pool built by Initialize, including generic printers, which a
      // detection pass would drop.
      if( !_sendingToPrinter )
        return; // not sending to printers, refreshing should not be allowed.

      if( !PrinterDetectorProgressMonitorForm.IsNICAvailable( this, true ) ) return;

      Cursor.Current = Cursors.WaitCursor;

      // The pool is cleared and the list redrawn empty first, so stale candidates are not shown
      // during detection.
      _onlinePrinters.Clear();
      LoadOnlinePrinterList( null );
      this.Update();

      //  Detect and update all printers IP addresses while detecting. If found any new printer or
      //      printer whose IP is changed, update the printer.
      string tempTitle = this.Text;
      // The title shows a refresh status while detection blocks the UI thread, and is restored
      // afterwards.
      this.Text = string.Format( "{0} - {1}", this.Text, ThisUtils.GetResourceString( "SENDMSG_TITLE_REFRESHPRINTERLIST" ) );
      List<PrinterDetectData> printers = _printerManager.UpdateOnlinePrintersIPAddress(
                                         -1, true, CommunicationTimeout.MulticastTimeout );
      PrinterModel printerInLibrary;
      foreach( PrinterDetectData printer in printers )
      {
        // Only detected printers that exist in the library are kept. Heads and jets are copied
        // from the library onto the detection data, and the library instance joins the pool if its
        // type matches any message printer.
        printerInLibrary = _printerManager.GetItem( printer.Printer.Id );
        if( printerInLibrary != null )
        {
          printer.Printer.Heads = printerInLibrary.Heads;
          printer.Printer.Jets = printerInLibrary.Jets;
          foreach( PrinterModel standard in _messagePrinters )
          {
            if( PrinterTypeMatch( printerInLibrary, standard ) )
            {
              _onlinePrinters.Add( printerInLibrary );
              break;
            }
          }
        }
      }
      this.Text = tempTitle; // restore the title

      LoadOnlinePrinterList( null );
      Cursor.Current = Cursors.Default;
    }  // refreshButton_Click

    private void removeAllMessageCheckBox_CheckedChanged( object sender, EventArgs e )
    {
      // Checking the box asks for confirmation, and declining unchecks it. That re-enters this
      // handler with Checked false, which prompts nothing.
      if( !_inLoading )
      {
        if( removeAllMessageCheckBox.Checked )
        {
          if( !GeneralUtility.YesToPrompt( this, ThisUtils.GetResourceString( "SENDMSG_WARNING_REMOVEALLMSGS" ), false ) )
          {
            removeAllMessageCheckBox.Checked = false;
          }
        }
      }
    }

    private void userDataButton_Click( object sender, EventArgs e )
    {
      // A cancelled editor sets the flag false, so OK will open the editor again.
      _userDataInputOK = GetUserDataForMessages( _messages );
    }

    private void addButton_Click( object sender, EventArgs e )
    {
      // Checked here because double-click and GetUIData paths call this handler directly,
      // bypassing the button state.
      if( !addButton.Enabled ) return;

      List<PrinterModel> selectedOnlinePrinters = GetSelectedOnlinePrinters();
      AddPrintersToTarget( selectedOnlinePrinters );
    }  // addButton_Click

    /// <summary>
    /// With a child node selected, only that printer is removed and its neighbour is selected; with
    /// a group root selected, the whole group is cleared. For a group [A, B, C], removing B (index
    /// 1) leaves [A, C] and selects C; removing C (index 2) leaves [A, B], the index drops to 1,
    /// and B is selected.
    /// </summary>
    private void removeButton_Click( object sender, EventArgs e )
    {
      // Get the selected printer to delete
      PrinterModel printer = GetSelectedTargetPrinter();
      int printerListIndex = GetSelectedTargetPrinterIndex();
      if( printerListIndex < 0 ) return; // garbage flow

      // Find the next printer to put in focus
      string printerId = null;
      object selectedTag = printerListIndex;
      if( printer != null )
      {
        printerId = printer.Id;
        int index = _targetPrinterLists[printerListIndex].IndexOf( printer );
        _targetPrinterLists[printerListIndex].Remove( printer );
        // Select the last node after removing
        if( _targetPrinterLists[printerListIndex].Count > 0 )
        {
          if( index >= _targetPrinterLists[printerListIndex].Count ) index--; 
          selectedTag = _targetPrinterLists[printerListIndex][index];
        }
      }
      else
      {
        _targetPrinterLists[printerListIndex].Clear();
      }

      LoadTargetPrinterLists( selectedTag );
      // Passing the removed id makes it the selected candidate again once it reappears in the
      // online list.
      LoadOnlinePrinterList( printerId );
    }  // removeButton_Click

    /// <summary>
    /// Takes every visible candidate, which means all unassigned type matches for the current
    /// group. Each candidate then goes through the same checks as a single add.
    /// </summary>
    private void addAllButton_Click( object sender, EventArgs e )
    {
      if( !addAllButton.Enabled ) return;

      List<PrinterModel> selectedOnlinePrinters = new List<PrinterModel>();
      string printerId;
      foreach( ListViewItem lvi in onlinePrintersListView.Items )
      {
        printerId = lvi.Tag as string;
        foreach( PrinterModel printer in _onlinePrinters )
        {
          if( printerId.Equals( printer.Id, StringComparison.OrdinalIgnoreCase ) )
          {
            selectedOnlinePrinters.Add( printer );
            break;
          }
        }
      }

      AddPrintersToTarget( selectedOnlinePrinters );
    }  // addAllButton_Click

    private void removeAllButton_Click( object sender, EventArgs e )
    {
      if( !removeAllButton.Enabled ) return;
      int printerListIndex = GetSelectedTargetPrinterIndex();
      // Every group is emptied, with the tree rebuilt on each pass, and then the group that was
      // selected before is selected again.
      for( int index = 0; index < _targetPrinterLists.Count; index++ )
      {
        _targetPrinterLists[index].Clear();
        LoadTargetPrinterLists( index );
      }

      SelectPrinterNode( printerListIndex );
      LoadOnlinePrinterList( null );
    }  // removeAllButton_Click

    private void targetPrintersTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      bool isPrinter = false;
      // A child node is always a removable printer. A root allows removal only when its group is
      // non-empty, because removing at a root clears the whole group.
      if( e.Node.Parent != null )
      {
        isPrinter = true;
      }
      else
      {
        int index = -1;
        int.TryParse( e.Node.Tag.ToString(), out index );
        if( index >= 0 )
        {
          isPrinter = ( _targetPrinterLists[index].Count > 0 );
        }
      }

      removeButton.Enabled =isPrinter;
      // The candidate list depends on the selected group, so it is rebuilt on every selection
      // change.
      LoadOnlinePrinterList( null );
    }  // targetPrintersTreeView_AfterSelect

    private void onlinePrintersListView_SelectedIndexChanged( object sender, EventArgs e )
    {
      List<PrinterModel> printers = GetSelectedOnlinePrinters();
      // Enabled only when the selected items resolve to at least one printer in the pool.
      addButton.Enabled = printers.Count > 0;
    }  // onlinePrintersListView_SelectedIndexChanged

    private void onlinePrintersListView_MouseDoubleClick( object sender, MouseEventArgs e )
    {
      if( onlinePrintersListView.SelectedItems.Count > 0 )
      {
        addButton_Click( this, null );
      }
    }  // onlinePrintersListView_MouseDoubleClick

    private void targetPrintersTreeView_NodeMouseDoubleClick( object sender, TreeNodeMouseClickEventArgs e )
    {
      // An empty group root also has no children; in that case the remove only clears a list that
      // is already empty.
      if( e.Node.Nodes.Count == 0 )
      {
        removeButton_Click( this, null );
      }
    }  // targetPrintersTreeView_NodeMouseDoubleClick

    /// <summary>
    /// A null argument re-applies the current sort, which is how LoadOnlinePrinterList keeps its
    /// order after a refill. The column is stored 1-based because a 0 could carry no sign for the
    /// direction.
    /// </summary>
    private void onlinePrintersListView_ColumnClick( object sender, ColumnClickEventArgs e )
    {
      int col = -1;
      if( e != null )
      {
        col = e.Column + 1;
        if( ( _lastClickedColumn == col ) ||
            ( _lastClickedColumn == -col ) )
          _lastClickedColumn = -_lastClickedColumn;
        else
          _lastClickedColumn = col;
      }

      col = Math.Abs( _lastClickedColumn );
      // Skips sorting until a valid column has been clicked, since the starting value is out of
      // range.
      if( col >= 1 && col <= onlinePrintersListView.Columns.Count )
      {
        bool increasing = _lastClickedColumn > 0;
        onlinePrintersListView.ListViewItemSorter = new PrinterListItemComparer( col - 1, increasing, _onlinePrinters );
        // The header is given the same column and direction through User32Api.
        User32Api.SetListViewSortOrder( onlinePrintersListView, col - 1, increasing ?
                                        SortOrder.Ascending : SortOrder.Descending );
      }
    }  // onlinePrintersListView_ColumnClick

    /// <summary>
    /// Collects and validates the dialog state. Each failure throws an Exception: an empty message
    /// means the user already declined a prompt and nothing more is shown, while any other message
    /// is shown as an error. Returns true only if every step passes.
    /// </summary>
    private bool GetUIData()
    {
      string error;
      // Index 0 is the placeholder for not printing, so it, or no selection, maps to null.
      try
      {
        // Get messages at first
        if( messageToPrintNowComboBox.SelectedIndex <= 0 ) _messageToPrintNow = null;
        else _messageToPrintNow = messageToPrintNowComboBox.SelectedItem as MessageModel;

        if( _sendingToPrinter )
        {
          // Virtual printers cannot be sent to. The user must agree to drop them from every group,
          // or the OK is aborted; when they agree, the views are rebuilt without them.
          List<PrinterModel> virtualPrinters = new List<PrinterModel>();
          StringBuilder builder = new StringBuilder();
          foreach( List<PrinterModel> printers in _targetPrinterLists )
          {
            foreach( PrinterModel printer in printers )
            {
              if( printer.IsVirtual )
              {
                builder.Append( "* " + printer.DisplayInfoName + "\n" );
                virtualPrinters.Add( printer );
              }
            }
          }
          if( builder.Length > 0 )
          {
            error = ThisUtils.GetResourceString( "SENDMSG_WARNING_VIRTUALPRINTERSELECTED",
                                                                          builder.ToString() );
            if( !GeneralUtility.YesToPrompt( this, error, true ) )
            {
              throw new Exception( string.Empty );
            }
            // remove the virtual printer from the target list.
            foreach( List<PrinterModel> printers in _targetPrinterLists )
            {
              for( int index = printers.Count - 1; index >= 0; index-- )
              {
                if( virtualPrinters.IndexOf( printers[index] ) >= 0 )
                {
                  printers.RemoveAt( index );
                }
              }
            }
            LoadTargetPrinterLists( null );
            LoadOnlinePrinterList( null );
          }

          // The count check runs here with no pending additions, after the virtual printers have
          // been removed.
          if( !CheckSelectedPrintersExceedingLicenseAllowedCount( 0, true ) )
          {
            throw new Exception( string.Empty );
          }

          bool foundPrintersToSendTo = false;
          // At least one group must have a target; any one is enough.
          foreach( List<PrinterModel> printers in _targetPrinterLists )
          {
            if( printers.Count > 0 )
            {
              foundPrintersToSendTo = true;
              break;
            }
          }
          if( !foundPrintersToSendTo )
          {
            error = ThisUtils.GetResourceString( "SENDMSG_ERROR_NOPRINTERSELECTED" );
            throw new Exception( error );
          }
        }

        _removeAllMessages = removeAllMessageCheckBox.Checked;

        if( !_userDataInputOK )
        {
          userDataButton_Click( this, null );
          // The editor is forced open if the user never completed it, and a cancel there aborts
          // the OK.
          if( !_userDataInputOK )
            throw new Exception( string.Empty );
        }

        // Update generic printers
        for( int index = 0; index < _targetPrinterLists.Count; index++ )
        {
          // Each generic target takes the configuration of the message printer at the same index,
          // then has its own id and serial restored and is marked temporary and virtual with a
          // blank pretty name.
          foreach( PrinterModel target in _targetPrinterLists[index] )
          {
            string id = target.Id;
            if( IsGeneralPrinter( target ) )
            {
              target.CopyWithoutConfiguration( _messagePrinters[index] );
              target.Id = id;
              target.SerialNo = id;
              target.IsTemporary = true;
              target.IsVirtual = true;
              target.PrettyName = string.Empty;
            }
          }
        }

        // Get printer group action if in export mode
        if( !_sendingToPrinter )
        {
          // An unselected operation falls back to KeepAndOverwrite.
          if( printerMessageOperationComboBox.SelectedIndex >= 0 )
          {
            _printerMessagesOperation = (PrinterMessagesOperationEnum)printerMessageOperationComboBox.SelectedIndex;
          }
          else
          {
            _printerMessagesOperation = PrinterMessagesOperationEnum.KeepAndOverwrite;
          }
        }

        return true;
      }
      catch( Exception exc )
      {
        if( exc.Message != string.Empty )
          GeneralUtility.ShowError( this, exc.Message );
      }
      return false;
    }  // GetUIData

    private void okButton_Click( object sender, EventArgs e )
    {
      // Nothing is saved or closed unless validation succeeds; the remember option writes the
      // pairing only after that.
      if( GetUIData() )
      {
        SaveUserDataBackToMessage();

        if( rememberPrinterListCheckBox.Checked )
        {
          SaveTargetShadowPrinters( PrintNodeShadowPrintersSetting.DefaultSettingName );
        }

        DialogResult = DialogResult.OK;
        Close();
      }
    }  // okButton_Click
    #endregion Event Handlers

    #region Private Methods

    /// <summary>
    /// Generic printers match any message printer; all others defer to
    /// PrinterModel.PrinterTypeMatch.
    /// </summary>
    private bool PrinterTypeMatch( PrinterModel printer, PrinterModel standard )
    {
      return IsGeneralPrinter( printer )
             || PrinterModel.PrinterTypeMatch( printer, standard, false, -1 );
    }  // PrinterTypeMatch

    /// <summary>
    /// Generic printers skip the check. Otherwise every substrate the message uses on the
    /// standard's heads must fit the candidate's limit, which is taken from its first printhead.
    /// For example, with a limit of 200, a 250 wide substrate fails and sets the error text.
    /// </summary>
    private bool SubstrateWidthOKForPrinter( PrinterModel printer, PrinterModel standard,
                                              out string error )
    {
      error = string.Empty;
      if( !IsGeneralPrinter( printer ) )
      {
        double printerMaxSubstrateWidth = SubstrateModel.GetMaximumAllowedWidth( printer.Printheads[0] );
        SubstrateModel substrate;

        foreach( PrintheadModel head in standard.Printheads )
        {
          substrate = _message.GetSubstrate( head );
          if( substrate != null && substrate.Width > printerMaxSubstrateWidth )
          {
            error = ThisUtils.GetResourceString( "SENDMSG_ERROR_SUBSTRATETOOWIDEFORPRINTER",
                                      substrate.Width, printerMaxSubstrateWidth, printer.DisplayInfoName ) + "\n";
            return false;
          }
        }
      }

      return true;
    }  // SubstrateWidthOKForPrinter

    /// <summary>
    /// Sums the printers in every group and adds newAddCount. A license limit of 1000 or more is
    /// treated as unlimited. With a limit of 4, four selected printers and one more to add, 5 &gt;
    /// 4 fails.
    /// </summary>
    private bool CheckSelectedPrintersExceedingLicenseAllowedCount( int newAddCount, bool promptError )
    {
      int printersCount = 0;
      foreach( List<PrinterModel> list in _targetPrinterLists )
      {
        printersCount += list.Count;
      }
      int maxAllowedPrinters = NLSV10LicenseHelper.LicenseData.SupportedPrinters;
      // If the license doesn't allow more printers, prompt error to user.
      if( printersCount + newAddCount > maxAllowedPrinters &&
          maxAllowedPrinters < 1000 )
      {
        if( promptError )
        {
          string error = ThisUtils.GetResourceString( "SENDMSG_ERROR_EXCEEDINGLICENSEPRINTERS", 
                              maxAllowedPrinters, Host.ReBrandHelperInstance.GetCompanyNameWithEnglish() );
          GeneralUtility.ShowError( this, error );
        }
        return false;
      }

      return true;
    }  // CheckSelectedPrintersExceedingLicenseAllowedCount

    private bool CheckSpecialPrinterAllowedByLicense( PrinterModel printer, bool promptError )
    {
      // Special printer types are only allowed when the license includes the time feature.
      if( printer.PrinterType.IsSpecialPrinterType && 
           !NLSV10LicenseHelper.IsFeatureSupported( LicenseFeatureEnum.LicenseWithTime ) )
      {
        if( promptError )
        {
          string error = ThisUtils.GetResourceString(
             "SENDMSG_ERROR_SPECIALPRINTERTIMENOTSUPPORTED", printer.PrinterTypeId,
              Host.ReBrandHelperInstance.GetCompanyNameWithEnglish() );
          GeneralUtility.ShowError( this, error );
        }
        return false;
      }
      return true;
    }  // CheckSpecialPrinterAllowedByLicense

    /// <summary>
    /// Adds to the group of the current tree selection. Each printer is checked in turn for
    /// duplicates, type and substrate width; those errors skip only that printer. A license failure
    /// in send mode stops all the remaining printers. The first printer added becomes the new tree
    /// selection.
    /// </summary>
    private void AddPrintersToTarget( List<PrinterModel> printers )
    {
      string error = string.Empty;
      int index = GetSelectedTargetPrinterIndex();
      PrinterModel itemToSelect = null;
      if( index >= 0 && printers.Count > 0 )
      {
        foreach( PrinterModel printer in printers )
        {
          error = string.Empty;
          if( IsPrinterInTargetPrinterLists( printer ) )
          {
            error = ThisUtils.GetResourceString( "SENDMSG_ERROR_PRINTERALREADYSELECTED",
                                  printer.DisplayInfoName ) + "\n";
          }
          else if( !PrinterTypeMatch( printer, _messagePrinters[index] ) )
          {
            error = ThisUtils.GetResourceString( "SENDMSG_ERROR_PRINTERTYPEMISMATCH",
                                  printer.DisplayInfoName ) + "\n";
          }
          else if( !SubstrateWidthOKForPrinter( printer, _messagePrinters[index], out error ) )
          {
            // no need to do anything. error message is already set in the function call above.
          }

          // Any error, show the error message.
          if( error != string.Empty )
          {
            GeneralUtility.ShowError( this, error );
          }
          // No error, add the printer into the target list.
          else
          {
            // Prompt for license limit, only when sendingToPrinter is true.
            if( _sendingToPrinter )
            {
              if( !CheckSelectedPrintersExceedingLicenseAllowedCount( 1, true ) )
              {
                break;
              }

              if( !CheckSpecialPrinterAllowedByLicense( printer, true ) )
              {
                break;
              }
            }
            if( itemToSelect == null )
            {
              itemToSelect = printer;
            }
            // Generic printers go to the front of the group, other printers are appended.
            if( IsGeneralPrinter( printer) ) _targetPrinterLists[index].Insert( 0, printer );
            else _targetPrinterLists[index].Add( printer );
          }
        }

        // The views are rebuilt only if something was added. Selecting the node raises
        // AfterSelect, which reloads the candidate list.
        if( itemToSelect != null )
        {
          // Refresh the controls in the dialog
          LoadTargetPrinterLists( itemToSelect );
        }
      }
    }  // AddPrintersToTarget

    private bool IsGeneralPrinter( PrinterModel printer )
    {
      return printer.IsGenericPrinter();
    }  // IsGeneralPrinter

    private bool IsPrinterInTargetPrinterLists( PrinterModel printer )
    {
      // Matches ids ignoring case across all groups, so a printer can be in only one group at a
      // time.
      foreach( List<PrinterModel> printers in _targetPrinterLists )
      {
        foreach( PrinterModel item in printers )
        {
          if( printer.Id.Equals( item.Id, StringComparison.OrdinalIgnoreCase ) )
          {
            return true;
          }
        }
      }

      return false;
    }  // IsPrinterInTargetPrinterLists

    private void LoadMessageLists( MessageModel selectedMessage )
    {
      messageToPrintNowComboBox.Items.Clear();
      // The placeholder at index 0 keeps combo indexes shifted by one relative to _messages.
      messageToPrintNowComboBox.Items.Add( ThisUtils.GetResourceString( "SENDMSG_NOTTOPRINTMESSAGEITEM" ) );
      foreach( MessageModel message in _messages )
      {
        messageToPrintNowComboBox.Items.Add( message );
      }

      if( selectedMessage == null )
      {
        messageToPrintNowComboBox.SelectedIndex = 0;
      }
      else
      {
        messageToPrintNowComboBox.SelectedItem = selectedMessage;
      }
    }  // LoadMessageLists

    private void Initialize( MessageModel message )
    {
      _message = message;
      // Find the printers that this message can be sent to or exported to.
      _messagePrinters = message.GetPrinters();
      // Create target printer lists
      _targetPrinterLists = new List<List<PrinterModel>>();
      // One empty target list per message printer keeps the two lists aligned by index.
      for( int index = 0; index < _messagePrinters.Count; index++ )
      {
        List<PrinterModel> list = new List<PrinterModel>();
        _targetPrinterLists.Add( list );
      }

      // List online printers for messagePrinters
      _onlinePrinters = new List<PrinterModel>();
      // If exporting to file, we need to add general printer and check all printers
      if( !_sendingToPrinter )
      {
        // In export mode the generic placeholders are added to the pool first, ahead of the
        // library printers.
        GenerateGeneralPrinterList( _onlinePrinters );
      }

      PrinterModel matchedPrinter;
      foreach( PrinterModel printer in _printerManager.Printers )
      {
        // Temporary printers are always skipped, and virtual ones are skipped in send mode. A
        // library printer joins the pool as a copy made by CopyWithoutConfiguration if its type
        // matches any message printer.
        if( printer.IsTemporary ) continue;

        if( _sendingToPrinter && printer.IsVirtual )
          continue;

        foreach( PrinterModel standard in _messagePrinters )
        {
          if( PrinterTypeMatch( printer, standard ) )
          {
            matchedPrinter = new PrinterModel();
            matchedPrinter.CopyWithoutConfiguration( printer );
            _onlinePrinters.Add( matchedPrinter );
            break;
          }
        }
      }

      // Initialize the shadow printers
      _shadowPrintersSetting = new PrintNodeShadowPrintersSetting();
      // A saved pairing wins if it restores at least one printer; otherwise the default targets
      // are built.
      if( LoadSavedTargetShadowPrinters( PrintNodeShadowPrintersSetting.DefaultSettingName ) == 0 )
      {
        LoadMessagePrintersAsDefaultTarget();
      }
    }  // Initialize

    /// <summary>
    /// Creates one generic placeholder per distinct generic id (ignoring case) among message
    /// printers with a known type, so two message printers of the same type share one placeholder.
    /// Returns the ids; passing null computes them without building printers.
    /// </summary>
    private List<string> GenerateGeneralPrinterList( List<PrinterModel> printers )
    {
      List<string> genericPrinterIds = new List<string>();
      bool existed;
      string id;
      PrinterModel generalPrinter;
      foreach( PrinterModel item in _messagePrinters )
      {
        if( item.PrinterType != null )
        {
          existed = false;
          id = item.GetGenericPrinterId();
          foreach( string existedId in genericPrinterIds )
          {
            if( id.Equals( existedId, StringComparison.OrdinalIgnoreCase ) )
            {
              existed = true;
              break;
            }
          }
          if( !existed )
          {
            genericPrinterIds.Add( id );
            if( printers != null )
            {
              generalPrinter = new PrinterModel();
              generalPrinter.PrettyName = item.GetGenericPrinterPrettyName();
              generalPrinter.Id = id;
              generalPrinter.SerialNo = id;
              generalPrinter.IsTemporary = true;
              generalPrinter.IsVirtual = true;
              generalPrinter.PrinterTypeId = item.PrinterTypeId;
              generalPrinter.PrinterType = null;
              //  Heads = max head count for each printer type
              generalPrinter.Heads = item.PrinterType.MaxHeadCount;
              // Heads are set to the type's maximum head count, and jets are copied from the first
              // message printer that produced this id.
              generalPrinter.Jets = item.Jets;
              printers.Add( generalPrinter );
            }
          }
        }
      }  // foreach message printer

      return genericPrinterIds;
    }  // GenerateGeneralPrinterList

    /// <summary>
    /// Reads the pairing for this print node and mode. Each stored message printer id found in
    /// _messagePrinters has its group replaced by the pool entries whose ids match. Stored ids that
    /// are no longer in the pool are dropped, and groups not mentioned keep their current contents.
    /// Example: stored "A:A,X" with only A in the pool gives group A = [A] and returns 1.
    /// </summary>
    private int LoadSavedTargetShadowPrinters( string settingName )
    {
      int result = 0;

      List<string> printNodeDefinedPrinterIds = new List<string>();
      List<List<string>> pairList = new List<List<string>>();

      _shadowPrintersSetting.GetData( _message.PrintNode.Id, _sendingToPrinter, settingName,
                                printNodeDefinedPrinterIds, pairList );

      for( int i = 0; i < printNodeDefinedPrinterIds.Count; i++ )
      {
        int printerIndex = -1;
        for( int j = 0; j < _messagePrinters.Count; j++ )
        {
          if( printNodeDefinedPrinterIds[i].Equals( _messagePrinters[j].Id,
                                                    StringComparison.OrdinalIgnoreCase ) )
          {
            printerIndex = j;
            break;
          }
        }
        if( printerIndex < 0 ) continue;  // does not match, no printer id printed on the message! skip it.

        _targetPrinterLists[printerIndex].Clear();
        foreach( string id in pairList[i] )
        {
          foreach( PrinterModel printer in _onlinePrinters )
          {
            if( id.Equals( printer.Id, StringComparison.OrdinalIgnoreCase ) )
            {
              _targetPrinterLists[printerIndex].Add( printer );
              result++;
              break;
            }
          }
        }
      }

      return result;
    }  // LoadSavedTargetShadowPrinters

    /// <summary>
    /// Writes every group in message printer order, including empty ones as "id:". Returns whether
    /// the file was saved; okButton_Click does not act on that result.
    /// </summary>
    private bool SaveTargetShadowPrinters( string settingName )
    {
      if( _shadowPrintersSetting == null )
      {
        _shadowPrintersSetting = new PrintNodeShadowPrintersSetting();
      }

      List<string> printNodeDefinedPrinterIds = new List<string>();
      List<List<string>> pairList = new List<List<string>>();

      for( int i = 0; i < _messagePrinters.Count; i++ )
      {
        List<string> idList = new List<string>();
        foreach( PrinterModel printer in _targetPrinterLists[i] )
        {
          idList.Add( printer.Id );
        }
        printNodeDefinedPrinterIds.Add( _messagePrinters[i].Id ); 
        pairList.Add( idList );
      }

      _shadowPrintersSetting.SetData( _message.PrintNode.Id, _sendingToPrinter, settingName,
                                printNodeDefinedPrinterIds, pairList );

      return _shadowPrintersSetting.Save();
    }  // SaveTargetShadowPrinters

    /// <summary>
    /// Each group starts with its own message printer. When the host enables shadow printers and
    /// the print node is known, library printers listed as its shadows are appended, skipping any
    /// already in the group and ids not found in the library.
    /// </summary>
    private void LoadMessagePrintersAsDefaultTarget()
    {
      for( int i = 0; i < _messagePrinters.Count; i++ )
      {
        _targetPrinterLists[i].Clear();
        _targetPrinterLists[i].Add( _messagePrinters[i] );
      }

      // Load shadow printers from print node
      if( Host.Settings.ShadowPrinter )
      {
        PrintNodeModel printNode = Host.PrintNodeManagerInstance.GetItem( _message.PrintNode.Id );
        if( printNode != null )
        {
          for( int i = 0; i < _messagePrinters.Count; i++ )
          {
            PrinterModel printer = _messagePrinters[i];
            PrinterModel shadowPrinter;
            string[] shadowPrinters = printNode.GetShadowPrintersForPrinter( printer.Id );
            foreach( string id in shadowPrinters )
            {
              shadowPrinter = Host.PrinterManagerInstance.GetItem( id );
              if( shadowPrinter != null )
              {
                if( _targetPrinterLists[i].IndexOf( shadowPrinter ) < 0 )
                {
                  _targetPrinterLists[i].Add( shadowPrinter );
                }
              }
            }
          }
        }
      }
    }  // LoadMessagePrintersAsDefaultTarget

    /// <summary>
    /// The argument is a PrinterModel, a group index, or null to keep the current selection. The
    /// tree is rebuilt in full every time, and OK and Remove All are enabled only while some group
    /// is non-empty.
    /// </summary>
    private void LoadTargetPrinterLists( object selectedPrinterOrPrinterListIndex )
    {
      // Get selected printer
      object selectedTag = selectedPrinterOrPrinterListIndex;
      if( selectedTag == null )
      {
        if( targetPrintersTreeView.SelectedNode != null )
        {
          selectedTag = targetPrintersTreeView.SelectedNode.Tag;
        }
      }

      targetPrintersTreeView.BeginUpdate();

      targetPrintersTreeView.Nodes.Clear();
      for( int i = 0; i < _targetPrinterLists.Count; i++ )
      {
        GenerateTargetPrintersNode( i, _targetPrinterLists[i] );
      }

      targetPrintersTreeView.ExpandAll();

      targetPrintersTreeView.EndUpdate();

      SelectPrinterNode( selectedTag );

      // By default, if any printer is selected, remove all button is enabled.
      bool found = false;
      foreach( List<PrinterModel> list in _targetPrinterLists )
      {
        if( list.Count > 0 )
        {
          found = true;
          break;
        }
      }
      okButton.Enabled = found;
      removeAllButton.Enabled = found;
    }  // LoadTargetPrinterLists

    private void GenerateTargetPrintersNode( int index, List<PrinterModel> printers )
    {
      PrinterModel standard = _messagePrinters[index];
      // The group title combines the 1-based group number, type id, jets and display name through
      // a resource string.
      string title = ThisUtils.GetResourceString( "SENDMSG_TITLE_PRINTER", index + 1,
                               standard.PrinterTypeId, standard.Jets, standard.DisplayInfoName );
      TreeNode node = targetPrintersTreeView.Nodes.Add( title );
      node.Tag = index;
      node.ImageKey = node.SelectedImageKey = "Printer";
      TreeNode child;
      foreach( PrinterModel printer in printers )
      {
        child = node.Nodes.Add( printer.DisplayInfoName );
        child.ImageKey = child.SelectedImageKey = GetPrinterImageKey( printer );
        child.Tag = printer;
        // Generic printers are shown by their pretty name in blue, as they are in the online list.
        if( printer.IsGenericPrinter() )
        {
          child.Text = printer.PrettyName;
          child.ForeColor = Color.Blue;
        }
      }
    }  // GenerateTargetPrintersNode

    /// <summary>
    /// Roots are matched by the string form of their Tag, so an int index selects its group;
    /// children are matched by reference to the same PrinterModel. If nothing matches, the first
    /// root is selected.
    /// </summary>
    private void SelectPrinterNode( object selectedTag )
    {
      TreeNode item = null;
      foreach( TreeNode node in targetPrintersTreeView.Nodes )
      {
        if( node.Tag.ToString() == selectedTag.ToString() )
        {
          item = node;
          break;
        }

        foreach( TreeNode child in node.Nodes )
        {
          if( child.Tag == selectedTag )
          {
            item = child;
            break;
          }
        }
      }
      if( item == null && targetPrintersTreeView.Nodes.Count > 0 )
      {
        item = targetPrintersTreeView.Nodes[0];
      }

      if( item != null )
      {
        targetPrintersTreeView.SelectedNode = item;
        item.EnsureVisible();
      }
    }  // SelectPrinterNode

    private PrinterModel GetSelectedTargetPrinter()
    {
      TreeNode node = targetPrintersTreeView.SelectedNode;
      // A selected root means the whole group and returns null; removeButton_Click relies on that
      // to clear the group.
      if( node.Parent == null )
        return null;  // root node

      return node.Tag as PrinterModel;
    }  // GetSelectedTargetPrinter

    private int GetSelectedTargetPrinterIndex()
    {
      TreeNode node = targetPrintersTreeView.SelectedNode;
      // Climbs from any selected node to its root, whose Tag holds the group index.
      while( node.Parent != null )
      {
        node = node.Parent;
      }

      int result = -1;
      int.TryParse( node.Tag.ToString(), out result );

      return result;
    }  // GetSelectedTargetPrinterIndex

    /// <summary>
    /// Lists pool printers that match the selected group's type and are not in any group, re-sorts
    /// them, then selects printerId, or else the group's own message printer id, or else the
    /// previous selection.
    /// </summary>
    private void LoadOnlinePrinterList( string printerId )
    {
      // Get selected printer ID so that we can find the previous selected
      // item id in the required printer id list; 
      string selectedPrinterId = null;
      if( onlinePrintersListView.SelectedItems.Count > 0 )
      {
        selectedPrinterId = onlinePrintersListView.SelectedItems[0].Tag.ToString();
      }

      onlinePrintersListView.BeginUpdate();

      // Generate printers for the selected printer list
      onlinePrintersListView.Items.Clear();
      PrinterModel printerNode = null;
      int printerListIndex = GetSelectedTargetPrinterIndex();
      if( printerListIndex >= 0 )
      {
        printerNode = _messagePrinters[printerListIndex];
        foreach( PrinterModel printer in _onlinePrinters )
        {
          if( !IsPrinterInTargetPrinterLists( printer ) &&
              PrinterTypeMatch( printer, printerNode ) )
          {
            AddOnlinePrinterItem( printer );
          }
        }
      }

      // resize columns first, than sort any type of column
      GeneralUtility.AutoResizeListViewColumns( onlinePrintersListView, 0 );

      // sorting the list view
      onlinePrintersListView_ColumnClick( onlinePrintersListView, null );

      onlinePrintersListView.EndUpdate();

      string lookupId = printerId;
      if( string.IsNullOrEmpty( lookupId ) ) lookupId = printerNode.Id;
      // Tries lookupId first and the selection captured before the refill second.
      if( SetSelectedOnlinePrinterItem( lookupId ) < 0 )
      {
        SetSelectedOnlinePrinterItem( selectedPrinterId );
      }

      addAllButton.Enabled = ( onlinePrintersListView.Items.Count > 0 );
    }  // LoadOnlinePrinterList

    private void AddOnlinePrinterItem( PrinterModel printer )
    {
      ListViewItem item = GenerateOnlinePrinterItem( printer );
      onlinePrintersListView.Items.Add( item );
    }  // AddOnlinePrinterItem

    private void SetOnlinePrinterItem( ListViewItem lvi, PrinterModel printer )
    {
      // Zero heads or jets are shown as blank, and generic printers show their pretty name with a
      // blank IP. The Tag keeps the id, which the comparer, Add and selection use to map back to
      // the pool.
      string[] name = new string[onlinePrintersListView.Columns.Count];
      if( IsGeneralPrinter( printer ) )
      {
        name[0] = printer.PrettyName;
        name[1] = string.Empty;
      }
      else
      {
        name[0] = printer.DisplayInfoName;
        name[1] = printer.IP;
      }
      name[2] = ( printer.Heads > 0 ) ? printer.Heads.ToString() : string.Empty;
      name[3] = ( printer.Jets > 0 ) ? printer.Jets.ToString() : string.Empty;

      for( int i = 0; i < name.Length; i++ )
      {
        lvi.SubItems[i].Text = name[i];
      }
      lvi.Tag = printer.Id;
      if( IsGeneralPrinter( printer ) )
      {
        lvi.ForeColor = Color.Blue;
      }
    }  // SetOnlinePrinterItem

    /// <summary>
    /// Order of checks: generic gives "Printer"; a detected printer gives "onlinePrinter", or
    /// "connectedPrinter" when its library instance is connected; an undetected non-virtual printer
    /// gives "offlinePrinter", preferring the library flag over the item's own; anything else stays
    /// "virtualPrinter".
    /// </summary>
    private string GetPrinterImageKey( PrinterModel item )
    {
      string key = "virtualPrinter";
      if( IsGeneralPrinter( item ) )
      {
        key = "Printer";
      }
      else
      {
        PrinterModel printer = Host.PrinterManagerInstance.GetItem( item.Id );
        if( PrinterDetector.IsPrinterOnline(item.SerialNo) )
        {
          key = "onlinePrinter";
          if( printer != null && printer.PrinterConnection.IsConnected() )
          {
            key = "connectedPrinter";
          }
        }
        else if( ( printer != null && !printer.IsVirtual ) ||
                   ( printer == null && !item.IsVirtual ) )
        {
          key = "offlinePrinter";
        }
      }

      return key;
    } // GetPrinterImageKey

    private ListViewItem GenerateOnlinePrinterItem( PrinterModel printer )
    {
      if( printer == null ) throw new ArgumentNullException( "item" );

      ListViewItem lvi = new ListViewItem();
      // One empty sub-item is pre-added per column, so SetOnlinePrinterItem can assign texts by
      // index.
      for( int col = 0; col < onlinePrintersListView.Columns.Count; col++ )
      {
        lvi.SubItems.Add( string.Empty );
      }

      SetOnlinePrinterItem( lvi, printer );
      lvi.ImageKey = GetPrinterImageKey( printer );

      return lvi;
    }  // GenerateOnlinePrinterItem

    private List<PrinterModel> GetSelectedOnlinePrinters()
    {
      List<PrinterModel> selectedOnlinePrinters = new List<PrinterModel>();
      if( onlinePrintersListView.SelectedItems.Count > 0 )
      {
        string printerId;
        foreach( ListViewItem lvi in onlinePrintersListView.SelectedItems )
        {
          printerId = lvi.Tag as string;
          // Every pool entry with the item's id is added, without stopping at the first match.
          foreach( PrinterModel printer in _onlinePrinters )
          {
            if( printerId.Equals( printer.Id, StringComparison.OrdinalIgnoreCase ) )
            {
              selectedOnlinePrinters.Add( printer );
            }
          }
        }
      }
      return selectedOnlinePrinters;
    }  // GetSelectedOnlinePrinters

    /// <summary>
    /// Defaults to the current selection or the first item. With an id, every item that does not
    /// match is deselected and the last match is selected and scrolled into view; a null id
    /// deselects nothing. The add button state is then refreshed and the chosen index returned.
    /// </summary>
    private int SetSelectedOnlinePrinterItem( string printerId )
    {
      int index = ( onlinePrintersListView.SelectedItems.Count > 0 ) ?
                  onlinePrintersListView.SelectedItems[0].Index : 0;
      if( printerId != null )
      {
        for( int i = 0; i < onlinePrintersListView.Items.Count; i++ )
        {
          if( printerId.Equals( onlinePrintersListView.Items[i].Tag.ToString() ) )
          {
            index = i;
          }
          else
          {
            onlinePrintersListView.Items[i].Selected = false;
          }
        }
      }

      if( index >= 0 && onlinePrintersListView.Items.Count > index )
      {
        onlinePrintersListView.Items[index].Selected = true;
        onlinePrintersListView.EnsureVisible( index );
      }

      onlinePrintersListView_SelectedIndexChanged( this, null );

      return index;
    }  // SetSelectedOnlinePrinterItem

    private List<MessageModel> GenerateMessageListForUserData( List<MessageModel.UserData> userDataList )
    {
      List<MessageModel> messages = new List<MessageModel>();
      // Distinct owning messages in first-seen order, so each message is saved once.
      foreach( MessageModel.UserData userData in userDataList )
      {
        if( messages.IndexOf( userData.Message ) < 0 )
        {
          messages.Add( userData.Message );
        }
      }

      return messages;
    }  // GenerateMessageListForUserData

    private bool GetUserDataForMessages( List<MessageModel> messages )
    {
      bool bAborted = false;

      // With no user data, no dialog is shown and the result is true. An accepted editor replaces
      // _userDataList with its result.
      if( _userDataList.Count > 0 )
      {
        using( UserDataEditorForm dlg = new UserDataEditorForm() )
        {
          dlg.SetData( _userDataList );
          if( dlg.EditDataUI( this ) )
          {
            _userDataList = dlg.GetData() as List<MessageModel.UserData>;
          }
          else
          {
            bAborted = true;
          }
        }
      }

      return !bAborted;
    }  // GetUserDataForMessages

    private void SaveUserDataBackToMessage()
    {
      // Runs only after the user data was accepted. Values are pushed into the elements first,
      // then each affected message is saved; save failures are ignored, so OK still closes.
      if( _userDataList.Count > 0 && _userDataInputOK )
      {
        // Update into elements
        foreach( MessageModel.UserData userData in _userDataList )
        {
          userData.UpdateElementData();
        }
        // Save back to message data store
        List<MessageModel> messages = GenerateMessageListForUserData( _userDataList );
        foreach( MessageModel msg in messages )
        {
          try
          {
            msg.Save();
          }
          catch
          {
          }
        }
      }
    }  // SaveUserDataBackToMessage
    #endregion Private Methods
  }   // SendMessageToPrinterForm
}  // namespace
