/*
 * Shows a borderless form holding a two-column table of four label and text box pairs, with each
 * label in column 0 beside its text box in column 1. Sizes and texts come from the form's
 * resources.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

namespace NorleRio.Orion.UI
{
	public class DataSourceExternalInputChildForm
		: Form
	{
		#region | Constructor |

		public DataSourceExternalInputChildForm()
		{
			InitializeComponent();
		}

		#endregion

		#region <Designer>

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout stays suspended while controls are added and configured, so the table arranges
		/// its rows only once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceExternalInputChildForm));
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.textBox_TotalIncomingCharacters = new System.Windows.Forms.TextBox();
			this.textBox_TerminatingCharacter = new System.Windows.Forms.TextBox();
			this.label_Port = new System.Windows.Forms.Label();
			this.textBox_Port = new System.Windows.Forms.TextBox();
			this.label_TerminatingCharacter = new System.Windows.Forms.Label();
			this.textBox_CharactersToUse = new System.Windows.Forms.TextBox();
			this.label_CharactersToUse = new System.Windows.Forms.Label();
			this.label_TotalIncomingCharacters = new System.Windows.Forms.Label();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.textBox_TotalIncomingCharacters, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.textBox_TerminatingCharacter, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.label_Port, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.textBox_Port, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.label_TerminatingCharacter, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.textBox_CharactersToUse, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.label_CharactersToUse, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.label_TotalIncomingCharacters, 0, 1);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// textBox_TotalIncomingCharacters
			// 
			resources.ApplyResources(this.textBox_TotalIncomingCharacters, "textBox_TotalIncomingCharacters");
			this.textBox_TotalIncomingCharacters.Name = "textBox_TotalIncomingCharacters";
			// 
			// textBox_TerminatingCharacter
			// 
			resources.ApplyResources(this.textBox_TerminatingCharacter, "textBox_TerminatingCharacter");
			this.textBox_TerminatingCharacter.Name = "textBox_TerminatingCharacter";
			// 
			// label_Port
			// 
			resources.ApplyResources(this.label_Port, "label_Port");
			this.label_Port.Name = "label_Port";
			// 
			// textBox_Port
			// 
			resources.ApplyResources(this.textBox_Port, "textBox_Port");
			this.textBox_Port.Name = "textBox_Port";
			// 
			// label_TerminatingCharacter
			// 
			resources.ApplyResources(this.label_TerminatingCharacter, "label_TerminatingCharacter");
			this.label_TerminatingCharacter.Name = "label_TerminatingCharacter";
			// 
			// textBox_CharactersToUse
			// 
			resources.ApplyResources(this.textBox_CharactersToUse, "textBox_CharactersToUse");
			this.textBox_CharactersToUse.Name = "textBox_CharactersToUse";
			// 
			// label_CharactersToUse
			// 
			resources.ApplyResources(this.label_CharactersToUse, "label_CharactersToUse");
			this.label_CharactersToUse.Name = "label_CharactersToUse";
			// 
			// label_TotalIncomingCharacters
			// 
			resources.ApplyResources(this.label_TotalIncomingCharacters, "label_TotalIncomingCharacters");
			this.label_TotalIncomingCharacters.Name = "label_TotalIncomingCharacters";
			// 
			// DataSourceExternalInputChildForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DataSourceExternalInputChildForm";
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.TextBox textBox_TerminatingCharacter;
		private System.Windows.Forms.Label label_Port;
		private System.Windows.Forms.TextBox textBox_Port;
		private System.Windows.Forms.Label label_TerminatingCharacter;
		private System.Windows.Forms.TextBox textBox_CharactersToUse;
		private System.Windows.Forms.Label label_CharactersToUse;
		private System.Windows.Forms.Label label_TotalIncomingCharacters;
		private System.Windows.Forms.TextBox textBox_TotalIncomingCharacters;
	}
}
