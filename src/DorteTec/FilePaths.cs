using System;
using System.IO;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Path helpers. Callers write paths with backslashes, as on Windows; PathFix turns them into
    /// the slash of the system the program runs on.
    /// </summary>
    public static class FilePaths
    {
        public static bool IsLinux = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;

        public static string slash = IsLinux ? "/" : "\\";

        public static string PathFix(string path)
        {
            if (IsLinux)
            {
                return path.Replace("\\", slash);
            }
            return path;
        }

        public static bool exists(string path)
        {
            return File.Exists(PathFix(path));
        }

        public static string addslash(string path)
        {
            if (!path.EndsWith(slash))
            {
                path = path + slash;
            }
            return path;
        }

        /// <summary>
        /// Turns CRLF and LF line ends into CR alone, so callers can split lines on CR.
        /// </summary>
        public static string FixCR(string text, int mode)
        {
            return text.Replace("\r\n", "\r").Replace("\n", "\r");
        }

        public static void SetClipboard(string text)
        {
            Clipboard.SetText(text);
        }
    }
}
