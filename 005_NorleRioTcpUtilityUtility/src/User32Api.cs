using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;
using System.Net;

namespace NorleRio.TcpUtility.Utility
{
    /// <summary>
    /// Utility class exposing some useful Windows specific APIs.
    /// </summary>
    public static class User32Api
    {

        #region defines

        public enum ShellAddRecentDocs : int
        {
            SHARD_PIDL = 0x00000001,
            SHARD_PATHA = 0x00000002,
            SHARD_PATHW = 0x00000003,
        }

        public const int WM_MOUSEWHEEL = 0x20A;
        public const int WM_COPYDATA = 0x4A;

        #endregion

        #region structures

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            [MarshalAs(UnmanagedType.I4)]
            public int dwData; // user data

            [MarshalAs(UnmanagedType.I4)]
            public int cbData; // size of data

            [MarshalAs(UnmanagedType.SysInt)]
            public IntPtr lpData; // pointer to the data
        }

        #endregion

        #region methods and functions

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        public static extern int IsIconic(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        public static extern IntPtr WindowFromPoint(Point pt);

        [DllImport("User32.dll", EntryPoint = "SetClipboardViewer")]
        public static extern IntPtr SetClipboardViewer(Int32 hWndNewViewer);

        [DllImport("User32.dll", EntryPoint = "ChangeClipboardChain", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        [DllImport("shell32.dll", EntryPoint = "SHAddToRecentDocs")]
        public static extern void SHAddToRecentDocs(uint uFlags, [MarshalAs(UnmanagedType.LPWStr)] string pv);

        /// <summary>
        /// SendARP Windows system call
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref uint PhyAddrLen);

        [DllImport("dhcpsapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint DhcpEnumServers(uint Flags, IntPtr IdInfo, out IntPtr Servers, IntPtr CallbackFn, IntPtr CallbackData);

        #endregion

        #region helper functions

        /// <summary>
        /// method to send the copydata message
        /// </summary>
        /// <param name="hWnd">IntPtr variable representing the window handle.</param>
        /// <param name="copyDataStruct">ref to the copydata structure containing the message to be sent.</param>
        public static int SendCopyDataMessage(IntPtr hWnd, ref COPYDATASTRUCT copyDataStruct)
        {
            // The struct is copied into unmanaged memory because WM_COPYDATA expects a pointer in
            // lParam; lpData must already point to memory that stays valid for the call.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(copyDataStruct));
            Marshal.StructureToPtr(copyDataStruct, p, false);
            // SendMessage does not return until the target window has processed the message, so
            // freeing the buffer right after is in order.
            int returnVal = SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, p);
            // If SendMessage throws, this free is skipped and the block leaks.
            Marshal.FreeHGlobal(p);
            return returnVal;
        }


        /// <summary>
        /// Adds the file to the recent files list in the windows system.
        /// </summary>
        /// <param name="fileName">Name and path of the file.</param>
        public static void AddFileToSystemRecentFilesList(string fileName)
        {
            // 3 is SHARD_PATHW, matching the string marshaled as LPWStr in the declaration.
            SHAddToRecentDocs(3, fileName);
        }


        /// <summary>
        /// Gets the MAC address of a specified IP address string from the local ARP table if it is there.
        /// </summary>
        /// <param name="ip">IP address string.</param>
        /// <param name="delimiter">Delimiter character between each byte octet in the MAC address.</param>
        /// <returns>Returns MAC Address of the IP Address in a string, or null.</returns>
        public static string GetMACAddressFromARP(string ip, string delimiter = "-")
        {
            IPAddress address = null;
            if (!IPAddress.TryParse(ip, out address))
            {
                return null;
            }

            // Six bytes hold an Ethernet hardware address; macAddrLen is passed in as the buffer
            // size and may be updated by the call.
            byte[] macAddr = new byte[6];
            uint macAddrLen = (uint)macAddr.Length;
            // IPAddress.Address is only valid for IPv4, so an IPv6 string makes this throw; a
            // nonzero result means no entry was resolved and yields null.
            if (SendARP((int)address.Address, 0, macAddr, ref macAddrLen) != 0)
            {
                return null;
            }

            StringBuilder str = new StringBuilder();
            // All six bytes are formatted as two hex digits each, for example 00-1A-2B-3C-4D-5E
            // with the default delimiter.
            for (int i = 0; i < macAddr.Length; ++i)
            {
                if (str.Length > 0) str.Append(delimiter);
                str.Append(string.Format("{0:X2}", macAddr[i]));
            }
            return str.ToString();
        }

        #endregion
    }
}
