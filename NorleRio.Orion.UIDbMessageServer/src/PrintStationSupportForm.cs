/*
 * Dialog for choosing which print stations a message is sent to, together with two send options.
 * Only print nodes with more than one printer are listed. The caller hands in the current choice
 * with SetData before showing the form. Load builds the tree and copies that choice into the
 * controls, and OK runs GetUIData to validate the checked stations before closing; the caller then
 * reads the result with GetData. Only top-level station nodes keep a checkbox: substrate, printer
 * and printhead nodes have it removed through a native tree-view message, and validation rejects
 * any selection in which two checked stations share a printer.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using SApplication = System.Windows.Forms.Application;

using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
	public class PrintStationSupportForm : OrionFormBase
	{
		#region Dll Import

		/// <summary>
		/// Native call used only by HideCheckBox, to send a set-item message carrying a TVITEM.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(
		  IntPtr hWnd,      // handle to destination window
		  Int32 Msg,       // message
		  IntPtr wParam,    // first message parameter
		  ref TVITEM lParam // second message parameter
		  );

		/// <summary>
		/// TVIF_STATE makes the control read state and stateMask. TVIS_STATEIMAGEMASK selects the
		/// state-image bits, where a checkbox tree keeps its checkbox image, so writing state 0
		/// under that mask removes the box. TV_FIRST + 63 is the Unicode set-item message, which
		/// matches the Unicode string marshalling that CharSet.Auto uses.
		/// </summary>
		private const Int32 TVIF_STATE = 0x8;
		private const Int32 TVIS_STATEIMAGEMASK = 0xF000;
		private const Int32 TV_FIRST = 0x1100;
		private const Int32 TVM_SETITEM = TV_FIRST + 63;

		/// <summary>
		/// Mirrors the native TVITEM layout field by field; it is marshalled sequentially, so the
		/// field order must not change.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Auto)]
		private struct TVITEM
		{
			public Int32 mask;
			public IntPtr hItem;
			public Int32 state;
			public Int32 stateMask;
			[MarshalAs(UnmanagedType.LPTStr)]
			public String lpszText;
			public Int32 cchTextMax;
			public Int32 iImage;
			public Int32 iSelectedImage;
			public Int32 cChildren;
			public IntPtr lParam;
		}

		#endregion

		private System.Windows.Forms.TreeView printNodesTreeView;
		private System.Windows.Forms.ImageList treeNodeImageList;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label printStationLabel;
		private System.Windows.Forms.CheckBox sendToPrintStationCheckBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.CheckBox sendToShadowPrinterCheckBox;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The layout and texts come from the form's resources through ApplyResources. The image
		/// keys named here are the ones the tree-building code assigns to nodes by name.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintStationSupportForm));
			this.printNodesTreeView = new System.Windows.Forms.TreeView();
			this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.sendToShadowPrinterCheckBox = new System.Windows.Forms.CheckBox();
			this.printStationLabel = new System.Windows.Forms.Label();
			this.sendToPrintStationCheckBox = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// printNodesTreeView
			// 
			this.printNodesTreeView.AllowDrop = true;
			this.printNodesTreeView.CheckBoxes = true;
			resources.ApplyResources(this.printNodesTreeView, "printNodesTreeView");
			this.printNodesTreeView.HideSelection = false;
			this.printNodesTreeView.ImageList = this.treeNodeImageList;
			this.printNodesTreeView.ItemHeight = 20;
			this.printNodesTreeView.Name = "printNodesTreeView";
			this.printNodesTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.printNodesTreeView_AfterCheck);
			// 
			// treeNodeImageList
			// 
			this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
			this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.treeNodeImageList.Images.SetKeyName(0, "PrintNode");
			this.treeNodeImageList.Images.SetKeyName(1, "Substrate");
			this.treeNodeImageList.Images.SetKeyName(2, "Printer0");
			this.treeNodeImageList.Images.SetKeyName(3, "Printhead");
			this.treeNodeImageList.Images.SetKeyName(4, "Printer");
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.sendToShadowPrinterCheckBox, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.printNodesTreeView, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.printStationLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.sendToPrintStationCheckBox, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// sendToShadowPrinterCheckBox
			// 
			resources.ApplyResources(this.sendToShadowPrinterCheckBox, "sendToShadowPrinterCheckBox");
			this.sendToShadowPrinterCheckBox.Name = "sendToShadowPrinterCheckBox";
			this.sendToShadowPrinterCheckBox.UseVisualStyleBackColor = true;
			// 
			// printStationLabel
			// 
			resources.ApplyResources(this.printStationLabel, "printStationLabel");
			this.printStationLabel.Name = "printStationLabel";
			// 
			// sendToPrintStationCheckBox
			// 
			resources.ApplyResources(this.sendToPrintStationCheckBox, "sendToPrintStationCheckBox");
			this.sendToPrintStationCheckBox.Name = "sendToPrintStationCheckBox";
			this.sendToPrintStationCheckBox.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.cancelButton, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.okButton, 1, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// PrintStationSupportForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "PrintStationSupportForm";
			this.Load += new System.EventHandler(this.PrintStationSupportForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public PrintStationSupportForm()
			: base()
		{
			InitializeComponent();
		}

		#region Methods

		/// <summary>
		/// Copies the ids into the form's own list, so later edits to the caller's list have no
		/// effect here. This must be called before the form loads, because Load reads these fields
		/// in SetUIData.
		/// </summary>
		public void SetData(IList<String> selectedPrintStations, bool sendToPrintStation, bool sendToShadowPrinter)
		{
			_selectedPrintStations.Clear();
			_selectedPrintStations.AddRange(selectedPrintStations);
			_sendToPrintStation = sendToPrintStation;
			_sendToShadowPrinter = sendToShadowPrinter;
		}

		/// <summary>
		/// Returns the internal list itself rather than a copy, so a later SetData or OK click
		/// changes what the caller holds. After a rejected OK, the list holds only the stations
		/// accepted before the conflict was found.
		/// </summary>
		public IList<String> GetData(out bool sendToPrintStation, out bool sendToShadowPrinter)
		{
			sendToPrintStation = _sendToPrintStation;
			sendToShadowPrinter = _sendToShadowPrinter;
			return _selectedPrintStations;
		}

		private void PrintStationSupportForm_Load(object sender, EventArgs e)
		{
			// The shadow option is shown only when the host setting allows it, but GetUIData still
			// copies its checked state either way.
			sendToShadowPrinterCheckBox.Visible = Host.Settings.ShadowPrinter;
			LoadPrintNodesList();
			SetUIData();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (GetUIData(true))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void printNodesTreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// only the top-level print station nodes keep their checkbox
			if (e != null && e.Node != null && e.Node.Parent != null)
			{
				// A check change on a child node restores its state image, so the checkbox is
				// removed again.
				HideCheckBox(e.Node);
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Carry the dialog's values between SetData/GetData and the controls.
		/// </summary>
		private bool _sendToPrintStation = false;
		private List<String> _selectedPrintStations = new List<String>();
		private bool _sendToShadowPrinter = false;

		/// <summary>
		/// Fill the tree view with the print nodes that use more than one printer.
		/// </summary>
		private void LoadPrintNodesList()
		{
			// Station nodes are keyed by Id and inserted at the manager's index for that Id, so
			// the tree follows the manager's order rather than the order of the loop.
			PrintNodeManager printStationManager = Host.PrintNodeManagerInstance;

			foreach (PrintNodeModel currentPrintStation in printStationManager.PrintNodes)
			{
				if (currentPrintStation == null || currentPrintStation.GetPrinters().Count <= 1)
					continue;

				int insertPos = printStationManager.GetItemIndex(currentPrintStation.Id);
				TreeNode printStationNode = printNodesTreeView.Nodes.Insert(insertPos, currentPrintStation.Id, currentPrintStation.Name);
				printStationNode.ImageKey = "PrintNode";
				printStationNode.SelectedImageKey = printStationNode.ImageKey;
				GeneratePrintNodeNode(printStationNode, currentPrintStation);
			}
		}

		private void GeneratePrintNodeNode(TreeNode printNodeNode, PrintNodeModel printNode)
		{
			printNodeNode.Tag = printNode;
			printNodeNode.Text = printNode.Name;
			printNodeNode.Nodes.Clear();

			foreach (SubstrateModel currentSubstrate in printNode.Substrates)
			{
				TreeNode substrateNode = printNodeNode.Nodes.Add(currentSubstrate.Id, currentSubstrate.Name);
				substrateNode.Tag = currentSubstrate;
				substrateNode.ImageKey = "Substrate";
				substrateNode.SelectedImageKey = substrateNode.ImageKey;
				HideCheckBox(substrateNode);  // hide checkbox for substrate

				TreeNode printerNode = null;
				foreach (PrintheadModel currentPrinthead in currentSubstrate.Printheads)
				{
					// A new printer node is started whenever a head's printer is a different
					// object from the previous head's, so only consecutive heads of one printer
					// share a node. For example, heads of printers A, A, B, A give the printer
					// nodes A, B, A.
					if (printerNode == null || printerNode.Tag != currentPrinthead.Printer)
					{
						printerNode = substrateNode.Nodes.Add(currentPrinthead.Printer.DisplayInfoName);
						printerNode.Tag = currentPrinthead.Printer;
						printerNode.ImageKey = "Printer";
						printerNode.SelectedImageKey = printerNode.ImageKey;
						HideCheckBox(printerNode);  // hide checkbox for printer
					}

					TreeNode printheadNode = printerNode.Nodes.Add(currentPrinthead.LongPrettyName);
					printheadNode.Tag = currentPrinthead;
					printheadNode.ImageKey = "Printhead";
					printheadNode.SelectedImageKey = printheadNode.ImageKey;
					HideCheckBox(printheadNode);  // hide checkbox for printhead
				}
			}
		}

		/// <summary>
		/// Find the print node node's printer node that with selected printer model, 
		/// expand it and optionally select it.
		/// </summary>
		/// <param name="printStationNode">the print node node</param>
		/// <param name="printer">printer model</param>
		/// <param name="selected">whether the found printer node is selected</param>
		private void ExpandPrinterNode(TreeNode printStationNode, PrinterModel printer, bool selected)
		{
			// Expands the station, collapses all of its direct children, then searches their
			// children for the printer by Id, ignoring case. The first match expands its parent,
			// optionally becomes the selected node, and ends the search.
			printStationNode.Expand();

			foreach (TreeNode printerNode in printStationNode.Nodes)
			{
				printerNode.Collapse();
			}

			foreach (TreeNode printerNode in printStationNode.Nodes)
			{
				foreach (TreeNode tempNode in printerNode.Nodes)
				{
					if ((tempNode.Tag as PrinterModel).Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
					{
						printerNode.Expand();
						if (selected) printNodesTreeView.SelectedNode = tempNode;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Refresh the UI data from the control to the member variable.
		/// </summary>
		private bool GetUIData(bool prompt)
		{
			// Rebuilds the selection from the checked station nodes while collecting each
			// station's printers. The first printer already claimed by an earlier checked station
			// stops the scan. For example, if S1 {P1,P2} and S2 {P2,P3} are both checked, P2 fails
			// at S2: every checked station using P2 is expanded to it, S2's entry is selected, and
			// unchecked stations are collapsed. The exception sends control to the shared error
			// path, which returns false without updating the two send flags.
			Control errorObject = null;
			try
			{
				_selectedPrintStations.Clear();
				List<PrinterModel> selectedPrinters = new List<PrinterModel>();
				foreach (TreeNode tempPrintStationNode in printNodesTreeView.Nodes)
				{
					if (tempPrintStationNode.Checked)
					{
						PrintNodeModel printStation = tempPrintStationNode.Tag as PrintNodeModel;
						foreach (PrinterModel tempPrinter in printStation.GetPrinters())
						{
							if (selectedPrinters.IndexOf(tempPrinter) >= 0)
							{
								foreach (TreeNode tempStationNode in printNodesTreeView.Nodes)
								{
									if (tempStationNode.Checked && (tempStationNode.Tag as PrintNodeModel).IsPrinterInUse(tempPrinter.Id))
										ExpandPrinterNode(tempStationNode, tempPrinter, (tempPrintStationNode == tempStationNode));
									else tempStationNode.Collapse();
								}

								errorObject = printNodesTreeView;
								throw new Exception(ThisUtils.GetResourceString("PRINTSTATIONSUPPORT_ERROR_MANYPRINTERS", tempPrinter.DisplayInfoName));
							}
							else selectedPrinters.Add(tempPrinter);
						}
						_selectedPrintStations.Add(printStation.Id);
					}
				}

				_sendToPrintStation = sendToPrintStationCheckBox.Checked;
				_sendToShadowPrinter = sendToShadowPrinterCheckBox.Checked;

				return true;
			}
			catch (Exception ex)
			{
				// An empty message skips the dialog, but focus still moves to the control that
				// caused the error.
				if (prompt && !String.IsNullOrEmpty(ex.Message))
				{
					GeneralUtility.ShowError(this, ex.Message, null);
				}
				if (errorObject != null && errorObject.CanFocus)
				{
					errorObject.Focus();
				}
			}
			return false;
		}

		/// <summary>
		/// Refresh the UI data from the member variable to the control.
		/// </summary>
		private void SetUIData()
		{
			// Every top-level node is set from the saved ids. The AfterCheck events this raises
			// are ignored, because these nodes have no parent.
			foreach (TreeNode tempPrintStationNode in printNodesTreeView.Nodes)
			{
				PrintNodeModel printStation = tempPrintStationNode.Tag as PrintNodeModel;
				if (_selectedPrintStations.IndexOf(printStation.Id) >= 0)
					tempPrintStationNode.Checked = true;
				else
					tempPrintStationNode.Checked = false;
			}

			sendToPrintStationCheckBox.Checked = _sendToPrintStation;
			sendToShadowPrinterCheckBox.Checked = _sendToShadowPrinter;
		}

		/// <summary>
		/// The node must already be added to a tree view, since the window handle is taken from
		/// node.TreeView. This is why every caller hides the box right after Add.
		/// </summary>
		private void HideCheckBox(TreeNode node)
		{
			TreeView tv = node.TreeView;
			TVITEM tvi = new TVITEM();
			tvi.hItem = node.Handle;
			tvi.mask = TVIF_STATE;
			tvi.stateMask = TVIS_STATEIMAGEMASK;
			tvi.state = 0;
			SendMessage(tv.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
		}
		
		#endregion
	}
}
