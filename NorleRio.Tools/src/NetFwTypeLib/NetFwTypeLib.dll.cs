/*
 * Declares the Windows Firewall COM interfaces and enums as embedded interop types, so the
 * firewall API can be called without a separate interop assembly. Two routes reach an
 * application's exception. INetFwMgr leads through LocalPolicy and CurrentProfile to the
 * AuthorizedApplications collection. INetFwPolicy2 leads to the Rules collection. Each member
 * carries a DispId that binds it to the matching member of the COM type. Both collections
 * enumerate through a custom marshaler, so ordinary foreach loops can walk them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

namespace NetFwTypeLib
{
    /// <summary>
    /// The values are implicit (ALL=0, LOCAL_SUBNET=1, CUSTOM=2) and are passed to COM unchanged,
    /// so their order must match the type library's numbering; the _MAX member marks the end of the
    /// range and is not a usable scope.
    /// </summary>
    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_SCOPE_")]
    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL,
        NET_FW_SCOPE_LOCAL_SUBNET,
        NET_FW_SCOPE_CUSTOM,
        NET_FW_SCOPE_MAX
    }

    /// <summary>
    /// Implicit values V4=0, V6=1, ANY=2; the utility passes ANY on the authorized-applications
    /// route so both IP versions are covered.
    /// </summary>
    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_VERSION_")]
    public enum NET_FW_IP_VERSION_
    {
        NET_FW_IP_VERSION_V4,
        NET_FW_IP_VERSION_V6,
        NET_FW_IP_VERSION_ANY,
        NET_FW_IP_VERSION_MAX
    }

    /// <summary>
    /// BLOCK=0 and ALLOW=1; rules created by the utility always use ALLOW.
    /// </summary>
    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_ACTION_")]
    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK,
        NET_FW_ACTION_ALLOW,
        NET_FW_ACTION_MAX
    }

    /// <summary>
    /// One entry in a profile's exception list. The owning collection identifies it by
    /// ProcessImageFileName, which is also the key its Remove method takes.
    /// </summary>
    [Guid("B5E64FFA-C2C5-444E-A301-FB5E00018050")]
    [TypeIdentifier]
    [ComImport]
    public interface INetFwAuthorizedApplication
    {
        [DispId(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; [DispId(1)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(2)]
        string ProcessImageFileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; [DispId(2)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(3)]
        NET_FW_IP_VERSION_ IpVersion { [DispId(3)] get; [param: In] [DispId(3)] set; }
        [DispId(4)]
        NET_FW_SCOPE_ Scope { [DispId(4)] get; [param: In] [DispId(4)] set; }
        [DispId(6)]
        bool Enabled { [DispId(6)] get; [DispId(6)] [param: In] set; }
    }

    /// <summary>
    /// DispIds 1 to 3 map Count, Add and Remove. Remove deletes by image file name, not by entry
    /// object.
    /// </summary>
    [TypeIdentifier]
    [ComImport]
    [Guid("644EFD52-CCF9-486C-97A2-39F352570B30")]
    public interface INetFwAuthorizedApplications : IEnumerable
    {
        [DispId(1)]
        int Count { [DispId(1)] get; }
        [DispId(2)]
        void Add([param: MarshalAs(UnmanagedType.Interface), In] INetFwAuthorizedApplication app);
        [DispId(3)]
        void Remove([param: MarshalAs(UnmanagedType.BStr), In] string imageFileName);
        /// <summary>
        /// DispId -4 is the standard COM new-enum member; the custom marshaler wraps the returned
        /// COM enumerator as a .NET IEnumerator so foreach works on the collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }


    /// <summary>
    /// Entry point for the authorized-applications route; callers chain
    /// LocalPolicy.CurrentProfile.AuthorizedApplications from it.
    /// </summary>
    [TypeIdentifier]
    [Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2")]
    [ComImport]
    public interface INetFwMgr
    {
        [DispId(1)]
        INetFwPolicy LocalPolicy { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1)] get; }
    }

    [TypeIdentifier]
    [Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC")]
    [ComImport]
    public interface INetFwPolicy
    {
        [DispId(1)]
        INetFwProfile CurrentProfile { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1)] get; }
    }

    /// <summary>
    /// Entry point for the rules route; only the Rules collection (DispId 7) is exposed.
    /// </summary>
    [TypeIdentifier]
    [Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [ComImport]
    public interface INetFwPolicy2
    {
        [DispId(7)]
        INetFwRules Rules { [return: MarshalAs(UnmanagedType.Interface)] [DispId(7)] get; }
    }

    [Guid("174A0DDA-E9F9-449D-993B-21AB667CA456")]
    [ComImport]
    [TypeIdentifier]
    public interface INetFwProfile
    {
        [DispId(10)]
        INetFwAuthorizedApplications AuthorizedApplications { [return: MarshalAs(UnmanagedType.Interface)] [DispId(10)] get; }
    }

    /// <summary>
    /// A single firewall rule. ApplicationName can be null for rules not tied to a program, which
    /// callers check before comparing paths.
    /// </summary>
    [Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    [ComImport]
    [TypeIdentifier]
    public interface INetFwRule
    {
        [DispId(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; [DispId(1)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(2)]
        string Description { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(2)] set; }
        [DispId(3)]
        string ApplicationName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] get; [DispId(3)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        /// <summary>
        /// The interface types are a plain string rather than an enum; the utility sets the text
        /// "All".
        /// </summary>
        [DispId(13)]
        string InterfaceTypes { [return: MarshalAs(UnmanagedType.BStr)] [DispId(13)] get; [DispId(13)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(14)]
        bool Enabled { [DispId(14)] get; [param: In] [DispId(14)] set; }
        [DispId(18)]
        NET_FW_ACTION_ Action { [DispId(18)] get; [param: In] [DispId(18)] set; }
    }

    /// <summary>
    /// Unlike the application collection, Remove here takes a rule Name, so the rule is looked up
    /// by its name rather than by the program path.
    /// </summary>
    [Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    [ComImport]
    [TypeIdentifier]
    public interface INetFwRules : IEnumerable
    {
        [DispId(1)]
        int Count { [DispId(1)] get; }
        [DispId(2)]
        void Add([param: MarshalAs(UnmanagedType.Interface), In] INetFwRule rule);
        [DispId(3)]
        void Remove([param: In, MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
