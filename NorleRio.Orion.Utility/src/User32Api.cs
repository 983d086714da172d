using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NorleRio.Orion.Utility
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

        public const int WM_USER = 0x0400;

        public enum WINDOW_MESSAGE : int
        {
            PBM_SETSTATE = WM_USER + 16,
        }

        // progress bar states for PBM_SETSTATE
        public const int PBST_NORMAL = 0x0001;
        public const int PBST_ERROR = 0x0002;

        [Flags]
        public enum EXECUTION_STATE : uint
        {
            DontBlockAwayMode = 0x00000001, // ES_SYSTEM_REQUIRED: the system doesn't sleep, away mode isn't asked for
            Continuous = 0x80000000,        // the state stays until the next call with Continuous
        }

        private const int MF_STRING = 0x0000;
        private const int MF_SEPARATOR = 0x0800;

        private const int LVM_GETHEADER = 0x101F;
        private const int HDM_GETITEM = 0x120B;
        private const int HDM_SETITEM = 0x120C;
        private const int HDI_FORMAT = 0x0004;
        private const int HDF_SORTDOWN = 0x0200;
        private const int HDF_SORTUP = 0x0400;

        #endregion

        #region structures

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            [MarshalAs(UnmanagedType.SysInt)]
            public IntPtr dwData; // user data

            [MarshalAs(UnmanagedType.I4)]
            public int cbData; // size of data

            [MarshalAs(UnmanagedType.SysInt)]
            public IntPtr lpData; // pointer to the data
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct HDITEM
        {
            public int mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            public IntPtr pvFilter;
            public uint state;
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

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

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, ref HDITEM lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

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
            if (!IPAddress.TryParse(ip, out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                return null;
            }

            // Six bytes hold an Ethernet hardware address; macAddrLen is passed in as the buffer
            // size and may be updated by the call.
            byte[] macAddr = new byte[6];
            uint macAddrLen = (uint)macAddr.Length;
            // IPAddress.Address is only valid for IPv4, so other address families return null above; a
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

        /// <summary>
        /// Shows the sort arrow in one column header of a list view and clears it in the others.
        /// </summary>
        /// <param name="columnIndex">the sorted column; -1 clears every arrow</param>
        public static void SetListViewSortOrder(ListView listView, int columnIndex, SortOrder order)
        {
            IntPtr header = new IntPtr(SendMessage(listView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero));
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                HDITEM item = new HDITEM();
                item.mask = HDI_FORMAT;
                SendMessage(header, HDM_GETITEM, new IntPtr(i), ref item);
                item.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
                if (i == columnIndex && order == SortOrder.Ascending)
                    item.fmt |= HDF_SORTUP;
                else if (i == columnIndex && order == SortOrder.Descending)
                    item.fmt |= HDF_SORTDOWN;
                SendMessage(header, HDM_SETITEM, new IntPtr(i), ref item);
            }
        }

        /// <summary>
        /// Appends an item to the window's system menu; a click comes to WndProc as WM_SYSCOMMAND
        /// with the id in WParam.
        /// </summary>
        public static void AddMenuItemToSystemMenu(Form form, int id, string text, bool separatorBefore)
        {
            IntPtr systemMenu = GetSystemMenu(form.Handle, false);
            if (separatorBefore)
                AppendMenu(systemMenu, MF_SEPARATOR, 0, string.Empty);
            AppendMenu(systemMenu, MF_STRING, id, text);
        }

        /// <summary>
        /// Puts the window's system menu back to the default items.
        /// </summary>
        public static void ResetSystemMenu(Form form)
        {
            GetSystemMenu(form.Handle, true);
        }

        public static void SetWindowTopMost(Form form)
        {
            form.TopMost = true;
        }

        /// <summary>
        /// Top-level windows whose title contains text.
        /// </summary>
        public static IEnumerable<IntPtr> FindWindowsWithText(string text)
        {
            List<IntPtr> windows = new List<IntPtr>();
            EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
            {
                int length = GetWindowTextLength(hWnd);
                if (length > 0)
                {
                    StringBuilder title = new StringBuilder(length + 1);
                    GetWindowText(hWnd, title, title.Capacity);
                    if (title.ToString().Contains(text))
                        windows.Add(hWnd);
                }
                return true;
            }, IntPtr.Zero);
            return windows;
        }

        /// <returns>id of the process that created the window, or 0</returns>
        public static uint GetWindowProcessId(IntPtr hWnd)
        {
            uint processId;
            GetWindowThreadProcessId(hWnd, out processId);
            return processId;
        }

        #endregion
    }
}
