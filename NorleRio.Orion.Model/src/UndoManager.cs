using System;
using System.Collections.Generic;
using System.ComponentModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Kind of an edit step. The element, printhead, printer and substrate kinds carry the state
    /// before and after (property lists as XML); the grouping kinds only hold the steps recorded
    /// inside them. The other names the editors use for their batches stand for these.
    /// </summary>
    public enum ActionTypeEnum
    {
        Composite = 0,
        AddElement,
        DeleteElement,
        ModifyElement,
        ModifyPrinthead,
        ModifyPrinter,
        ModifySubstrate,
        AddElements,
        DeleteElements,
        ModifyElements,
        MoveElements,
        PasteElements,

        None = Composite,
        OK = Composite,
        Edit = Composite,
        Update = Composite,
        UpdateElement = Composite,
        ElementChange = Composite,
        PropertyChange = Composite,
        PropertyChanged = Composite,
        SetElementProperty = Composite,
        SetElementDisable = Composite,
        Reposition = Composite,
        ChangePrinthead = Composite,
        ACTION_CHANGEPROPERTIES = Composite,
        Copy = PasteElements,
        Move = MoveElements,
        Location = ModifyElement,
        Modify = ModifySubstrate,
        ACTION_PRINTERDATA_CHANGEPROPERTIES = ModifyPrinter,
    }

    /// <summary>
    /// One edit step: what was changed (AffectedObject), its state before and after, the
    /// printhead it happened on, and the steps recorded inside it.
    /// </summary>
    public class ActionItem
    {
        private List<ActionItem> _childActions = new List<ActionItem>();

        public ActionItem(ActionTypeEnum actionType, object affectedObject, object oldStatus, object newStatus, MessageModel.PrintheadData printheadData)
        {
            ActionType = actionType;
            AffectedObject = affectedObject;
            OldStatus = oldStatus;
            NewStatus = newStatus;
            PrintheadData = printheadData;
        }

        public ActionItem(ActionTypeEnum actionType, object affectedObject, object oldStatus, object newStatus)
            : this(actionType, affectedObject, oldStatus, newStatus, null)
        {
        }

        public ActionTypeEnum ActionType { get; private set; }
        public object AffectedObject { get; set; }
        public object OldStatus { get; set; }
        public object NewStatus { get; set; }
        public MessageModel.PrintheadData PrintheadData { get; set; }

        public List<ActionItem> ChildActions
        {
            get { return _childActions; }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", ActionType, _childActions.Count);
        }
    }

    /// <summary>
    /// The undo/redo list of a message editor. It records the element, printhead and printer
    /// changes of the printheads it monitors, and the batches the editor opens around one user
    /// action (BeginBatchRecord ... EndBatchRecord: one step). Undo and Redo hand the step to the
    /// editor (UndoRequested/RedoRequested), which applies it; nothing is recorded meanwhile.
    /// </summary>
    public class UndoManager
    {
        public delegate void UndoRedoRequestedHandler(object sender, ActionItem item, CancelEventArgs e);

        /// <summary>
        /// Most steps kept; the oldest goes when one more is added.
        /// </summary>
        public static int UndoBufferSize = 1000;

        private MessageModel _message;
        private List<ActionItem> _actions = new List<ActionItem>();
        private int _current = 0;
        private int _pauseLevel = 0;
        private Stack<ActionItem> _openBatches = new Stack<ActionItem>();
        private bool _actionRemovedForBufferFull = false;

        public event UndoRedoRequestedHandler UndoRequested;
        public event UndoRedoRequestedHandler RedoRequested;
        public event EventHandler BufferChanged;

        public UndoManager(MessageModel message)
        {
            _message = message;
        }

        #region State

        /// <summary>Steps in the list.</summary>
        public int Count { get { return _actions.Count; } }

        /// <summary>Steps done: the ones that can be undone.</summary>
        public int Current { get { return _current; } }

        public bool CanUndo { get { return _current > 0 && _openBatches.Count == 0; } }

        public bool CanRedo { get { return _current < _actions.Count && _openBatches.Count == 0; } }

        /// <summary>
        /// A step was dropped because the list was full, so undoing all no longer gives the
        /// saved message back.
        /// </summary>
        public bool ActionRemovedForBufferFull { get { return _actionRemovedForBufferFull; } }

        public bool IsRecording { get { return _pauseLevel == 0; } }

        public void PauseRecord()
        {
            _pauseLevel++;
        }

        public void ResumeRecord()
        {
            if (_pauseLevel > 0) _pauseLevel--;
        }

        public void Clear()
        {
            _actions.Clear();
            _openBatches.Clear();
            _current = 0;
            _actionRemovedForBufferFull = false;
            NotifyBufferChanged();
        }

        private void NotifyBufferChanged()
        {
            if (BufferChanged != null) BufferChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Recording

        public ActionItem BeginBatchRecord(ActionTypeEnum actionType = ActionTypeEnum.Composite)
        {
            return BeginBatchRecord(actionType, null, null, null);
        }

        public ActionItem BeginBatchRecord(ActionTypeEnum actionType, object affectedObject)
        {
            return BeginBatchRecord(actionType, affectedObject, null, null);
        }

        /// <summary>
        /// Opens a step that gathers the changes recorded until EndBatchRecord. Batches nest: an
        /// inner one becomes one step of the outer one.
        /// </summary>
        public ActionItem BeginBatchRecord(ActionTypeEnum actionType, object affectedObject, object oldStatus, object newStatus)
        {
            // A batch of adds or deletes holds the element steps recorded inside it, which the
            // editor replays as a group (AddElements, DeleteElements).
            if (actionType == ActionTypeEnum.AddElement) actionType = ActionTypeEnum.AddElements;
            else if (actionType == ActionTypeEnum.DeleteElement) actionType = ActionTypeEnum.DeleteElements;
            MessageModel.PrintheadData printheadData = null;
            ElementModel element = affectedObject as ElementModel;
            if (element != null) printheadData = element.PrintheadData;
            else printheadData = affectedObject as MessageModel.PrintheadData;
            ActionItem batch = new ActionItem(actionType, affectedObject, oldStatus, newStatus, printheadData);
            _openBatches.Push(batch);
            return batch;
        }

        /// <summary>
        /// Closes the innermost batch; the outermost one becomes a step of the list.
        /// </summary>
        public void EndBatchRecord()
        {
            if (_openBatches.Count == 0) return;
            ActionItem batch = _openBatches.Pop();
            AddAction(batch);
        }

        /// <summary>
        /// Drops the innermost batch and what it gathered.
        /// </summary>
        public void CancelBatchRecord()
        {
            if (_openBatches.Count > 0) _openBatches.Pop();
        }

        /// <summary>
        /// Records one step: into the open batch, or at the end of the list (the steps undone
        /// before are dropped).
        /// </summary>
        public void AddAction(ActionItem item)
        {
            if (item == null || _pauseLevel > 0) return;
            if (_openBatches.Count > 0)
            {
                _openBatches.Peek().ChildActions.Add(item);
                return;
            }
            if (_current < _actions.Count) _actions.RemoveRange(_current, _actions.Count - _current);
            _actions.Add(item);
            while (_actions.Count > Math.Max(1, UndoBufferSize))
            {
                _actions.RemoveAt(0);
                _actionRemovedForBufferFull = true;
            }
            _current = _actions.Count;
            NotifyBufferChanged();
        }

        /// <summary>
        /// The last step of the given kind recorded before the step that holds item, looking
        /// inside batches too (null when none).
        /// </summary>
        public ActionItem GetPreviousAction(ActionItem item, ActionTypeEnum actionType)
        {
            int index = _actions.FindIndex(a => Holds(a, item));
            if (index < 0) index = _current;
            for (int i = index - 1; i >= 0; i--)
            {
                ActionItem found = FindLast(_actions[i], actionType);
                if (found != null) return found;
            }
            return null;
        }

        private static bool Holds(ActionItem action, ActionItem item)
        {
            return action == item || action.ChildActions.Exists(c => Holds(c, item));
        }

        private static ActionItem FindLast(ActionItem action, ActionTypeEnum actionType)
        {
            for (int i = action.ChildActions.Count - 1; i >= 0; i--)
            {
                ActionItem found = FindLast(action.ChildActions[i], actionType);
                if (found != null) return found;
            }
            return action.ActionType == actionType ? action : null;
        }

        #endregion

        #region Monitoring

        public void MonitorPrintheadData(MessageModel.PrintheadData printheadData)
        {
            if (printheadData == null) return;
            StopMonitorPrintheadData(printheadData);
            printheadData.ElementChangeEventHandler += PrintheadData_ElementChange;
            printheadData.PrintheadDataPropertiesChangeEventHandler += PrintheadData_PropertiesChange;
        }

        public void StopMonitorPrintheadData(MessageModel.PrintheadData printheadData)
        {
            if (printheadData == null) return;
            printheadData.ElementChangeEventHandler -= PrintheadData_ElementChange;
            printheadData.PrintheadDataPropertiesChangeEventHandler -= PrintheadData_PropertiesChange;
        }

        private void PrintheadData_ElementChange(object sender, DataChangeEventArgs<ElementModel> e)
        {
            if (_pauseLevel > 0) return;
            MessageModel.PrintheadData printheadData = sender as MessageModel.PrintheadData;
            switch (e.DataChangeFlag)
            {
                case DataChangeFlagEnum.ItemAdded:
                    foreach (ElementModel element in e.ItemsAffected)
                        AddAction(new ActionItem(ActionTypeEnum.AddElement, element, null, element.SaveData(true).SaveXml(), printheadData));
                    break;
                case DataChangeFlagEnum.ItemRemoved:
                    foreach (ElementModel element in e.ItemsAffected)
                        AddAction(new ActionItem(ActionTypeEnum.DeleteElement, element, element.SaveData(true).SaveXml(), null, printheadData));
                    break;
                case DataChangeFlagEnum.ItemUpdated:
                    {
                        List<object> extra = e.ExtraParam as List<object>;
                        if (extra == null || extra.Count < 3) break;
                        PropertyList oldValues = extra[1] as PropertyList;
                        PropertyList newValues = extra[2] as PropertyList;
                        if (oldValues == null || newValues == null) break;
                        foreach (ElementModel element in e.ItemsAffected)
                        {
                            if (element == null) continue;
                            AddAction(new ActionItem(ActionTypeEnum.ModifyElement, element, oldValues.SaveXml(), newValues.SaveXml(), printheadData));
                        }
                    }
                    break;
            }
        }

        private void PrintheadData_PropertiesChange(object sender, object obj, PropertyList oldValues, PropertyList newValues)
        {
            if (_pauseLevel > 0 || oldValues == null || newValues == null) return;
            MessageModel.PrintheadData printheadData = obj as MessageModel.PrintheadData;
            AddAction(new ActionItem(ActionTypeEnum.ModifyPrinthead, printheadData, oldValues.SaveXml(), newValues.SaveXml(), printheadData));
        }

        #endregion

        #region Undo / redo

        /// <summary>
        /// Hands the last step done to UndoRequested; unless it is cancelled the step counts as
        /// undone. Changes made while it is applied are not recorded.
        /// </summary>
        public void Undo()
        {
            if (!CanUndo) return;
            ActionItem item = _actions[_current - 1];
            CancelEventArgs e = new CancelEventArgs();
            PauseRecord();
            try
            {
                if (UndoRequested != null) UndoRequested(this, item, e);
            }
            finally
            {
                ResumeRecord();
            }
            if (!e.Cancel)
            {
                _current--;
                NotifyBufferChanged();
            }
        }

        public void Redo()
        {
            if (!CanRedo) return;
            ActionItem item = _actions[_current];
            CancelEventArgs e = new CancelEventArgs();
            PauseRecord();
            try
            {
                if (RedoRequested != null) RedoRequested(this, item, e);
            }
            finally
            {
                ResumeRecord();
            }
            if (!e.Cancel)
            {
                _current++;
                NotifyBufferChanged();
            }
        }

        #endregion
    }
}
