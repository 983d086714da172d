/*
 * Adapts the message editor form to the editor framework's document, zoom and plug-in panel
 * contracts. Zoom and scroll calls go to whichever message view is selected, with fixed defaults
 * when none is selected. Events from child views are re-raised through the form's own events. Undo
 * state drives the message's modified flag. PlugIn must run first: it binds the message model and
 * undo manager that the other members use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using System.Resources;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public partial class MessageEditorForm : Form, IPluginPanelChild, IDocumentView, IZoomView
    {
        #region Selected view management

        /// <summary>
        /// Copies the tab index into SelectedViewIndex only when the two differ, so the property
        /// setter is skipped when they already agree.
        /// </summary>
        private void _tabContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedViewIndex != _tabContainer.SelectedIndex)
            {
                SelectedViewIndex = _tabContainer.SelectedIndex;
            }
        }

        #endregion


        #region Event handling and forwarding

        /// <summary>
        /// The node arguments are dropped; subscribers only learn that the selection changed, with
        /// the message model as sender.
        /// </summary>
        private void MessageViewChildForm_SelectionChangedEventHandler(object sender, MindFusion.Diagramming.NodeEventArgs e)
        {
            NotifyDocumentInternalSelectionChanged(sender);
        }

        private void MessageViewChildForm_NodeMovingByMouse(object sender, PointF location, SizeF size, ElementModel element, EventArgs e)
        {
            NotifySelectionMovingByMouse(sender, location, size, element, e);
        }

        #endregion

        #region IPluginPanelChild Members

        /// <summary>
        /// args must contain at least one element; args[0] is read as the MessageModel that becomes
        /// this editor's document and the target of its new undo manager.
        /// </summary>
        public void PlugIn(Control.ControlCollection controls, params object[] args)
        {
            _message = args[0] as MessageModel;

            _undoManager = new UndoManager(_message);
            // Recording stays paused while views are created and the form is laid out and
            // displayed, so setup work is not recorded as undoable actions; it resumes at the end.
            _undoManager.PauseRecord();

            CreateMessageViews();

            OrionFormBase.ApplyRightToLeftLayoutForForm(this);

            // With a null collection the form is prepared but not placed in any container.
            if (controls != null)
            {
                ThisUtils.DisplayPanelChildIn(this, controls);
            }
            _undoManager.ResumeRecord();
        }

        /// <summary>
        /// Detaches from the parent before closing and disposing, so the instance must not be used
        /// after this call.
        /// </summary>
        public void UnPlugIn()
        {
            if (this.Parent != null)
                this.Parent.Controls.Remove(this);

            this.Close();
            this.Dispose();
        }

        #endregion

        #region public const
        /// <summary>
        /// Sentinel point with both coordinates at int.MinValue; it is a public static field, not a
        /// constant.
        /// </summary>
        public static Point _UNDEFINED_LOCATION = new Point(int.MinValue, int.MinValue);
        #endregion

        #region IZoomView members

        public event EventHandler ZoomFactorChanged;
        public void NotifyZoomFactorChanged(object sender)
        {
            if (ZoomFactorChanged != null)
            {
                ZoomFactorChanged(sender, null);
            }
        }

        /// <summary>
        /// With no selected view the getter reports 100 and the setter does nothing; ScrollX and
        /// ScrollY below return 0 in that case.
        /// </summary>
        public float ZoomFactor
        {
            get
            {
                if (this.SelectedView != null)
                    return this.SelectedView.ZoomFactor;
                else
                    return 100.0f;
            }

            set
            {
                if (this.SelectedView != null)
                    this.SelectedView.ZoomFactor = value;
            }
        }

        public void ZoomIn()
        {
            if (this.SelectedView != null)
                this.SelectedView.ZoomIn();
        }

        public void ZoomOut()
        {
            if (this.SelectedView != null)
                this.SelectedView.ZoomOut();
        }

        /// <summary>
        /// Besides zooming the selected view, stores the chosen mode in the settings and resets the
        /// stored zoom factor to 0; with no selected view the settings are left unchanged.
        /// </summary>
        public void ZoomTo(MessageViewZoomEnum view)
        {
            if (this.SelectedView != null)
            {
                this.SelectedView.ZoomTo(view);
                Host.Settings.LastInUseView = view;
                Host.Settings.LastInUseZoomFactor = 0;
            }
        }
        #endregion

        #region IMessageView members

        public float ScrollX
        {
            get
            {
                if (this.SelectedView != null)
                    return SelectedView.ScrollX;
                else
                    return 0f;
            }
            set
            {
                if (this.SelectedView != null)
                    this.SelectedView.ScrollX = value;
            }
        }

        public float ScrollY
        {
            get
            {
                if (this.SelectedView != null)
                    return this.SelectedView.ScrollY;
                else
                    return 0f;
            }
            set
            {
                if (this.SelectedView != null)
                    this.SelectedView.ScrollY = value;
            }
        }

        // Internal selection change inside a message view
        //   This is the event that the message editor will propagate to the editor framework
        public event EventHandler DocumentInternalSelectionChanged;
        /// <summary>
        /// The sender argument is ignored; subscribers always receive _message as sender and null
        /// event args.
        /// </summary>
        private void NotifyDocumentInternalSelectionChanged(object sender)
        {
            if (DocumentInternalSelectionChanged != null)
            {
                DocumentInternalSelectionChanged(_message, null);
            }
        }
        public event EventHandler DocumentItemBeginEdit;

        /// <summary>
        /// justCreated is carried only by the args: null means the item was just created, and a new
        /// EventArgs means an existing item, so handlers must test for null.
        /// </summary>
        public void NotifyDocumentItemBeginEdit(object sender, bool justCreated)
        {
            if (DocumentItemBeginEdit != null)
            {
                DocumentItemBeginEdit(sender, justCreated ? null : new EventArgs());
            }
        }

        // Move/resize initiated by mouse
        //  All client message view will forward message to main application form
        //  via this event.
        public event SelectionMovingByMouseDelegate SelectionMovingByMouse;

        private void NotifySelectionMovingByMouse(object sender, PointF location, SizeF size, ElementModel element, EventArgs e)
        {
            // Upon receiving a SelectionMovingByMouse event from child
            //  broascast the event to all subsribers
            if (SelectionMovingByMouse != null)
            {
                SelectionMovingByMouse(sender, location, size, element, e);
            }
        }

        public event EventHandler UndoBufferChanged;

        /// <summary>
        /// After notifying, the modified flag follows undo state: it is set if anything can be
        /// undone or if actions were dropped because the buffer was full, so undoing everything
        /// left in a full buffer still leaves the message marked modified.
        /// </summary>
        public void NotifyUndoBufferChanged(object sender)
        {
            if (UndoBufferChanged != null)
            {
                UndoBufferChanged(sender, null);
            }

            if (_undoManager.CanUndo || _undoManager.ActionRemovedForBufferFull)
            {
                _message.SetModifiedFlag(true);
            }
            else
            {
                _message.SetModifiedFlag(false);
            }
        }

        #endregion

        #region IDocumentView
        /// <summary>
        /// Explicit implementation that routes the interface's Close to Form.Close.
        /// </summary>
        void IDocumentView.Close()
        {
            this.Close();
        }
        #endregion
    }
}
