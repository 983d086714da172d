/*
 * Fills the quick-access toolbar and the Message contextual tab with ribbon items, applying
 * resource text and images and hooking each item's click or change handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.UI;
using NorleRio.Orion.Properties;
using NorleRio.Orion.Utility;
using System.Resources;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using NorleRio.Orion.UIMessageEditor;

namespace NorleRio.Orion
{
    /// <summary>
    /// MainForm
    /// This is the main user interface of Orion Gui
    /// </summary>
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        /// <summary>
        /// Many printhead and printer controls share one change handler, and the X-hits box is
        /// limited to 1 through 4, starting at 1.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ribbonConfigToolBar1.Items.Add(quickOperatorModeRibbonButton);
            this.ribbonConfigToolBar1.Items.Add(ribbonSplitButton_Language);
            this.ribbonConfigToolBar1.Items.Add(ribbonButton_Minimize);
            this.ribbonConfigToolBar1.Items.Add(ribbonButton_Expand);
            // 
            // ribbonConfigToolBar1
            // 
            this.ribbonConfigToolBar1.Name = "ribbonConfigToolBar1";
            // 
            // logoutRibbonButton
            // 
            this.logoutRibbonButton.Name = "logoutRibbonButton";
            this.logoutRibbonButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("logoutRibbonButton.SmallImage")));
            this.logoutRibbonButton.Click += new System.EventHandler(this.logoutRibbonButton_Click);
            // 
            // quickOperatorModeRibbonButton
            // 
            this.quickOperatorModeRibbonButton.Name = "quickOperatorModeRibbonButton";
            this.quickOperatorModeRibbonButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("quickOperatorModeRibbonButton.SmallImage")));
            resources.ApplyResources(this.quickOperatorModeRibbonButton, "quickOperatorModeRibbonButton");
            this.quickOperatorModeRibbonButton.Click += new System.EventHandler(this.quickOperatorModeRibbonButton_Click);
            // 
            // ribbonSplitButton_Language
            // 
            this.ribbonSplitButton_Language.Items.Add(this.ribbonToggleButton_Lang_en);
            resources.ApplyResources(this.ribbonSplitButton_Language, "ribbonSplitButton_Language");
            this.ribbonSplitButton_Language.Name = "ribbonSplitButton_Language";
            this.ribbonToggleButton_Lang_en.CanDepress = false;
            this.ribbonToggleButton_Lang_en.Name = "ribbonToggleButton_Lang_en";
            this.ribbonToggleButton_Lang_en.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Lang_en.SmallImage")));
            this.ribbonToggleButton_Lang_en.Tag = "en";
            resources.ApplyResources(this.ribbonToggleButton_Lang_en, "ribbonToggleButton_Lang_en");
            this.ribbonToggleButton_Lang_en.ToggleGroupName = "Lang";
            this.ribbonToggleButton_Lang_en.PressedButtonChanged += new System.EventHandler(this.ribbonToggleButton_Lang_Click);
            // 
            // ribbonButton_Minimize
            // 
            resources.ApplyResources(this.ribbonButton_Minimize, "ribbonButton_Minimize");
            this.ribbonButton_Minimize.Name = "ribbonButton_Minimize";
            this.ribbonButton_Minimize.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Minimize.SmallImage")));
            this.ribbonButton_Minimize.Click += new System.EventHandler(this.ribbonButton_Minimize_Click);
            // 
            // ribbonButton_Expand
            // 
            resources.ApplyResources(this.ribbonButton_Expand, "ribbonButton_Expand");
            this.ribbonButton_Expand.Name = "ribbonButton_Expand";
            this.ribbonButton_Expand.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Expand.SmallImage")));
            this.ribbonButton_Expand.Visible = false;
            this.ribbonButton_Expand.Click += new System.EventHandler(this.ribbonButton_Expand_Click);
            // 
            // ribbonContextualTabGroup_Message
            // 
            this.ribbonContextualTabGroup_Message.Name = "ribbonContextualTabGroup_Message";
            this.ribbonContextualTabGroup_Message.Tabs.Add(this.ribbonTab_Message);
            this.ribbonContextualTabGroup_Message.Tabs.Add(this.ribbonTab_Insert);
            this.ribbonContextualTabGroup_Message.Tabs.Add(this.ribbonTab_Properties);
            resources.ApplyResources(this.ribbonContextualTabGroup_Message, "ribbonContextualTabGroup_Message");
            // 
            // ribbonGroup_Message_File
            // 
            //============= TAB: [Message] ==============
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Message_File);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Message_Tools);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Message_Clipboard);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Message_Arrange);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_MessageElement);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_MessagePrinthead);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_MessagePrinter);
            resources.ApplyResources(this.ribbonTab_Message, "ribbonTab_Message");
            this.ribbonTab_Message.Name = "ribbonTab_Message";
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_New);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_Open);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_OpenFile);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_Save);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_SaveAs);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_Close);
            this.ribbonGroup_Message_File.Name = "ribbonGroup_Message_File";
            resources.ApplyResources(this.ribbonGroup_Message_File, "ribbonGroup_Message_File");
            // 
            // ribbonButton_File_New
            // 
            resources.ApplyResources(this.ribbonButton_File_New, "ribbonButton_File_New");
            this.ribbonButton_File_New.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_New.LargeImage")));
            this.ribbonButton_File_New.Name = "ribbonButton_File_New";
            this.ribbonButton_File_New.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_New.SmallImage")));
            this.ribbonButton_File_New.Click += new System.EventHandler(this.ribbonButton_File_New_Click);
            // 
            // ribbonButton_File_Open
            // 
            resources.ApplyResources(this.ribbonButton_File_Open, "ribbonButton_File_Open");
            this.ribbonButton_File_Open.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Open.LargeImage")));
            this.ribbonButton_File_Open.Name = "ribbonButton_File_Open";
            this.ribbonButton_File_Open.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Open.SmallImage")));
            this.ribbonButton_File_Open.Click += new System.EventHandler(this.ribbonButton_File_Open_Click);
            // 
            // ribbonButton_File_OpenFile
            // 
            resources.ApplyResources(this.ribbonButton_File_OpenFile, "ribbonButton_File_OpenFile");
            this.ribbonButton_File_OpenFile.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_OpenFile.LargeImage")));
            this.ribbonButton_File_OpenFile.Name = "ribbonButton_File_OpenFile";
            this.ribbonButton_File_OpenFile.Click += new System.EventHandler(this.ribbonButton_File_OpenFile_Click);
            // 
            // ribbonButton_File_Save
            // 
            resources.ApplyResources(this.ribbonButton_File_Save, "ribbonButton_File_Save");
            this.ribbonButton_File_Save.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Save.LargeImage")));
            this.ribbonButton_File_Save.Name = "ribbonButton_File_Save";
            this.ribbonButton_File_Save.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Save.SmallImage")));
            this.ribbonButton_File_Save.Click += new System.EventHandler(this.ribbonButton_File_Save_Click);
            // 
            // ribbonButton_File_SaveAs
            // 
            resources.ApplyResources(this.ribbonButton_File_SaveAs, "ribbonButton_File_SaveAs");
            this.ribbonButton_File_SaveAs.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_SaveAs.LargeImage")));
            this.ribbonButton_File_SaveAs.Name = "ribbonButton_File_SaveAs";
            this.ribbonButton_File_SaveAs.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_SaveAs.SmallImage")));
            this.ribbonButton_File_SaveAs.Click += new System.EventHandler(this.ribbonButton_File_SaveAs_Click);
            // 
            // ribbonButton_File_Close
            // 
            resources.ApplyResources(this.ribbonButton_File_Close, "ribbonButton_File_Close");
            this.ribbonButton_File_Close.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Close.LargeImage")));
            this.ribbonButton_File_Close.Name = "ribbonButton_File_Close";
            this.ribbonButton_File_Close.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Close.SmallImage")));
            this.ribbonButton_File_Close.Click += new System.EventHandler(this.ribbonButton_File_Close_Click);
            // 
            // ribbonGroup_Message_Tools
            // 
            this.ribbonGroup_Message_Tools.Items.Add(this.ribbonButton_Message_Tools_SendToPrinter);
            this.ribbonGroup_Message_Tools.Items.Add(this.ribbonButton_Message_Tools_ExportToUSBDisk);
            this.ribbonGroup_Message_Tools.Items.Add(this.ribbonSeparator_Tools_Separator);
            this.ribbonGroup_Message_Tools.Items.Add(this.ribbonButton_Message_Tools_InkUsage);
            this.ribbonGroup_Message_Tools.Name = "ribbonGroup_Message_Tools";
            resources.ApplyResources(this.ribbonGroup_Message_Tools, "ribbonGroup_Message_Tools");
            // 
            // ribbonButton_Message_Tools_SendToPrinter
            // 
            resources.ApplyResources(this.ribbonButton_Message_Tools_SendToPrinter, "ribbonButton_Message_Tools_SendToPrinter");
            this.ribbonButton_Message_Tools_SendToPrinter.LargeImage = global::NorleRio.Orion.Properties.Resources.print_go32;
            this.ribbonButton_Message_Tools_SendToPrinter.Name = "ribbonButton_Message_Tools_SendToPrinter";
            this.ribbonButton_Message_Tools_SendToPrinter.SmallImage = global::NorleRio.Orion.Properties.Resources.print_go16;
            this.ribbonButton_Message_Tools_SendToPrinter.Click += new System.EventHandler(this.ribbonButton_Message_Tools_SendToPrinter_Click);
            // 
            // ribbonButton_Message_Tools_ExportToUSBDisk
            // 
            resources.ApplyResources(this.ribbonButton_Message_Tools_ExportToUSBDisk, "ribbonButton_Message_Tools_ExportToUSBDisk");
            this.ribbonButton_Message_Tools_ExportToUSBDisk.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Tools_ExportToUSBDisk.LargeImage")));
            this.ribbonButton_Message_Tools_ExportToUSBDisk.Name = "ribbonButton_Message_Tools_ExportToUSBDisk";
            this.ribbonButton_Message_Tools_ExportToUSBDisk.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Tools_ExportToUSBDisk.SmallImage")));
            this.ribbonButton_Message_Tools_ExportToUSBDisk.Click += new System.EventHandler(this.ribbonButton_Message_Tools_ExportToUSBDisk_Click);
            // 
            // ribbonSeparator_Tools_Separator
            // 
            this.ribbonSeparator_Tools_Separator.Name = "ribbonSeparator_Tools_Separator";
            // 
            // ribbonButton_Message_Tools_InkUsage
            // 
            resources.ApplyResources(this.ribbonButton_Message_Tools_InkUsage, "ribbonButton_Message_Tools_InkUsage");
            this.ribbonButton_Message_Tools_InkUsage.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Tools_InkUsage.LargeImage")));
            this.ribbonButton_Message_Tools_InkUsage.Name = "ribbonButton_Message_Tools_InkUsage";
            this.ribbonButton_Message_Tools_InkUsage.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Tools_InkUsage.SmallImage")));
            this.ribbonButton_Message_Tools_InkUsage.Click += new System.EventHandler(this.ribbonButton_Message_Tools_InkUsage_Click);
            // 
            // ribbonGroup_Message_Clipboard
            // 
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Message_Undo);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Message_Redo);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonSeparator7);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Paste);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_PasteAndScale);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Cut);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Copy);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Delete);
            this.ribbonGroup_Message_Clipboard.Name = "ribbonGroup_Message_Clipboard";
            resources.ApplyResources(this.ribbonGroup_Message_Clipboard, "ribbonGroup_Message_Clipboard");
            // 
            // ribbonButton_Message_Undo
            // 
            resources.ApplyResources(this.ribbonButton_Message_Undo, "ribbonButton_Message_Undo");
            this.ribbonButton_Message_Undo.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Undo.LargeImage")));
            this.ribbonButton_Message_Undo.Name = "ribbonButton_Message_Undo";
            this.ribbonButton_Message_Undo.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Undo.SmallImage")));
            this.ribbonButton_Message_Undo.Click += new System.EventHandler(this.ribbonButton_Message_Undo_Click);
            // 
            // ribbonButton_Message_Redo
            // 
            resources.ApplyResources(this.ribbonButton_Message_Redo, "ribbonButton_Message_Redo");
            this.ribbonButton_Message_Redo.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Redo.LargeImage")));
            this.ribbonButton_Message_Redo.Name = "ribbonButton_Message_Redo";
            this.ribbonButton_Message_Redo.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Redo.SmallImage")));
            this.ribbonButton_Message_Redo.Click += new System.EventHandler(this.ribbonButton_Message_Redo_Click);
            // 
            // ribbonSeparator7
            // 
            this.ribbonSeparator7.Name = "ribbonSeparator7";
            // 
            // ribbonButton_Clipboard_Paste
            // 
            resources.ApplyResources(this.ribbonButton_Clipboard_Paste, "ribbonButton_Clipboard_Paste");
            this.ribbonButton_Clipboard_Paste.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Paste.LargeImage")));
            this.ribbonButton_Clipboard_Paste.Name = "ribbonButton_Clipboard_Paste";
            this.ribbonButton_Clipboard_Paste.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Paste.SmallImage")));
            this.ribbonButton_Clipboard_Paste.Click += new System.EventHandler(this.ribbonButton_Clipboard_Paste_Click);
            // 
            // ribbonButton_Clipboard_PasteAndScale
            // 
            this.ribbonButton_Clipboard_PasteAndScale.Items.Add(this.ribbonToggleButton_Clipboard_PasteScaleFit);
            this.ribbonButton_Clipboard_PasteAndScale.Items.Add(this.ribbonToggleButton_Clipboard_PasteScaleSameWidth);
            this.ribbonButton_Clipboard_PasteAndScale.Items.Add(this.ribbonToggleButton_Clipboard_PasteScaleSameHeight);
            this.ribbonButton_Clipboard_PasteAndScale.Items.Add(this.ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight);
            this.ribbonButton_Clipboard_PasteAndScale.LargeImage = global::NorleRio.Orion.Properties.Resources.PasteAndScale;
            this.ribbonButton_Clipboard_PasteAndScale.Name = "ribbonButton_Clipboard_PasteAndScale";
            resources.ApplyResources(this.ribbonButton_Clipboard_PasteAndScale, "ribbonButton_Clipboard_PasteAndScale");
            this.ribbonButton_Clipboard_PasteAndScale.Click += new System.EventHandler(this.ribbonButton_Clipboard_PasteAndScale_Click);
            this.ribbonButton_Clipboard_PasteAndScale.DropDown += new System.EventHandler(this.ribbonButton_Clipboard_PasteAndScale_DropDown);
            // 
            // ribbonToggleButton_Clipboard_PasteScaleFit
            // 
            this.ribbonToggleButton_Clipboard_PasteScaleFit.Name = "ribbonToggleButton_Clipboard_PasteScaleFit";
            resources.ApplyResources(this.ribbonToggleButton_Clipboard_PasteScaleFit, "ribbonToggleButton_Clipboard_PasteScaleFit");
            this.ribbonToggleButton_Clipboard_PasteScaleFit.ToggleGroupName = "PasteScale";
            this.ribbonToggleButton_Clipboard_PasteScaleFit.PressedButtonChanged += new System.EventHandler(this.ribbonToggleButton_Clipboard_PasteScaleFit_PressedButtonChanged);
            // 
            // ribbonToggleButton_Clipboard_PasteScaleSameWidth
            // 
            this.ribbonToggleButton_Clipboard_PasteScaleSameWidth.Name = "ribbonToggleButton_Clipboard_PasteScaleSameWidth";
            resources.ApplyResources(this.ribbonToggleButton_Clipboard_PasteScaleSameWidth, "ribbonToggleButton_Clipboard_PasteScaleSameWidth");
            this.ribbonToggleButton_Clipboard_PasteScaleSameWidth.ToggleGroupName = "PasteScale";
            // 
            // ribbonToggleButton_Clipboard_PasteScaleSameHeight
            // 
            this.ribbonToggleButton_Clipboard_PasteScaleSameHeight.Name = "ribbonToggleButton_Clipboard_PasteScaleSameHeight";
            resources.ApplyResources(this.ribbonToggleButton_Clipboard_PasteScaleSameHeight, "ribbonToggleButton_Clipboard_PasteScaleSameHeight");
            this.ribbonToggleButton_Clipboard_PasteScaleSameHeight.ToggleGroupName = "PasteScale";
            // 
            // ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight
            // 
            this.ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight.Name = "ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight";
            resources.ApplyResources(this.ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight, "ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight");
            this.ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight.ToggleGroupName = "PasteScale";
            // 
            // ribbonButton_Clipboard_Cut
            // 
            resources.ApplyResources(this.ribbonButton_Clipboard_Cut, "ribbonButton_Clipboard_Cut");
            this.ribbonButton_Clipboard_Cut.Name = "ribbonButton_Clipboard_Cut";
            this.ribbonButton_Clipboard_Cut.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Cut.SmallImage")));
            this.ribbonButton_Clipboard_Cut.Click += new System.EventHandler(this.ribbonButton_Clipboard_Cut_Click);
            // 
            // ribbonButton_Clipboard_Copy
            // 
            resources.ApplyResources(this.ribbonButton_Clipboard_Copy, "ribbonButton_Clipboard_Copy");
            this.ribbonButton_Clipboard_Copy.Name = "ribbonButton_Clipboard_Copy";
            this.ribbonButton_Clipboard_Copy.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Copy.SmallImage")));
            this.ribbonButton_Clipboard_Copy.Click += new System.EventHandler(this.ribbonButton_Clipboard_Copy_Click);
            // 
            // ribbonButton_Clipboard_Delete
            // 
            resources.ApplyResources(this.ribbonButton_Clipboard_Delete, "ribbonButton_Clipboard_Delete");
            this.ribbonButton_Clipboard_Delete.Name = "ribbonButton_Clipboard_Delete";
            this.ribbonButton_Clipboard_Delete.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Delete.SmallImage")));
            this.ribbonButton_Clipboard_Delete.Click += new System.EventHandler(this.ribbonButton_Clipboard_Delete_Click);
            // 
            // ribbonGroup_Message_Arrange
            // 
	    this.ribbonGroup_Message_Arrange.Items.Add(this.ribbonMenu_Arrange_Align);
	    this.ribbonGroup_Message_Arrange.Items.Add(this.ribbonMenu_Arrange_AutoSpace);
	    this.ribbonGroup_Message_Arrange.Items.Add(this.ribbonToggleButton_Locked);
            this.ribbonGroup_Message_Arrange.Name = "ribbonGroup_Message_Arrange";
            resources.ApplyResources(this.ribbonGroup_Message_Arrange, "ribbonGroup_Message_Arrange");
            // 
            // ribbonMenu_Arrange_Align
            //
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Left);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Center);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Right);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonSeparator_Align_Separator);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Top);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Middle);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Bottom);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonSeparator_Align_Separator2);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Left_Most);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Center);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Right_Most);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Left_Most_FlatBox);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Center_FlatBox);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Right_Most_FlatBox);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonSeparator_Align_Separator3);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Top_Most);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Middle);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Middle_Substrate);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Bottom_Most);
            resources.ApplyResources(this.ribbonMenu_Arrange_Align, "ribbonMenu_Arrange_Align");
            this.ribbonMenu_Arrange_Align.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_Align.LargeImage")));
            this.ribbonMenu_Arrange_Align.Name = "ribbonMenu_Arrange_Align";
            this.ribbonMenu_Arrange_Align.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_Align.SmallImage")));
            // 
            // ribbonButton_Align_Left
            // 
            resources.ApplyResources(this.ribbonButton_Align_Left, "ribbonButton_Align_Left");
            this.ribbonButton_Align_Left.Name = "ribbonButton_Align_Left";
            this.ribbonButton_Align_Left.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Left.SmallImage")));
            this.ribbonButton_Align_Left.Click += new System.EventHandler(this.ribbonButton_Align_Left_Click);
            // 
            // ribbonButton_Align_Center
            // 
            resources.ApplyResources(this.ribbonButton_Align_Center, "ribbonButton_Align_Center");
            this.ribbonButton_Align_Center.Name = "ribbonButton_Align_Center";
            this.ribbonButton_Align_Center.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Center.SmallImage")));
            this.ribbonButton_Align_Center.Click += new System.EventHandler(this.ribbonButton_Align_Center_Click);
            // 
            // ribbonButton_Align_Right
            // 
            resources.ApplyResources(this.ribbonButton_Align_Right, "ribbonButton_Align_Right");
            this.ribbonButton_Align_Right.Name = "ribbonButton_Align_Right";
            this.ribbonButton_Align_Right.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Right.SmallImage")));
            this.ribbonButton_Align_Right.Click += new System.EventHandler(this.ribbonButton_Align_Right_Click);
            // 
            // ribbonSeparator_Align_Separator
            // 
            this.ribbonSeparator_Align_Separator.Name = "ribbonSeparator_Align_Separator";
            // 
            // ribbonButton_Align_Top
            // 
            resources.ApplyResources(this.ribbonButton_Align_Top, "ribbonButton_Align_Top");
            this.ribbonButton_Align_Top.Name = "ribbonButton_Align_Top";
            this.ribbonButton_Align_Top.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Top.SmallImage")));
            this.ribbonButton_Align_Top.Click += new System.EventHandler(this.ribbonButton_Align_Top_Click);
            // 
            // ribbonButton_Align_Middle
            // 
            resources.ApplyResources(this.ribbonButton_Align_Middle, "ribbonButton_Align_Middle");
            this.ribbonButton_Align_Middle.Name = "ribbonButton_Align_Middle";
            this.ribbonButton_Align_Middle.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Middle.SmallImage")));
            this.ribbonButton_Align_Middle.Click += new System.EventHandler(this.ribbonButton_Align_Middle_Click);
            // 
            // ribbonButton_Align_Bottom
            // 
            resources.ApplyResources(this.ribbonButton_Align_Bottom, "ribbonButton_Align_Bottom");
            this.ribbonButton_Align_Bottom.Name = "ribbonButton_Align_Bottom";
            this.ribbonButton_Align_Bottom.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Bottom.SmallImage")));
            this.ribbonButton_Align_Bottom.Click += new System.EventHandler(this.ribbonButton_Align_Bottom_Click);
            // 
            // ribbonSeparator_Align_Separator2
            // 
            this.ribbonSeparator_Align_Separator2.Name = "ribbonSeparator_Align_Separator2";
            // 
            // ribbonButton_Moveto_Left_Most
            // 
            this.ribbonButton_Moveto_Left_Most.Name = "ribbonButton_Moveto_Left_Most";
            this.ribbonButton_Moveto_Left_Most.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Moveto_Left_Most.SmallImage")));
            resources.ApplyResources(this.ribbonButton_Moveto_Left_Most, "ribbonButton_Moveto_Left_Most");
            this.ribbonButton_Moveto_Left_Most.Click += new System.EventHandler(this.ribbonButton_Moveto_Left_Most_Click);
            // 
            // ribbonButton_Moveto_Center
            // 
            this.ribbonButton_Moveto_Center.Name = "ribbonButton_Moveto_Center";
            resources.ApplyResources(this.ribbonButton_Moveto_Center, "ribbonButton_Moveto_Center");
            this.ribbonButton_Moveto_Center.Click += new System.EventHandler(this.ribbonButton_Moveto_Center_Click);
            // 
            // ribbonButton_Moveto_Right_Most
            // 
            this.ribbonButton_Moveto_Right_Most.Name = "ribbonButton_Moveto_Right_Most";
            this.ribbonButton_Moveto_Right_Most.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Moveto_Right_Most.SmallImage")));
            resources.ApplyResources(this.ribbonButton_Moveto_Right_Most, "ribbonButton_Moveto_Right_Most");
            this.ribbonButton_Moveto_Right_Most.Click += new System.EventHandler(this.ribbonButton_Moveto_Right_Most_Click);
            // 
            // ribbonButton_Moveto_Left_Most_FlatBox
            // 
            this.ribbonButton_Moveto_Left_Most_FlatBox.Name = "ribbonButton_Moveto_Left_Most_FlatBox";
            resources.ApplyResources(this.ribbonButton_Moveto_Left_Most_FlatBox, "ribbonButton_Moveto_Left_Most_FlatBox");
            this.ribbonButton_Moveto_Left_Most_FlatBox.Click += new System.EventHandler(this.ribbonButton_Moveto_Left_Most_FlatBox_Click);
            // 
            // ribbonButton_Moveto_Center_FlatBox
            // 
            this.ribbonButton_Moveto_Center_FlatBox.Name = "ribbonButton_Moveto_Center_FlatBox";
            resources.ApplyResources(this.ribbonButton_Moveto_Center_FlatBox, "ribbonButton_Moveto_Center_FlatBox");
            this.ribbonButton_Moveto_Center_FlatBox.Click += new System.EventHandler(this.ribbonButton_Moveto_Center_FlatBox_Click);
            // 
            // ribbonButton_Moveto_Right_Most_FlatBox
            // 
            this.ribbonButton_Moveto_Right_Most_FlatBox.Name = "ribbonButton_Moveto_Right_Most_FlatBox";
            resources.ApplyResources(this.ribbonButton_Moveto_Right_Most_FlatBox, "ribbonButton_Moveto_Right_Most_FlatBox");
            this.ribbonButton_Moveto_Right_Most_FlatBox.Click += new System.EventHandler(this.ribbonButton_Moveto_Right_Most_FlatBox_Click);
            // 
            // ribbonSeparator_Align_Separator3
            // 
            this.ribbonSeparator_Align_Separator3.Name = "ribbonSeparator_Align_Separator3";
            // 
            // ribbonButton_Moveto_Top_Most
            // 
            this.ribbonButton_Moveto_Top_Most.Name = "ribbonButton_Moveto_Top_Most";
            this.ribbonButton_Moveto_Top_Most.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Moveto_Top_Most.SmallImage")));
            resources.ApplyResources(this.ribbonButton_Moveto_Top_Most, "ribbonButton_Moveto_Top_Most");
            this.ribbonButton_Moveto_Top_Most.Click += new System.EventHandler(this.ribbonButton_Moveto_Top_Most_Click);
            // 
            // ribbonButton_Moveto_Middle
            // 
            this.ribbonButton_Moveto_Middle.Name = "ribbonButton_Moveto_Middle";
            resources.ApplyResources(this.ribbonButton_Moveto_Middle, "ribbonButton_Moveto_Middle");
            this.ribbonButton_Moveto_Middle.Click += new System.EventHandler(this.ribbonButton_Moveto_Middle_Click);
            // 
            // ribbonButton_Moveto_Middle_Substrate
            // 
            this.ribbonButton_Moveto_Middle_Substrate.Name = "ribbonButton_Moveto_Middle_Substrate";
            resources.ApplyResources(this.ribbonButton_Moveto_Middle_Substrate, "ribbonButton_Moveto_Middle_Substrate");
            this.ribbonButton_Moveto_Middle_Substrate.Click += new System.EventHandler(this.ribbonButton_Moveto_Middle_Substrate_Click);
            // 
            // ribbonButton_Moveto_Bottom_Most
            // 
            this.ribbonButton_Moveto_Bottom_Most.Name = "ribbonButton_Moveto_Bottom_Most";
            this.ribbonButton_Moveto_Bottom_Most.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Moveto_Bottom_Most.SmallImage")));
            resources.ApplyResources(this.ribbonButton_Moveto_Bottom_Most, "ribbonButton_Moveto_Bottom_Most");
            this.ribbonButton_Moveto_Bottom_Most.Click += new System.EventHandler(this.ribbonButton_Moveto_Bottom_Most_Click);
            // 
            // ribbonMenu_Arrange_AutoSpace
            // 
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_DistributeHorizontally);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_DistributeVertically);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_Separator);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_Horizontal);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_Vertical);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_VerticalTight);
            resources.ApplyResources(this.ribbonMenu_Arrange_AutoSpace, "ribbonMenu_Arrange_AutoSpace");
            this.ribbonMenu_Arrange_AutoSpace.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_AutoSpace.LargeImage")));
            this.ribbonMenu_Arrange_AutoSpace.Name = "ribbonMenu_Arrange_AutoSpace";
            this.ribbonMenu_Arrange_AutoSpace.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_AutoSpace.SmallImage")));
            // 
            // ribbonButton_AutoSpace_DistributeHorizontally
            // 
            resources.ApplyResources(this.ribbonButton_AutoSpace_DistributeHorizontally, "ribbonButton_AutoSpace_DistributeHorizontally");
            this.ribbonButton_AutoSpace_DistributeHorizontally.Name = "ribbonButton_AutoSpace_DistributeHorizontally";
            this.ribbonButton_AutoSpace_DistributeHorizontally.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_DistributeHorizontally.SmallImage")));
            this.ribbonButton_AutoSpace_DistributeHorizontally.Click += new System.EventHandler(this.ribbonButton_AutoSpace_DistributeHorizontally_Click);
            // 
            // ribbonButton_AutoSpace_DistributeVertically
            // 
            resources.ApplyResources(this.ribbonButton_AutoSpace_DistributeVertically, "ribbonButton_AutoSpace_DistributeVertically");
            this.ribbonButton_AutoSpace_DistributeVertically.Name = "ribbonButton_AutoSpace_DistributeVertically";
            this.ribbonButton_AutoSpace_DistributeVertically.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_DistributeVertically.SmallImage")));
            this.ribbonButton_AutoSpace_DistributeVertically.Click += new System.EventHandler(this.ribbonButton_AutoSpace_DistributeVertically_Click);
            // 
            // ribbonButton_AutoSpace_Separator
            // 
            this.ribbonButton_AutoSpace_Separator.Name = "ribbonButton_AutoSpace_Separator";
            // 
            // ribbonButton_AutoSpace_Horizontal
            // 
            resources.ApplyResources(this.ribbonButton_AutoSpace_Horizontal, "ribbonButton_AutoSpace_Horizontal");
            this.ribbonButton_AutoSpace_Horizontal.Name = "ribbonButton_AutoSpace_Horizontal";
            this.ribbonButton_AutoSpace_Horizontal.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_Horizontal.SmallImage")));
            this.ribbonButton_AutoSpace_Horizontal.Click += new System.EventHandler(this.ribbonButton_AutoSpace_Horizontal_Click);
            // 
            // ribbonButton_AutoSpace_Vertical
            // 
            resources.ApplyResources(this.ribbonButton_AutoSpace_Vertical, "ribbonButton_AutoSpace_Vertical");
            this.ribbonButton_AutoSpace_Vertical.Name = "ribbonButton_AutoSpace_Vertical";
            this.ribbonButton_AutoSpace_Vertical.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_Vertical.SmallImage")));
            this.ribbonButton_AutoSpace_Vertical.Click += new System.EventHandler(this.ribbonButton_AutoSpace_Vertical_Click);
            // 
            // ribbonButton_AutoSpace_VerticalTight
            // 
            resources.ApplyResources(this.ribbonButton_AutoSpace_VerticalTight, "ribbonButton_AutoSpace_VerticalTight");
            this.ribbonButton_AutoSpace_VerticalTight.Name = "ribbonButton_AutoSpace_VerticalTight";
            this.ribbonButton_AutoSpace_VerticalTight.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_VerticalTight.SmallImage")));
            this.ribbonButton_AutoSpace_VerticalTight.Click += new System.EventHandler(this.ribbonButton_AutoSpace_VerticalTight_Click);
            // 
            // ribbonToggleButton_Locked
            // 
            resources.ApplyResources(this.ribbonToggleButton_Locked, "ribbonToggleButton_Locked");
            this.ribbonToggleButton_Locked.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Locked.LargeImage")));
            this.ribbonToggleButton_Locked.Name = "ribbonToggleButton_Locked";
            this.ribbonToggleButton_Locked.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Locked.SmallImage")));
            this.ribbonToggleButton_Locked.PressedChanged += new System.EventHandler(this.ribbonToggleButton_Locked_PressedChanged);
            // 
            // ribbonGroup_MessageElement
            // 
            this.ribbonGroup_MessageElement.Items.Add(this.ribbonCheckBox_DoNotPrint);
            this.ribbonGroup_MessageElement.Items.Add(this.ribbonCheckBox_InversePrint);
            this.ribbonGroup_MessageElement.Items.Add(this.ribbonCheckBox_InvertPrint);
            this.ribbonGroup_MessageElement.Name = "ribbonGroup_MessageElement";
            resources.ApplyResources(this.ribbonGroup_MessageElement, "ribbonGroup_MessageElement");
            this.ribbonGroup_MessageElement.Visible = false;
            // 
            // ribbonCheckBox_DoNotPrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_DoNotPrint, "ribbonCheckBox_DoNotPrint");
            this.ribbonCheckBox_DoNotPrint.Name = "ribbonCheckBox_DoNotPrint";
            this.ribbonCheckBox_DoNotPrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_DoNotPrint_CheckedChanged);
            // 
            // ribbonCheckBox_InversePrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_InversePrint, "ribbonCheckBox_InversePrint");
            this.ribbonCheckBox_InversePrint.Name = "ribbonCheckBox_InversePrint";
            this.ribbonCheckBox_InversePrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_InversePrint_CheckedChanged);
            // 
            // ribbonCheckBox_InvertPrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_InvertPrint, "ribbonCheckBox_InvertPrint");
            this.ribbonCheckBox_InvertPrint.Name = "ribbonCheckBox_InvertPrint";
            this.ribbonCheckBox_InvertPrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_InvertPrint_CheckedChanged);
            // 
            // ribbonGroup_MessagePrinthead
            // 
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonCheckBox_PrintheadInversePrint);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonCheckBox_PrintheadInvertPrint);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonButton_PrintheadVerticalSpace);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonSeparator_PrintheadXHits);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonNumericBox_PrintheadXHits);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonComboBox_PrintheadCopyOfHead);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonButton_PrintheadCopyOffset);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonCheckBox_PrintheadEnablePrint);
            this.ribbonGroup_MessagePrinthead.Name = "ribbonGroup_MessagePrinthead";
            resources.ApplyResources(this.ribbonGroup_MessagePrinthead, "ribbonGroup_MessagePrinthead");
            // 
            // ribbonCheckBox_PrintheadInversePrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_PrintheadInversePrint, "ribbonCheckBox_PrintheadInversePrint");
            this.ribbonCheckBox_PrintheadInversePrint.Name = "ribbonCheckBox_PrintheadInversePrint";
            this.ribbonCheckBox_PrintheadInversePrint.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonCheckBox_PrintheadInvertPrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_PrintheadInvertPrint, "ribbonCheckBox_PrintheadInvertPrint");
            this.ribbonCheckBox_PrintheadInvertPrint.Name = "ribbonCheckBox_PrintheadInvertPrint";
            this.ribbonCheckBox_PrintheadInvertPrint.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonButton_PrintheadVerticalSpace
            // 
            this.ribbonButton_PrintheadVerticalSpace.Name = "ribbonButton_PrintheadVerticalSpace";
            this.ribbonButton_PrintheadVerticalSpace.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintheadVerticalSpace.SmallImage")));
            resources.ApplyResources(this.ribbonButton_PrintheadVerticalSpace, "ribbonButton_PrintheadVerticalSpace");
            this.ribbonButton_PrintheadVerticalSpace.Click += new System.EventHandler(this.ribbonButton_PrintheadVerticalOffset_Click);
            // 
            // ribbonSeparator_PrintheadXHits
            // 
            this.ribbonSeparator_PrintheadXHits.Name = "ribbonSeparator_PrintheadXHits";
            // 
            // ribbonNumericBox_PrintheadXHits
            // 
            resources.ApplyResources(this.ribbonNumericBox_PrintheadXHits, "ribbonNumericBox_PrintheadXHits");
            this.ribbonNumericBox_PrintheadXHits.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.ribbonNumericBox_PrintheadXHits.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ribbonNumericBox_PrintheadXHits.Name = "ribbonNumericBox_PrintheadXHits";
            this.ribbonNumericBox_PrintheadXHits.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonNumericBox_PrintheadXHits.SmallImage")));
            this.ribbonNumericBox_PrintheadXHits.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ribbonNumericBox_PrintheadXHits.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_PrintheadXHits.ValueChanged += new System.EventHandler(this.ribbonNumericBox_PrintheadXHits_ValueChanged);
            // 
            // ribbonComboBox_PrintheadCopyOfHead
            // 
            this.ribbonComboBox_PrintheadCopyOfHead.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_PrintheadCopyOfHead, "ribbonComboBox_PrintheadCopyOfHead");
            this.ribbonComboBox_PrintheadCopyOfHead.Name = "ribbonComboBox_PrintheadCopyOfHead";
            this.ribbonComboBox_PrintheadCopyOfHead.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonComboBox_PrintheadCopyOfHead.SmallImage")));
            this.ribbonComboBox_PrintheadCopyOfHead.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_PrintheadCopyOfHead_SelectedIndexChanged);
            // 
            // ribbonButton_PrintheadCopyOffset
            // 
            this.ribbonButton_PrintheadCopyOffset.Name = "ribbonButton_PrintheadCopyOffset";
            this.ribbonButton_PrintheadCopyOffset.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintheadCopyOffset.SmallImage")));
            resources.ApplyResources(this.ribbonButton_PrintheadCopyOffset, "ribbonButton_PrintheadCopyOffset");
            this.ribbonButton_PrintheadCopyOffset.Click += new System.EventHandler(this.ribbonButton_PrintheadCopyOffset_Click);
            // 
            // ribbonCheckBox_PrintheadEnablePrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_PrintheadEnablePrint, "ribbonCheckBox_PrintheadEnablePrint");
            this.ribbonCheckBox_PrintheadEnablePrint.Name = "ribbonCheckBox_PrintheadEnablePrint";
            this.ribbonCheckBox_PrintheadEnablePrint.Visible = false;
            this.ribbonCheckBox_PrintheadEnablePrint.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonGroup_MessagePrinter
            // 
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonButton_PrinterDatabase);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonButton_DatabaseDataPreview);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonButton_DBCalcField);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonSeparator_Database);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_ShareCounters);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_CountInkEveryPrint);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonLabel_RasterMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonComboBox_RasterMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonButton_PrinterMoreSettings);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonSeparator_RasterMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_PrinterPreBuild);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_PrinterOneShotMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_PrinterPrintWithoutAD);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_RepeatMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonSeparator_RepeatModeSeperator);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_ContinuousLineMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonNumericBox_RepeatLength);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonComboBox_RepeatLengthUnit);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonNumericBox_RepeatQuantity);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_NoPhotocellBlocked);
            this.ribbonGroup_MessagePrinter.Name = "ribbonGroup_MessagePrinter";
            resources.ApplyResources(this.ribbonGroup_MessagePrinter, "ribbonGroup_MessagePrinter");
            // 
            // ribbonButton_PrinterDatabase
            // 
            this.ribbonButton_PrinterDatabase.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrinterDatabase.LargeImage")));
            this.ribbonButton_PrinterDatabase.Name = "ribbonButton_PrinterDatabase";
            resources.ApplyResources(this.ribbonButton_PrinterDatabase, "ribbonButton_PrinterDatabase");
            this.ribbonButton_PrinterDatabase.Click += new System.EventHandler(this.ribbonButton_PrinterDatabase_Click);
            // 
            // ribbonButton_DatabaseDataPreview
            // 
            this.ribbonButton_DatabaseDataPreview.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_DatabaseDataPreview.LargeImage")));
            this.ribbonButton_DatabaseDataPreview.Name = "ribbonButton_DatabaseDataPreview";
            resources.ApplyResources(this.ribbonButton_DatabaseDataPreview, "ribbonButton_DatabaseDataPreview");
            this.ribbonButton_DatabaseDataPreview.Visible = false;
            this.ribbonButton_DatabaseDataPreview.Click += new System.EventHandler(this.ribbonButton_DatabaseDataPreview_Click);
            // 
            // ribbonButton_DBCalcField
            // 
            this.ribbonButton_DBCalcField.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_DBCalcField.LargeImage")));
            this.ribbonButton_DBCalcField.Name = "ribbonButton_DBCalcField";
            this.ribbonButton_DBCalcField.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_DBCalcField.SmallImage")));
            resources.ApplyResources(this.ribbonButton_DBCalcField, "ribbonButton_DBCalcField");
            this.ribbonButton_DBCalcField.Click += new System.EventHandler(this.ribbonButton_DBCalcField_Click);
            // 
            // ribbonSeparator_Database
            // 
            this.ribbonSeparator_Database.Name = "ribbonSeparator_Database";
            // 
            // ribbonToggleButton_ShareCounters
            // 
            this.ribbonToggleButton_ShareCounters.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_ShareCounters.LargeImage")));
            this.ribbonToggleButton_ShareCounters.Name = "ribbonToggleButton_ShareCounters";
            resources.ApplyResources(this.ribbonToggleButton_ShareCounters, "ribbonToggleButton_ShareCounters");
            this.ribbonToggleButton_ShareCounters.PressedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonToggleButton_CountInkEveryPrint
            // 
            this.ribbonToggleButton_CountInkEveryPrint.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_CountInkEveryPrint.LargeImage")));
            this.ribbonToggleButton_CountInkEveryPrint.Name = "ribbonToggleButton_CountInkEveryPrint";
            resources.ApplyResources(this.ribbonToggleButton_CountInkEveryPrint, "ribbonToggleButton_CountInkEveryPrint");
            this.ribbonToggleButton_CountInkEveryPrint.PressedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonLabel_RasterMode
            // 
            this.ribbonLabel_RasterMode.Name = "ribbonLabel_RasterMode";
            resources.ApplyResources(this.ribbonLabel_RasterMode, "ribbonLabel_RasterMode");
            // 
            // ribbonComboBox_RasterMode
            // 
            this.ribbonComboBox_RasterMode.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_RasterMode.MaxDropDownItems = 18;
            this.ribbonComboBox_RasterMode.Name = "ribbonComboBox_RasterMode";
            resources.ApplyResources(this.ribbonComboBox_RasterMode, "ribbonComboBox_RasterMode");
            this.ribbonComboBox_RasterMode.SelectedIndexChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonButton_PrinterMoreSettings
            // 
            this.ribbonButton_PrinterMoreSettings.Name = "ribbonButton_PrinterMoreSettings";
            this.ribbonButton_PrinterMoreSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrinterMoreSettings.SmallImage")));
            resources.ApplyResources(this.ribbonButton_PrinterMoreSettings, "ribbonButton_PrinterMoreSettings");
            this.ribbonButton_PrinterMoreSettings.Click += new System.EventHandler(this.ribbonButton_PrinterMoreSettings_Click);
            // 
            // ribbonSeparator_RasterMode
            // 
            this.ribbonSeparator_RasterMode.Name = "ribbonSeparator_RasterMode";
            // 
            // ribbonCheckBox_PrinterPreBuild
            // 
            resources.ApplyResources(this.ribbonCheckBox_PrinterPreBuild, "ribbonCheckBox_PrinterPreBuild");
            this.ribbonCheckBox_PrinterPreBuild.Name = "ribbonCheckBox_PrinterPreBuild";
            this.ribbonCheckBox_PrinterPreBuild.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonCheckBox_PrinterOneShotMode
            // 
            resources.ApplyResources(this.ribbonCheckBox_PrinterOneShotMode, "ribbonCheckBox_PrinterOneShotMode");
            this.ribbonCheckBox_PrinterOneShotMode.Name = "ribbonCheckBox_PrinterOneShotMode";
        }
    }
}
