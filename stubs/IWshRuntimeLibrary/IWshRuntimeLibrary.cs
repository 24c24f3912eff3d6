// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary, wshom.ocx), written from its caller,
// 002 BuildTasks.ShortcutsGenerator.CreateShortcut; only the members called there exist. Save writes a minimal
// Shell Link file (.lnk, MS-SHLLINK): the 76-byte header, then the StringData entries in UTF-16 (description,
// target as the relative path, working directory, arguments, icon location), with no ID list or LinkInfo.
// '\' in the shortcut path is taken as the directory separator, as on Windows.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Arguments { get; set; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string fullName;

        public WshShortcut(string fullName)
        {
            this.fullName = fullName;
        }

        public string Arguments { get; set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            // StringData order; LinkFlags HasName 0x4, HasRelativePath 0x8, HasWorkingDir 0x10, HasArguments 0x20,
            // HasIconLocation 0x40 follow it bit by bit; IsUnicode 0x80.
            string[] strings = { Description, TargetPath, WorkingDirectory, Arguments, IconLocation };
            uint flags = 0x80;
            for (int i = 0; i < strings.Length; i++)
                if (!string.IsNullOrEmpty(strings[i]))
                    flags |= 4u << i;

            using (BinaryWriter w = new BinaryWriter(File.Create(fullName.Replace('\\', Path.DirectorySeparatorChar))))
            {
                w.Write(0x4C);
                w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
                w.Write(flags);
                w.Write(new byte[36]);  // attributes, creation/access/write times, file size, icon index
                w.Write(1);             // ShowCommand SW_SHOWNORMAL
                w.Write(new byte[12]);  // hot key, reserved
                foreach (string s in strings)
                {
                    if (string.IsNullOrEmpty(s))
                        continue;
                    w.Write((ushort)s.Length);
                    w.Write(Encoding.Unicode.GetBytes(s));
                }
                w.Write(0);             // TerminalBlock of the (empty) ExtraData
            }
        }
    }
}
