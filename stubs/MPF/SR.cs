// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Message texts of the framework, by name; GetString formats them with its arguments.
    /// </summary>
    internal static class SR
    {
        public const string Error = "Error";
        public const string Warning = "Warning";
        public const string FailedToGetService = "FailedToGetService";

        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { Error, "error" },
            { Warning, "warning" },
            { FailedToGetService, "Failed to get service {0}." }
        };

        /// <summary>
        /// The text for the name (the name itself when there is none), formatted with args.
        /// </summary>
        public static string GetString(string name, params object[] args)
        {
            string text;
            if (name == null || !texts.TryGetValue(name, out text))
                text = name;
            if (args == null || args.Length == 0)
                return text;
            return string.Format(CultureInfo.CurrentUICulture, text, args);
        }
    }

    /// <summary>
    /// Win32 calls used by the property pages and the image handler.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWnd, IntPtr hWndParent);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsDialogMessageA(IntPtr hDlg, ref MSG msg);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
