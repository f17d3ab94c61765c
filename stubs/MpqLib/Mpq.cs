// Stand-in for MpqLib (MpqLib.Mpq), the .NET wrapper around StormLib that SC2 Localizer uses.
// Only the members that SC2 Localizer calls; the work is done by Debian's StormLib (libstorm9).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MpqLib.Mpq
{
    public class CArchive : IDisposable
    {
        internal IntPtr handle;

        public CArchive(string fileName, bool readOnly)
        {
            if (!StormLib.SFileOpenArchive(fileName, 0, readOnly ? StormLib.MPQ_OPEN_READ_ONLY : 0, out handle))
                throw new IOException("Cannot open archive " + fileName);
        }

        public bool FileExists(string name)
        {
            return StormLib.SFileHasFile(handle, name);
        }

        public void Flush()
        {
            StormLib.SFileFlushArchive(handle);
        }

        public void Dispose()
        {
            if (handle == IntPtr.Zero) return;
            StormLib.SFileCloseArchive(handle);
            handle = IntPtr.Zero;
        }
    }

    public class CFileStream
    {
        private IntPtr handle;

        public CFileStream(CArchive archive, string name)
        {
            if (!StormLib.SFileOpenFileEx(archive.handle, name, 0, out handle))
                throw new FileNotFoundException("No such file in archive: " + name, name);
        }

        public long Length
        {
            get
            {
                uint high;
                return StormLib.SFileGetFileSize(handle, out high) | ((long)high << 32);
            }
        }

        public byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            uint read;
            StormLib.SFileReadFile(handle, buffer, (uint)count, out read, IntPtr.Zero);
            Array.Resize(ref buffer, (int)read);
            return buffer;
        }

        public void Close()
        {
            if (handle == IntPtr.Zero) return;
            StormLib.SFileCloseFile(handle);
            handle = IntPtr.Zero;
        }
    }

    internal static class StormLib
    {
        private const string Lib = "libstorm.so.9";
        public const uint MPQ_OPEN_READ_ONLY = 0x00000100;

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SFileOpenArchive(string mpqName, uint priority, uint flags, out IntPtr mpq);

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SFileHasFile(IntPtr mpq, string fileName);

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SFileOpenFileEx(IntPtr mpq, string fileName, uint searchScope, out IntPtr file);

        [DllImport(Lib)]
        public static extern uint SFileGetFileSize(IntPtr file, out uint fileSizeHigh);

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SFileReadFile(IntPtr file, byte[] buffer, uint toRead, out uint read, IntPtr overlapped);

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SFileCloseFile(IntPtr file);

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SFileFlushArchive(IntPtr mpq);

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SFileCloseArchive(IntPtr mpq);
    }
}
