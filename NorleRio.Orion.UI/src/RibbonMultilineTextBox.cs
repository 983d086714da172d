/*
 * Hosts a Windows Forms TextBox in a C1 ribbon as a multiline editor where plain Enter commits the
 * text instead of breaking the line. The constructor sets up the hosted box. Event subscription
 * forwards the box's TextChanged to the host's own TextChanged, and its LostFocus to
 * ChangeCommitted. Key handling runs in OnKeyDown and OnKeyPress: Ctrl+A selects all, a bare Enter
 * raises ChangeCommitted, and Ctrl+Enter asks AddingNewLine subscribers whether the newline may go
 * in. A reentrancy flag stops ChangeCommitted from being raised again while its own handlers run.
 */
using System;
using C1.Win.C1Ribbon;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorleRio.Orion.UI
{
    public class RibbonMultilineTextBox: RibbonControlHost
    {
        public RibbonMultilineTextBox()
            : base(new TextBox())
        {
            this.TextBox.BorderStyle = BorderStyle.Fixed3D;
            this.TextBox.Multiline = true;
            // With AcceptsReturn off, the box does not take plain Enter as a newline; the key
            // handlers below choose between commit and newline.
            this.TextBox.AcceptsReturn = false;
            this.TextBox.ScrollBars = ScrollBars.Vertical;
            this.TextBox.WordWrap = false;
            this.TextBox.HideSelection = false;
            this.TextBox.ImeMode = ImeMode.NoControl;          
        }

        [Category("Property Changed")]
        [Description("Occurs when the Changes committed.")]
        public event EventHandler ChangeCommitted;
        /// <summary>
        /// If a handler moves focus or otherwise triggers another commit, the nested
        /// OnChangeCommitted call returns at once instead of recursing.
        /// </summary>
        private bool _inChangeCommittedFunction = false;
        protected virtual void OnChangeCommitted(EventArgs e)
        {
            if (_inChangeCommittedFunction)
                return;
            if (this.ChangeCommitted != null)
            {
                try
                {
                    // The finally block clears the flag even if a handler throws, so later commits
                    // still fire.
                    _inChangeCommittedFunction = true;
                    this.ChangeCommitted(this, e);
                }
                finally
                {
                    _inChangeCommittedFunction = false;
                }
            }
        }

        [Description("Occurs when user press Ctrl+Return to start a new line.")]
        [Category("Property Changed")]
        public event CancelEventHandler AddingNewLine;

        /// <summary>
        /// Subscribers may set Cancel to block the Ctrl+Enter newline; with no subscribers, Cancel
        /// keeps its initial value.
        /// </summary>
        protected virtual void NotifyAddingNewLine(object sender, CancelEventArgs e)
        {
            if (this.AddingNewLine != null)
            {
                this.AddingNewLine(sender, e);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TextBox TextBox
        {
            get 
            {
                // Control is the TextBox passed to the base constructor, so this cast holds for
                // the hosted control.
                return (TextBox) this.Control;
            }
        }

        [Category("Data")]
        [Description("Gets or Sets content of the text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override string Text
        {
            get
            {
                return this.TextBox.Text;
            }
            set
            {
                this.TextBox.Text = value;
            }
        }

        [Category("Behavior")]
        [Description("Gets or sets the maximum number of characters that user can type or paste into this TextBox.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public int MaxLength
        {
            get
            {
                return this.TextBox.MaxLength;
            }
            set
            {
                this.TextBox.MaxLength = value;
            }
        }

        /// <summary>
        /// Each handler attached here is removed in OnUnsubscribeControlEvents; keep the two lists
        /// matched so handlers are not attached twice or left behind.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            ((TextBox)control).TextChanged += HandleTextChanged;
            ((TextBox)control).LostFocus += HandleChangeCommitted;
        } 

		protected override void OnUnsubscribeControlEvents(Control control)
		{
            base.OnUnsubscribeControlEvents(control);
            ((TextBox)control).TextChanged -= HandleTextChanged;
            ((TextBox)control).LostFocus -= HandleChangeCommitted;
		}

        void HandleTextChanged(object sender, EventArgs e)
        {
            this.OnTextChanged(e);
        }

        void HandleChangeCommitted(object sender, EventArgs e)
        {
            this.OnChangeCommitted(e);
        }

        //Handle the KeyDown and KeyPress event to enter "\r\n"
        protected override void OnKeyDown(KeyEventArgs e)
        {             
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {

                // Return is only marked handled here; the commit or newline decision is made in
                // OnKeyPress.
                e.Handled = true;
            }
            else if (e.KeyValue == 'A' && e.Control && !e.Shift && !e.Alt)
            {
                // KeyValue 'A' is key code 65 whatever the case, and Shift or Alt being held skips
                // this branch.
                TextBox host = (TextBox)this.Control;
                host.SelectAll();
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
            
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == '\n')
            {
                // Modifier state comes from the live keyboard, because KeyPressEventArgs carries
                // no modifier flags.
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
                {
                    e.Handled = true;
                    this.OnChangeCommitted(null);
                    return;
                    
                }
                else
                {
                    
                    // Cancel starts false, so unless a subscriber sets it, the key press falls
                    // through to the base handler and the newline goes ahead.
                    CancelEventArgs ca = new CancelEventArgs(false);
                    this.NotifyAddingNewLine(this, ca);
                    if (ca.Cancel)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }            
            // Reached for every other character and for a Ctrl+Enter that no subscriber cancelled.
            base.OnKeyPress(e);
        }
        
         
    }
}
