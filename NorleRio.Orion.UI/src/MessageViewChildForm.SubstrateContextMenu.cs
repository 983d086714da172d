using System;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.MessageConverter;

using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using ItemLocator = MindFusion.Diagramming.ItemLocator;
using ItemLocatorType = MindFusion.Diagramming.ItemLocatorType;
using MindFusion.Diagramming.WinForms.Controls;

using C1.Win.C1Command;
using C1.Win.C1SuperTooltip;
using System.Xml.Serialization;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        #region Substrate context menu

        /// <summary>
        /// Every handler in this region reads substrateContextMenu.Tag as a Point, so the menu's
        /// Tag must hold the clicked location before any item is chosen; a null or non-Point Tag
        /// throws here.
        /// </summary>
        private void createTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                frm.CreateTimeElement(pt);
            }
        }

        private void createCalcFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                frm.CreateCalcFieldElement(pt);
            }
        }

        private void createVPCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                frm.CreateVoicePickCodeElement(pt);
            }
        }

        private void createShiftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                frm.CreateShiftElement(pt);
            }
        }

        private void createGraphicFromGalleryItem_Click(object sender, EventArgs e)
        {
            // The gallery item's Tag names the graphic to create; the handler is meant for
            // ToolStripMenuItem senders, and any other sender does nothing.
            ToolStripMenuItem tsItem = sender as ToolStripMenuItem;

            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (tsItem != null && frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                // tsItem.Tag must be set on every gallery item, since ToString on a null Tag
                // throws.
                frm.CreateGraphicElement(pt, tsItem.Tag.ToString());
            }
        }

        private void createFromImageFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                // This overload takes no graphic name, so the editor chooses the image itself.
                frm.CreateGraphicElement(pt);
            }
        }

        /// <summary>
        /// Shared by the line, rectangle and ellipse items; only the format differs, and it decides
        /// the shape the editor creates.
        /// </summary>
        private void CreateOrionGraphicElement(GraphicElementDataFormatEnum format)
        {
            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                frm.CreateOrionGraphicElement(pt, format);
            }
        }

        private void createHVLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateOrionGraphicElement(GraphicElementDataFormatEnum.HVLine);
        }

        private void createLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateOrionGraphicElement(GraphicElementDataFormatEnum.Line);
        }

        private void createRectangleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateOrionGraphicElement(GraphicElementDataFormatEnum.Box);
        }

        private void createEllipseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateOrionGraphicElement(GraphicElementDataFormatEnum.Ellipse);
        }

        private void createBarcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageEditorForm frm = this.ParentForm as MessageEditorForm;
            if (frm != null && frm.SelectedViewIndex == _viewIndex) // All printer views are contained by the parent form, and the selected one controls which context menu responds
            {
                Point pt = (Point)substrateContextMenu.Tag;
                frm.CreateBarcodeElement(pt);
            }
        }

        private void substratePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form is disposed on leaving the using block, so GetData must be read inside it.
            using (SubstrateSizeForm frm = new SubstrateSizeForm())
            {
                frm.SetData(_substrate);

                // The size is applied only when EditDataUI returns true; otherwise the substrate
                // is left as it was.
                if (frm.EditDataUI(this, null))
                {
                    // GetData is indexed as four values in order, so SubstrateSizeForm must return
                    // a double[] of at least four elements; a null array or a shorter one throws
                    // here.
                    double[] newSubstrateSize = frm.GetData() as double[];
                    // Called with the four edited values together, so the size change and the sync
                    // of the opposite side run as one step.
                    UpdateSubstrateSizeAndSyncOpposite(newSubstrateSize[0], newSubstrateSize[1], newSubstrateSize[2], newSubstrateSize[3]);
                }
            }
        }

        #endregion

        #region Substrate icon context menu

        /// <summary>
        /// Same action as the printhead menu's item, so both menus change in step when that handler
        /// changes.
        /// </summary>
        private void substrateConfigurePrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printheadConfigurePrinterToolStripMenuItem_Click(sender, e);
        }

        #endregion

        /// <summary>
        /// Disposes the designer components only when called from Dispose(), not from the
        /// finalizer, and always lets the base Form release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
