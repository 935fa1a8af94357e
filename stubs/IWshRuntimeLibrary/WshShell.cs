// Stands in for WshShell and IWshShortcut of Windows Script Host's object model
// (Interop.IWshRuntimeLibrary), with only the members that 013's updater calls: the shell object
// makes a shortcut object, which writes a Windows shortcut (.lnk) file when it is saved.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace IWshRuntimeLibrary
{
    [ComImport, Guid("41904400-BE18-11D3-A28B-00104BD35090"), CoClass(typeof(WshShellClass))]
    public interface WshShell
    {
        /// <summary>
        /// A shortcut object (IWshShortcut) for the .lnk file at the path; nothing is written
        /// until it is saved.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut(string PathLink);
    }

    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string Description { get; set; }
        void Save();
    }

    /// <summary>
    /// The shell object, the class behind WshShell.
    /// </summary>
    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    /// <summary>
    /// A shortcut saved in the Shell Link format: the 76-byte header (its link flags at offset
    /// 0x14), the description and arguments as counted UTF-16 strings, and the target in an
    /// environment-variable data block.
    /// </summary>
    internal class WshShortcut : IWshShortcut
    {
        private const uint HasName = 0x4, HasArguments = 0x20, IsUnicode = 0x80, HasExpString = 0x200;
        private static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");
        private readonly string fullName;

        public WshShortcut(string fullName)
        {
            this.fullName = fullName;
            TargetPath = Arguments = Description = string.Empty;
        }

        public string TargetPath { get; set; }
        public string Arguments { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(fullName)))
            {
                writer.Write(0x4C);
                writer.Write(LinkClsid.ToByteArray());
                writer.Write(HasName | HasArguments | IsUnicode | HasExpString);
                writer.Write(0);                // file attributes
                writer.Write(new byte[24]);     // creation, access and write times
                writer.Write(0);                // file size
                writer.Write(0);                // icon index
                writer.Write(1);                // SW_SHOWNORMAL
                writer.Write(new byte[12]);     // hot key (2) and reserved (2, 4, 4)
                WriteString(writer, Description);
                WriteString(writer, Arguments);
                writer.Write(0x314);
                writer.Write(0xA0000001);
                writer.Write(Fixed(Encoding.Default.GetBytes(TargetPath), 260));
                writer.Write(Fixed(Encoding.Unicode.GetBytes(TargetPath), 520));
                writer.Write(0);                // terminal block
            }
        }

        private static void WriteString(BinaryWriter writer, string value)
        {
            writer.Write((ushort)value.Length);
            writer.Write(Encoding.Unicode.GetBytes(value));
        }

        private static byte[] Fixed(byte[] value, int size)
        {
            byte[] result = new byte[size];
            Array.Copy(value, result, Math.Min(value.Length, size - 2));
            return result;
        }
    }
}
