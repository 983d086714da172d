// Stand-in for Microsoft.Office.Interop.Outlook (the Outlook automation interfaces): only the members
// 008 UIFactory.PrepareAndSendEmail_Outlook uses. The Outlook application object comes from COM
// (Activator.CreateInstance of Outlook's class id); where Outlook is not installed that call fails and
// the caller falls back to MAPI.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public enum OlAttachmentType { olByValue = 1 }

    public enum OlWindowState { olMaximized = 0, olMinimized = 1, olNormalWindow = 2 }

    public interface Application
    {
        NameSpace GetNamespace(string type);
        object CreateItem(OlItemType itemType);
    }

    public interface NameSpace
    {
    }

    public interface Attachments
    {
        object Add(object source, object type, object position, object displayName);
    }

    public interface Recipients
    {
        object Add(string name);
    }

    public interface Inspector
    {
        OlWindowState WindowState { get; set; }
        int Left { get; set; }
        int Top { get; set; }
        void Activate();
    }

    public interface MailItem
    {
        string Subject { get; set; }
        string Body { get; set; }
        Attachments Attachments { get; }
        Recipients Recipients { get; }
        Inspector GetInspector { get; }
        void Display(object modal);
    }
}
