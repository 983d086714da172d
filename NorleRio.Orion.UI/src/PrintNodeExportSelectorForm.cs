using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	/// <summary>
	/// Provides user interface to select print nodes to export.
	/// </summary>
	public class PrintNodeExportSelectorForm : OrionFormBase, IDataSelectorUI
	{
		private List<PrintNodeModel>	_printNodeList;				// all printnodes
		private PrinterManager			_printerManager;			// printer manager
		private List<string>			_printNodeIds = new List<string>();	// selected print node id's
		private bool					_clearFirst = false;		// clear before export flag
		private bool					_referencedPrintersOnly = true;	// export printer flag

		#region Windows Form Designer generated fields

		private TableLayoutPanel mainTableLayout;
		private TreeView printNodeTreeView;
		private Label selectPrintNodeLabel;
		private TableLayoutPanel buttonTableLayoutPanel;
		private Button cancelButton;
		private Button okButton;
		private Panel optionPanel;
		private CheckBox printerCheckBox;
		private CheckBox clearCheckBox;

		private System.ComponentModel.IContainer components = null;

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public PrintNodeExportSelectorForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Handles the Load event of the PrintNodeExportSelectorForm control.
		/// </summary>
		private void PrintNodeExportSelectorForm_Load(object sender, EventArgs e)
		{
			InitializeUI();
		}

		#region UI Event Handler

		/// <summary>
		/// Handles the AfterCheck event of the printNodeTreeView control.
		/// </summary>
		private void printNodeTreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Update controls only when the tree nodes are checked by the user
			// instead of changed by code.
			if (printNodeTreeView.Focused) UpdateControlStatus();
		}

		/// <summary>
		/// Handles the Click event of the okButton control.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Clearing DialogResult first keeps the dialog open when validation fails; only a
			// successful GetUIData sets OK, which closes the modal dialog.
			DialogResult = DialogResult.None;
			if (GetUIData(true))
			{
				DialogResult = DialogResult.OK;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the UI.
		/// </summary>
		private void InitializeUI()
		{
			LoadPrintNodes();
			SetUIData();
		}

		/// <summary>
		/// Loads the print nodes into the tree view.
		/// </summary>
		private void LoadPrintNodes()
		{
			printNodeTreeView.Nodes.Clear();
			TreeNode treeNode;

			foreach (PrintNodeModel printNode in _printNodeList)
			{
				treeNode = printNodeTreeView.Nodes.Add(printNode.Name);
				treeNode.Tag = printNode;
			}
			printNodeTreeView.ExpandAll();
		}

		/// <summary>
		/// Updates the control status according to current conditions.
		/// </summary>
		private void UpdateControlStatus()
		{
			int checkedNodeCount = 0;

			foreach (TreeNode printNodeTreeNode in printNodeTreeView.Nodes)
			{
				if (printNodeTreeNode.Checked) checkedNodeCount++;
			}

			// OK stays disabled while no station is checked, which enforces the one-selection rule
			// before GetUIData runs.
			okButton.Enabled = checkedNodeCount > 0;
		}
		
		/// <summary>
		/// Sets the UI data.
		/// </summary>
		private void SetUIData()
		{
			PrintNodeModel printNode;
			foreach (TreeNode treeNode in printNodeTreeView.Nodes)
			{
				printNode = treeNode.Tag as PrintNodeModel;
				// Nodes whose id is not in _printNodeIds start unchecked; Tag must hold a
				// PrintNodeModel as set in LoadPrintNodes.
				treeNode.Checked = _printNodeIds.IndexOf(printNode.Id) >= 0;
			}
			
			clearCheckBox.Checked = _clearFirst;
			printerCheckBox.Checked = _referencedPrintersOnly;
			// Tree checks set by code do not raise UpdateControlStatus in AfterCheck, so the OK
			// button state is refreshed here once.
			UpdateControlStatus();
		}

		/// <summary>
		/// Gets the UI data.
		/// </summary>
		private bool GetUIData(bool promptError)
		{
			bool result = false;
			Control invalidControl = null;
			PrintNodeModel printNode;

			try
			{
				// The selection is rebuilt from the tree each time, so on failure the list is left
				// empty and the next SelectDataUI call selects all again.
				_printNodeIds.Clear();
				foreach (TreeNode tn in printNodeTreeView.Nodes)
				{
					if (tn.Checked)
					{
						printNode = tn.Tag as PrintNodeModel;
						_printNodeIds.Add(printNode.Id);
					}
				}

				// Make sure one print node is selected.
				if (_printNodeIds.Count == 0)
				{
					// Recorded before throwing so the catch block can return focus to the tree
					// after showing the message.
					invalidControl = printNodeTreeView;
					throw new Exception(ThisUtils.GetResourceString("PRINTNODEEXPORT_ERROR_NOPRINTNODESELECTED"));
				}

				_clearFirst = clearCheckBox.Checked;
				_referencedPrintersOnly = printerCheckBox.Checked;
				result = true;
			}
			catch (Exception ex)
			{
				// An empty message is taken as already reported, so no dialog is shown.
				if (promptError && ex.Message != string.Empty)
				{
					GeneralUtility.ShowError(this, ex.Message);
				}

				if (invalidControl != null && invalidControl.CanFocus)
				{
					invalidControl.Focus();
				}
			}

			return result;
		}

		#endregion

		#region IDataSelectorUI Members

		/// <summary>
		/// Sets the data.
		/// </summary>
		public void SetData(object data)
		{
			// Expects the same layout GetData returns: [0] clear flag, [1]
			// referenced-printers-only flag, [2] selected id list. Missing entries fall back to
			// false and true; a missing [2] keeps the current selection.
			object[] args = data as object[];

			if (args != null && args.Length > 0)
			{
				_clearFirst = (bool)args[0];
			}
			else
			{
				_clearFirst = false;
			}

			if (args != null && args.Length > 1)
			{
				_referencedPrintersOnly = (bool)args[1];
			}
			else
			{
				_referencedPrintersOnly = true;
			}

			if (args != null && args.Length > 2)
			{
				List<string> ids = new List<string>(args[2] as List<string>);
				_printNodeIds.Clear();
				_printNodeIds.AddRange(ids);
			}
		}

		/// <summary>
		/// Gets the data.
		/// </summary>
		public object GetData()
		{
			// The id list is returned as the form's own instance, so later edits to the selection
			// show through this array.
			return new object[] { _clearFirst, _referencedPrintersOnly, _printNodeIds };
		}

		/// <summary>
		/// Displays the UI to select the data.
		/// </summary>
		/// <param name="parent">The parent window.</param>
		/// <param name="args">
		/// Aguments:
		///	args[0]:	A list of print nodes.
		///	args[1]:	The printer manager.
		/// </param>
		public bool SelectDataUI(IWin32Window parent, params object[] args)
		{
			// args[0] must be the print node list; LoadPrintNodes and the default selection both
			// iterate it.
			_printNodeList	= args[0] as List<PrintNodeModel>;
			_printerManager = args[1] as PrinterManager;

			// If no print node is selected yet, we default select all.
			if (_printNodeIds.Count == 0)
			{
				foreach (PrintNodeModel printNode in _printNodeList)
				{
					_printNodeIds.Add(printNode.Id);
				}
			}

			DialogResult result = ShowDialog(parent);
			// Close after ShowDialog because a modal form is hidden, not closed, when DialogResult
			// is set; the instance stays alive between calls.
			Close();		// close the dialog to release lock and avoid accidentally show it next time application is run

			return (result == DialogResult.OK);
		}

		#endregion
		
		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintNodeExportSelectorForm));
			this.mainTableLayout = new System.Windows.Forms.TableLayoutPanel();
			this.printNodeTreeView = new System.Windows.Forms.TreeView();
			this.selectPrintNodeLabel = new System.Windows.Forms.Label();
			this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.optionPanel = new System.Windows.Forms.Panel();
			this.clearCheckBox = new System.Windows.Forms.CheckBox();
			this.printerCheckBox = new System.Windows.Forms.CheckBox();
			this.mainTableLayout.SuspendLayout();
			this.buttonTableLayoutPanel.SuspendLayout();
			this.optionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTableLayout
			// 
			resources.ApplyResources(this.mainTableLayout, "mainTableLayout");
			this.mainTableLayout.Controls.Add(this.printNodeTreeView, 0, 1);
			this.mainTableLayout.Controls.Add(this.selectPrintNodeLabel, 0, 0);
			this.mainTableLayout.Controls.Add(this.buttonTableLayoutPanel, 0, 3);
			this.mainTableLayout.Controls.Add(this.optionPanel, 0, 2);
			this.mainTableLayout.Name = "mainTableLayout";
			// 
			// printNodeTreeView
			// 
			this.printNodeTreeView.CheckBoxes = true;
			resources.ApplyResources(this.printNodeTreeView, "printNodeTreeView");
			this.printNodeTreeView.FullRowSelect = true;
			this.printNodeTreeView.ItemHeight = 20;
			this.printNodeTreeView.Name = "printNodeTreeView";
			this.printNodeTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.printNodeTreeView_AfterCheck);
			// 
			// selectPrintNodeLabel
			// 
			resources.ApplyResources(this.selectPrintNodeLabel, "selectPrintNodeLabel");
			this.selectPrintNodeLabel.Name = "selectPrintNodeLabel";
			// 
			// buttonTableLayoutPanel
			// 
			resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
			this.buttonTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
			this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// optionPanel
			// 
			this.optionPanel.Controls.Add(this.clearCheckBox);
			this.optionPanel.Controls.Add(this.printerCheckBox);
			resources.ApplyResources(this.optionPanel, "optionPanel");
			this.optionPanel.Name = "optionPanel";
			// 
			// clearCheckBox
			// 
			resources.ApplyResources(this.clearCheckBox, "clearCheckBox");
			this.clearCheckBox.Name = "clearCheckBox";
			this.clearCheckBox.UseVisualStyleBackColor = true;
			// 
			// printerCheckBox
			// 
			resources.ApplyResources(this.printerCheckBox, "printerCheckBox");
			this.printerCheckBox.Name = "printerCheckBox";
			this.printerCheckBox.UseVisualStyleBackColor = true;
			// 
			// PrintNodeExportSelectorForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.mainTableLayout);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintNodeExportSelectorForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PrintNodeExportSelectorForm_Load);
			this.mainTableLayout.ResumeLayout(false);
			this.mainTableLayout.PerformLayout();
			this.buttonTableLayoutPanel.ResumeLayout(false);
			this.optionPanel.ResumeLayout(false);
			this.optionPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
