/*
 * Contracts for documents and their views: a document reports its type, title, id and modified
 * state, saves in place, under a new name or to a file, and closes, raising events around saving,
 * reloading and modified-flag changes; a view raises selection, edit, undo and mouse-move events.
 */
namespace NorleRio.Orion.Model
{
    using NorleRio.Orion.Utility;

    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public interface IDocument
    {
        /// <summary>
        /// Handlers get a CancelEventArgs whose Cancel they may set to true.
        /// </summary>
        event CancelEventHandler DocumentSavingEventHander;

        event EventHandler DocumentSavedEventHander;

        event EventHandler DocumentReloadedEventHandler;

        event EventHandler DocumentModifiedFlagChangedEventHandler;

        DocumentTypeEnum GetDocumentType();

        string GetTitle();

        string GetDocumentId();

        string GetDescription();

        bool IsModified();

        bool SetModifiedFlag(bool modified);

        void Save();

        void SaveAs(string newDocName);

        void SaveAsFile(string fullFilePathName);

        void Close();
    }

    public enum DocumentTypeEnum
    {
        Unknown = -1,
        MessageDocument = 0,
        PrinterConfigurationDocument = 1,
        All = 2,
        /// <summary>
        /// Message and Printer share values 0 and 1 with the long names, so they compare equal and
        /// ToString may return either name.
        /// </summary>
        Message = MessageDocument,
        Printer = PrinterConfigurationDocument
    }

    [Flags]
    public enum DifferentLevelEnum
    {
        Same = 0,
        StructureDifferent = 0x1,
        PropertyDifferent = 0x2,
        SubstrateSizeDifferent = 0x4,
        /// <summary>
        /// Equals 0x1 | 0x2 | 0x4 = 0x7; a mix such as 0x3 equals no single member, so test parts
        /// with HasFlag or a mask.
        /// </summary>
        TotalDifferent = StructureDifferent | PropertyDifferent | SubstrateSizeDifferent,
        Header = StructureDifferent,
        STRUCTURE = StructureDifferent,
        PROPERTIES = PropertyDifferent,
        PrintNodeProperty = PropertyDifferent,
        Substrate = SubstrateSizeDifferent
    }

    public interface IDocumentView
    {
        event EventHandler DocumentInternalSelectionChanged;

        event EventHandler DocumentItemBeginEdit;

        event EventHandler UndoBufferChanged;

        event SelectionMovingByMouseDelegate SelectionMovingByMouse;

        void Close();
    }
}
