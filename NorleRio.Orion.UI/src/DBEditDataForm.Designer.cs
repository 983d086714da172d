namespace NorleRio.Orion.UI {
   partial class DBEditDataForm {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent() {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBEditDataForm));
         this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this.deleteButton = new System.Windows.Forms.Button();
         this.optionsButton = new System.Windows.Forms.Button();
         this.addNewButton = new System.Windows.Forms.Button();
         this.saveButton = new System.Windows.Forms.Button();
         this.cancelButton = new System.Windows.Forms.Button();
         this.childPanel = new System.Windows.Forms.Panel();
         this.statusLabel = new System.Windows.Forms.Label();
         this.mainTableLayoutPanel.SuspendLayout();
         this.buttonTableLayoutPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // mainTableLayoutPanel
         // 
         resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
         this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
         this.mainTableLayoutPanel.Controls.Add(this.childPanel, 0, 0);
         this.mainTableLayoutPanel.Controls.Add(this.statusLabel, 0, 1);
         this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
         // 
         // buttonTableLayoutPanel
         // 
         resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
         this.buttonTableLayoutPanel.Controls.Add(this.deleteButton, 2, 0);
         this.buttonTableLayoutPanel.Controls.Add(this.optionsButton, 0, 0);
         this.buttonTableLayoutPanel.Controls.Add(this.addNewButton, 3, 0);
         this.buttonTableLayoutPanel.Controls.Add(this.saveButton, 4, 0);
         this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 5, 0);
         this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
         // 
         // deleteButton
         // 
         resources.ApplyResources(this.deleteButton, "deleteButton");
         this.deleteButton.Name = "deleteButton";
         this.deleteButton.UseVisualStyleBackColor = true;
         this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
         // 
         // optionsButton
         // 
         resources.ApplyResources(this.optionsButton, "optionsButton");
         this.optionsButton.Name = "optionsButton";
         this.optionsButton.UseVisualStyleBackColor = true;
         this.optionsButton.Click += new System.EventHandler(this.optionsButton_Click);
         // 
         // addNewButton
         // 
         resources.ApplyResources(this.addNewButton, "addNewButton");
         this.addNewButton.Name = "addNewButton";
         this.addNewButton.UseVisualStyleBackColor = true;
         this.addNewButton.Click += new System.EventHandler(this.addNewButton_Click);
         // 
         // saveButton
         // 
         resources.ApplyResources(this.saveButton, "saveButton");
         this.saveButton.Name = "saveButton";
         this.saveButton.UseVisualStyleBackColor = true;
         this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
         // 
         // cancelButton
         // 
         this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         resources.ApplyResources(this.cancelButton, "cancelButton");
         this.cancelButton.Name = "cancelButton";
         this.cancelButton.UseVisualStyleBackColor = true;
         // 
         // childPanel
         // 
         resources.ApplyResources(this.childPanel, "childPanel");
         this.childPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
         this.childPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.childPanel.Name = "childPanel";
         this.childPanel.ClientSizeChanged += new System.EventHandler(this.childPanel_ClientSizeChanged);
         // 
         // statusLabel
         // 
         resources.ApplyResources(this.statusLabel, "statusLabel");
         this.statusLabel.Name = "statusLabel";
         // 
         // DBEditDataForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.mainTableLayoutPanel);
         this.MinimizeBox = false;
         this.Name = "DBEditDataForm";
         this.Load += new System.EventHandler(this.DBEditDataForm_Load);
         this.mainTableLayoutPanel.ResumeLayout(false);
         this.buttonTableLayoutPanel.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
      private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
      private System.Windows.Forms.Button saveButton;
      private System.Windows.Forms.Button cancelButton;
      private System.Windows.Forms.Panel childPanel;
      private System.Windows.Forms.Button addNewButton;
      private System.Windows.Forms.Button optionsButton;
      private System.Windows.Forms.Button deleteButton;
      private System.Windows.Forms.Label statusLabel;
   }
}
