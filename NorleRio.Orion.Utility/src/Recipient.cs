using System;

/// <summary>
/// One mail recipient: an address, an optional display name and the kind of recipient.
/// </summary>
public class Recipient
{
    public string Address = null;
    public string DisplayName = null;
    public MapiMailMessage.RecipientType RecipientType = MapiMailMessage.RecipientType.To;

    public Recipient(string address)
    {
        Address = address;
    }

    public Recipient(string address, string displayName)
    {
        Address = address;
        DisplayName = displayName;
    }

    public Recipient(string address, MapiMailMessage.RecipientType recipientType)
    {
        Address = address;
        RecipientType = recipientType;
    }

    public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
    {
        Address = address;
        DisplayName = displayName;
        RecipientType = recipientType;
    }

    /// <summary>
    /// The MAPI descriptor: the display name (or the address when there is none) and the SMTP
    /// address.
    /// </summary>
    internal MapiMailMessage.MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
    {
        MapiMailMessage.MAPIHelperInterop.MapiRecipDesc interop = new MapiMailMessage.MAPIHelperInterop.MapiRecipDesc();
        interop.Name = string.IsNullOrEmpty(DisplayName) ? Address : DisplayName;
        interop.Address = "SMTP:" + Address;
        interop.RecipientClass = (int)RecipientType;
        return interop;
    }
}
