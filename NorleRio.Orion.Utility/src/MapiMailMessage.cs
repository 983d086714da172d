using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// A mail handed to the default mail client through Simple MAPI (MAPI32.DLL): the client's
/// compose window opens with the recipients, subject, body and attached files filled in.
/// </summary>
public class MapiMailMessage
{
    public enum RecipientType : int
    {
        To = 1,
        CC = 2,
        BCC = 3
    }

    private const int MAPI_LOGON_UI = 0x00000001;
    private const int MAPI_DIALOG = 0x00000008;
    private const int SUCCESS_SUCCESS = 0;
    private const int MAPI_USER_ABORT = 1;

    public MapiMailMessage()
    {
        Files = new List<string>();
        Recipients = new RecipientCollection();
        Subject = string.Empty;
        Body = string.Empty;
        ErrorMessage = string.Empty;
    }

    public string Subject { get; set; }

    public string Body { get; set; }

    public RecipientCollection Recipients { get; private set; }

    /// <summary>
    /// Full paths of the files to attach.
    /// </summary>
    public List<string> Files { get; private set; }

    /// <summary>
    /// Why the last SendMailDialog returned false; empty when the user cancelled.
    /// </summary>
    public string ErrorMessage { get; private set; }

    /// <summary>
    /// Opens the mail client's compose window and waits until it closes. Returns false when
    /// the client reports an error or the user cancels.
    /// </summary>
    public bool SendMailDialog()
    {
        MAPIHelperInterop.MapiMessage message = new MAPIHelperInterop.MapiMessage();
        message.Subject = Subject;
        message.NoteText = Body;

        using (RecipientCollection.InteropRecipientCollection recipients = Recipients.GetInteropRepresentation())
        {
            message.RecipientCount = Recipients.Count;
            message.Recipients = recipients.Handle;

            message.FileCount = Files.Count;
            message.Files = AllocFileDescs();
            try
            {
                int error = MAPIHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_DIALOG | MAPI_LOGON_UI, 0);
                if (error == SUCCESS_SUCCESS)
                {
                    ErrorMessage = string.Empty;
                    return true;
                }
                ErrorMessage = (error == MAPI_USER_ABORT) ? string.Empty : "The mail client failed to send the mail (MAPI error " + error + ").";
                return false;
            }
            finally
            {
                FreeFileDescs(message.Files, Files.Count);
            }
        }
    }

    // one unmanaged block of MapiFileDesc, one per file, or zero for none
    private IntPtr AllocFileDescs()
    {
        if (Files.Count == 0)
            return IntPtr.Zero;

        int size = Marshal.SizeOf(typeof(MAPIHelperInterop.MapiFileDesc));
        IntPtr handle = Marshal.AllocHGlobal(Files.Count * size);
        long ptr = (long)handle;
        foreach (string file in Files)
        {
            MAPIHelperInterop.MapiFileDesc desc = new MAPIHelperInterop.MapiFileDesc();
            desc.Position = -1;  // not placed in the body text
            desc.PathName = file;
            desc.FileName = Path.GetFileName(file);
            Marshal.StructureToPtr(desc, (IntPtr)ptr, false);
            ptr += size;
        }
        return handle;
    }

    private static void FreeFileDescs(IntPtr handle, int count)
    {
        if (handle == IntPtr.Zero)
            return;

        Type type = typeof(MAPIHelperInterop.MapiFileDesc);
        int size = Marshal.SizeOf(type);
        long ptr = (long)handle;
        for (int i = 0; i < count; i++)
        {
            Marshal.DestroyStructure((IntPtr)ptr, type);
            ptr += size;
        }
        Marshal.FreeHGlobal(handle);
    }

    /// <summary>
    /// Simple MAPI declarations (ANSI).
    /// </summary>
    internal class MAPIHelperInterop
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class MapiMessage
        {
            public int Reserved = 0;
            public string Subject = null;
            public string NoteText = null;
            public string MessageType = null;
            public string DateReceived = null;
            public string ConversationID = null;
            public int Flags = 0;
            public IntPtr Originator = IntPtr.Zero;
            public int RecipientCount = 0;
            public IntPtr Recipients = IntPtr.Zero;
            public int FileCount = 0;
            public IntPtr Files = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipientClass;
            public string Name;
            public string Address;
            public int EntryIDSize;
            public IntPtr EntryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        public static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);
    }
}
