// Stand-in for MPQ Editor (MPQEditor.exe): runs the console scripts that SC2 Localizer writes.
// It reads an archive through the MpqLib stand-in and writes it back whole as a plain MPQ format 1 archive:
// files stored uncompressed, a (listfile) naming them, hash and block tables encrypted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using MpqLib.Mpq;

namespace MPQEditor
{
    public static class Program
    {
        static string mpqPath;
        static Dictionary<string, byte[]> files;
        static int hashTableSize;
        static bool changed;

        public static int Main(string[] args)
        {
            // Without "/console" and a script this only prints usage and returns 1, whereas MPQ
            // Editor itself opens its window.
            if (args.Length != 2 || args[0] != "/console")
            {
                Console.Error.WriteLine("Usage: MPQEditor.exe /console <script>");
                return 1;
            }
            // SC2 Localizer starts this as "<folder>\MPQEditor.exe"; Mono then looks for MpqLib.dll outside that folder.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
            {
                string dll = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(dll) ? Assembly.LoadFrom(dll) : null;
            };
            try
            {
                foreach (string line in File.ReadAllLines(args[1]))
                {
                    List<string> words = new List<string>();
                    foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
                        words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Value);
                    if (words.Count == 0) continue;

                    switch (words[0].ToLowerInvariant())
                    {
                        case "htsize":
                            Open(words[1]);
                            hashTableSize = Math.Max(hashTableSize, int.Parse(words[2]));
                            changed = true;
                            break;
                        case "a":
                            Open(words[1]);
                            files[words[3]] = File.ReadAllBytes(words[2]);
                            changed = true;
                            break;
                        case "compact":
                        case "flush":
                            Open(words[1]);
                            Save();
                            break;
                        case "close":
                            Open(words[1]);
                            if (changed) Save();
                            mpqPath = null;
                            break;
                        case "exit":
                            return 0;
                        default:
                            throw new InvalidOperationException("Unknown command: " + line);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
        }

        static void Open(string path)
        {
            if (path == mpqPath) return;
            files = Read(path);
            mpqPath = path;
            hashTableSize = 0;
            changed = false;
        }

        static void Save()
        {
            Write(mpqPath, files, hashTableSize);
            changed = false;
        }

        public static Dictionary<string, byte[]> Read(string path)
        {
            Dictionary<string, byte[]> result = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            using (CArchive archive = new CArchive(path, true))
            {
                string listfile = Encoding.UTF8.GetString(ReadFile(archive, "(listfile)"));
                foreach (string name in listfile.Split(new char[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    if (!name.StartsWith("(") && archive.FileExists(name))
                        result[name] = ReadFile(archive, name);
            }
            return result;
        }

        static byte[] ReadFile(CArchive archive, string name)
        {
            CFileStream stream = new CFileStream(archive, name);
            byte[] data = stream.Read((int)stream.Length);
            stream.Close();
            return data;
        }

        public static void Write(string path, IDictionary<string, byte[]> archiveFiles, int minHashTableSize)
        {
            List<string> names = new List<string>(archiveFiles.Keys);
            names.Remove("(listfile)");
            List<byte[]> datas = new List<byte[]>();
            foreach (string name in names) datas.Add(archiveFiles[name]);
            datas.Add(Encoding.UTF8.GetBytes(string.Join("\r\n", names) + "\r\n"));
            names.Add("(listfile)");

            uint htSize = 16;
            while (htSize < minHashTableSize || htSize <= names.Count) htSize *= 2;
            uint[] hashTable = new uint[htSize * 4];
            for (int i = 0; i < hashTable.Length; ++i) hashTable[i] = 0xFFFFFFFF;
            uint[] blockTable = new uint[names.Count * 4];

            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Seek(32, SeekOrigin.Begin);
                for (int i = 0; i < names.Count; ++i)
                {
                    blockTable[i * 4] = (uint)w.BaseStream.Position;
                    blockTable[i * 4 + 1] = blockTable[i * 4 + 2] = (uint)datas[i].Length;
                    blockTable[i * 4 + 3] = 0x80000000;             // file exists, stored whole
                    w.Write(datas[i]);

                    uint h = HashString(names[i], 0) % htSize;
                    while (hashTable[h * 4 + 3] != 0xFFFFFFFF) h = (h + 1) % htSize;
                    hashTable[h * 4] = HashString(names[i], 1);
                    hashTable[h * 4 + 1] = HashString(names[i], 2);
                    hashTable[h * 4 + 2] = 0;                       // neutral language, default platform
                    hashTable[h * 4 + 3] = (uint)i;
                }
                uint hashTablePos = (uint)w.BaseStream.Position;
                WriteEncrypted(w, hashTable, HashString("(hash table)", 3));
                uint blockTablePos = (uint)w.BaseStream.Position;
                WriteEncrypted(w, blockTable, HashString("(block table)", 3));

                uint archiveSize = (uint)w.BaseStream.Position;
                w.Seek(0, SeekOrigin.Begin);
                w.Write(Encoding.ASCII.GetBytes("MPQ\x1A"));
                w.Write(32u);
                w.Write(archiveSize);
                w.Write((ushort)0);                                 // format version 1
                w.Write((ushort)3);                                 // 4096 byte sectors
                w.Write(hashTablePos);
                w.Write(blockTablePos);
                w.Write(htSize);
                w.Write((uint)names.Count);
            }
        }

        static readonly uint[] cryptTable = new uint[0x500];

        static Program()
        {
            uint seed = 0x00100001;
            for (int index1 = 0; index1 < 0x100; ++index1)
            {
                for (int i = 0, index2 = index1; i < 5; ++i, index2 += 0x100)
                {
                    seed = (seed * 125 + 3) % 0x2AAAAB;
                    uint temp1 = (seed & 0xFFFF) << 0x10;
                    seed = (seed * 125 + 3) % 0x2AAAAB;
                    cryptTable[index2] = temp1 | (seed & 0xFFFF);
                }
            }
        }

        static uint HashString(string s, uint hashType)
        {
            uint seed1 = 0x7FED7FED, seed2 = 0xEEEEEEEE;
            foreach (char c in s.ToUpperInvariant().Replace('/', '\\'))
            {
                seed1 = cryptTable[hashType * 0x100 + c] ^ (seed1 + seed2);
                seed2 = c + seed1 + seed2 + (seed2 << 5) + 3;
            }
            return seed1;
        }

        static void WriteEncrypted(BinaryWriter w, uint[] data, uint key)
        {
            uint seed = 0xEEEEEEEE;
            foreach (uint plain in data)
            {
                seed += cryptTable[0x400 + (key & 0xFF)];
                w.Write(plain ^ (key + seed));
                key = ((~key << 0x15) + 0x11111111) | (key >> 0x0B);
                seed = plain + seed + (seed << 5) + 3;
            }
        }
    }
}
