/*
 * Adds missing locales to a StarCraft II map or mod archive by copying the text component and
 * localized string files of one existing locale to every other locale code. The user picks an
 * archive with the browse button, and the localize button then reads ComponentList.SC2Components
 * through the MpqLib archive classes and detects the source locale, or takes the one chosen in the
 * options dialog. It writes the rewritten component list and the extracted string files to a fresh
 * temp folder. It then builds a script of add commands for the editor executable in the
 * application folder and runs it hidden. The fields tmpDirPath and sc2file are set in
 * localizeBtn_Click and then read by createSC2Datas and addFile, so those helpers work only during
 * a localize run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using MpqLib.Mpq;

namespace SC2_Localizer
{
    public partial class MainForm : Form
    {
        private AboutMe1 aboutMe = new AboutMe1();
        private optionsForm options = new optionsForm();
        /// <summary>
        /// Archive opened by localizeBtn_Click and read by createSC2Datas; it is flushed and
        /// disposed before the external process runs.
        /// </summary>
        CArchive sc2file;
        /// <summary>
        /// Per-run temp folder ending in a backslash; every script, extracted file and add command
        /// path is built by appending to it.
        /// </summary>
        private string tmpDirPath;
        /// <summary>
        /// Mirrors the Backup checkbox, which starts checked, so a backup is made until the user
        /// unticks it.
        /// </summary>
        bool backuping = true;

        public MainForm()
        {
            InitializeComponent();
            // Keeps the About and Options dialogs pinned to this form's top-left corner whenever
            // the main window moves.
            this.LocationChanged += new EventHandler(MainForm_LocationChanged);
        }

        private void browseBtn_Click(object sender, EventArgs e)
        {
            // The selected path goes into browseBox, which is disabled, so this dialog is the only
            // way the archive path changes.
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "Starcraft2 Maps (*.SC2Map)|*.SC2Map|Starcraft2 Mods (*.SC2Mod)|*.SC2Mod";
            d.Title = "Browse SC2 Maps or Mods";
            if (d.ShowDialog() == DialogResult.Cancel) return;

            try
            {
                browseBox.Text = d.FileName;
                statusLabel1.Text = "<- Click";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error opening file", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void browseBox_TextChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// ASCII encoding turns any character above 127 into '?', so non-ASCII text in the
        /// component list does not survive the round trip.
        /// </summary>
        private Byte[] StringToByteArray(String str)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        private string ByteArrayToString(Byte[] arr)
        {
            ASCIIEncoding enc = new ASCIIEncoding();
            return enc.GetString(arr);
        }


        /// <summary>
        /// Order matters: locale detection takes the first code found in this order, and
        /// ManipulateSC2Components adds missing locales in this order.
        /// </summary>
        static public string[] validLocales = {"enUS", "enGB", "deDE", "frFR", "ruRU", "itIT", "esMX",
                                               "esES", "plPL", "ptBR", "koKR", "zhCH", "zhTW", "jaJP",
                                               "enCN", "enTW" };

        /// <summary>
        /// A fixed choice from the options dialog wins; with "Auto" or nothing selected, each line
        /// is checked against every code in array order and the first hit is returned, or "" when
        /// no line holds any code.
        /// </summary>
        private string GetActiveLocale(List<string> lines)
        {
            if (options.GetSelectedItem() != "Auto" && options.GetSelectedItem() != null)
                return options.GetSelectedItem();
            
            foreach (String str in lines)
            {
                for (int j = 0; j < validLocales.Length; ++j)
                    if (str.Contains(validLocales[j]))
                        return validLocales[j];     // first valid localization found will be taken
            }
            return "";
        }

        /// <summary>
        /// Returns the zero-based index of the first line containing the locale text, or -1 when no
        /// line does.
        /// </summary>
        private int GetActiveLocaleLine(List<string> lines, String locale)
        {
            int count = 0;
            foreach (String str in lines)
            {
                if (str.Contains(locale)) return count;
                ++count;
            }
            return -1;
        }

        /// <summary>
        /// Collects every code found on every line; a line naming two codes adds both, and a code
        /// on several lines is added several times.
        /// </summary>
        private List<string> GetLocalizationList(List<string> lines)
        {
            List<String> locList = new List<string>();
            foreach (String str in lines)
            {
                for (int j = 0; j < validLocales.Length; ++j)
                    if (str.Contains(validLocales[j]))
                        locList.Add(validLocales[j]);
            }
            return locList;
        } 

        List<string> ManipulateSC2Components(List<string> lines, String locale, int localeLine)
        {
            List<String> locList = GetLocalizationList(lines);
            if (localeLine != -1)
            {
                for (int i = validLocales.Length - 1; i >= 0; --i)
                {
                    if (!locList.Contains(validLocales[i]))
                        lines.Insert(localeLine + 1, lines[localeLine].Replace(locale, validLocales[i]));
                }
            }
            else
            {
                locList.Add(locale);
                lines.Insert(lines.Count - 1, "\t<component type=\"text\" locale=\"" + locale + "\">GameText</component>");
                for (int i = 0; i < validLocales.Length; ++i)
                {
                    if (!locList.Contains(validLocales[i]))
                        lines.Insert(lines.Count - 1, "\t<component type=\"text\" locale=\"" + validLocales[i] + "\">GameText</component>");
                }
            }
            return lines;
        }

        /// <summary>
        /// Joins with '\n' only, so a file that used CRLF line endings is written back with bare LF
        /// endings.
        /// </summary>
        private string StringArrayToString(string[] s)
        {
            String str = "";
            for (int i = 0; i < s.Length; ++i)
                str += s[i] + '\n';

            return str;
        }

        /// <summary>
        /// Extracts the four localized string files of the source locale to the temp folder and
        /// appends one add command per file and per other locale to the script, which
        /// localizeBtn_Click has already created.
        /// </summary>
        private void createSC2Datas(String locale)
        {
            int fileExceptionCounter = 0;
            //duplicate all
            bool gamehotkey = false, gamestrings = false, objectstrings = false, triggerstrings = false, create_dir = false;
            Byte[] gamehotkey_bArr = new Byte[1], gamestrings_bArr = new Byte[1], objectstrings_bArr = new Byte[1], triggerstrings_bArr = new Byte[1];
            CFileStream gamehotkey_fStream = null, gamestrings_fStream = null, objectstrings_fStream = null, triggerstrings_fStream = null;

            // Opened in append mode because the script already holds the htsize line written by
            // localizeBtn_Click.
            StreamWriter sw = new StreamWriter(tmpDirPath + "script.mpq2k", true);
            // The two-argument addFile strips tmpDirPath from the source, so the rewritten
            // component list is added at the archive root as ComponentList.SC2Components.
            sw.WriteLine(addFile(tmpDirPath + "script.mpq2k", tmpDirPath + "ComponentList.SC2Components"));


            // read out all Localization- Files from source locale

            if (sc2file.FileExists(locale + ".SC2Data\\LocalizedData\\GameHotkeys.txt"))                // read out file from sc2 file to byte array
            {
                gamehotkey_fStream = new MpqLib.Mpq.CFileStream(sc2file, locale + ".SC2Data\\LocalizedData\\GameHotkeys.txt");
                gamehotkey_bArr = gamehotkey_fStream.Read((int)gamehotkey_fStream.Length);
                gamehotkey_fStream.Close();
                // create_dir makes sure the LocalizedData folder is created once, by whichever of
                // the four files is found first.
                if (!create_dir)
                {
                    Directory.CreateDirectory(tmpDirPath + "LocalizedData");
                    create_dir = true;
                }
                File.WriteAllBytes(tmpDirPath + "LocalizedData\\GameHotkeys.txt", gamehotkey_bArr);
                gamehotkey = true;
            }
            if (sc2file.FileExists(locale + ".SC2Data\\LocalizedData\\GameStrings.txt"))                // read out file from sc2 file to byte array
            {
                gamestrings_fStream = new MpqLib.Mpq.CFileStream(sc2file, locale + ".SC2Data\\LocalizedData\\GameStrings.txt");
                gamestrings_bArr = gamestrings_fStream.Read((int)gamestrings_fStream.Length);
                gamestrings_fStream.Close();
                if (!create_dir)
                {
                    Directory.CreateDirectory(tmpDirPath + "LocalizedData");
                    create_dir = true;
                }
                File.WriteAllBytes(tmpDirPath + "LocalizedData\\GameStrings.txt", gamestrings_bArr);
                gamestrings = true;
            }
            if (sc2file.FileExists(locale + ".SC2Data\\LocalizedData\\ObjectStrings.txt"))              // read out file from sc2 file to byte array
            {
                objectstrings_fStream = new MpqLib.Mpq.CFileStream(sc2file, locale + ".SC2Data\\LocalizedData\\ObjectStrings.txt");
                objectstrings_bArr = objectstrings_fStream.Read((int)objectstrings_fStream.Length);
                objectstrings_fStream.Close();
                if (!create_dir)
                {
                    Directory.CreateDirectory(tmpDirPath + "LocalizedData");
                    create_dir = true;
                }
                File.WriteAllBytes(tmpDirPath + "LocalizedData\\ObjectStrings.txt", objectstrings_bArr);
                objectstrings = true;
            }
            if (sc2file.FileExists(locale + ".SC2Data\\LocalizedData\\TriggerStrings.txt"))              // read out file from sc2 file to byte array
            {
                triggerstrings_fStream = new MpqLib.Mpq.CFileStream(sc2file, locale + ".SC2Data\\LocalizedData\\TriggerStrings.txt");
                triggerstrings_bArr = triggerstrings_fStream.Read((int)triggerstrings_fStream.Length);
                triggerstrings_fStream.Close();
                if (!create_dir)
                {
                    Directory.CreateDirectory(tmpDirPath + "LocalizedData");
                    create_dir = true;
                }
                File.WriteAllBytes(tmpDirPath + "LocalizedData\\TriggerStrings.txt", triggerstrings_bArr);
                triggerstrings = true;
            }

            // Only the files that exist in the source locale are copied, and each target locale
            // reuses the same extracted copy, e.g. GameStrings.txt from enUS becomes
            // deDE.SC2Data\LocalizedData\GameStrings.txt and so on for each of the other fifteen
            // codes.
            if (triggerstrings || objectstrings || gamestrings || gamehotkey)
            {
                for (int j = 0; j < validLocales.Length; ++j)                   // Apply found Files to locales that are not source locale
                {
                    if (locale != validLocales[j])                              // source locale has no need for our localization, isnt it? 
                    {
                        if (gamehotkey)
                            try
                            {
                                sw.WriteLine(addFile(tmpDirPath + "script.mpq2k", tmpDirPath + "LocalizedData\\GameHotkeys.txt",
                                                     validLocales[j] + ".SC2Data\\LocalizedData\\GameHotkeys.txt"));
                            }
                            catch (Exception e)
                            {
                                // Three failures are reported with a message box; on the fourth,
                                // the writer is closed and break leaves the loop over locales, so
                                // no further commands are written.
                                if (fileExceptionCounter == 3)
                                {
                                    sw.Dispose();
                                    sw.Close();
                                    break;
                                }
                                MessageBox.Show("Error importing file " + validLocales[j] + "-GameHotkeys.txt!", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                fileExceptionCounter += 1; 
                            }
                        if (gamestrings)
                            try
                            {
                                sw.WriteLine(addFile(tmpDirPath + "script.mpq2k", tmpDirPath + "LocalizedData\\GameStrings.txt",
                                                     validLocales[j] + ".SC2Data\\LocalizedData\\GameStrings.txt"));
                            }
                            catch (Exception e)
                            {
                                if (fileExceptionCounter == 3)
                                {
                                    sw.Dispose();
                                    sw.Close();
                                    break;
                                }
                                MessageBox.Show("Error importing file " + validLocales[j] + "-GameStrings.txt!", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                fileExceptionCounter += 1;
                            }
                        if (objectstrings)
                            try
                            {
                                sw.WriteLine(addFile(tmpDirPath + "script.mpq2k", tmpDirPath + "LocalizedData\\ObjectStrings.txt",
                                                     validLocales[j] + ".SC2Data\\LocalizedData\\ObjectStrings.txt"));
                            }
                            catch (Exception e)
                            {
                                if (fileExceptionCounter == 3)
                                {
                                    sw.Dispose();
                                    sw.Close();
                                    break;
                                }
                                MessageBox.Show("Error importing file " + validLocales[j] + "-ObjectStrings.txt!", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                fileExceptionCounter += 1;
                            }
                        if (triggerstrings)
                            try
                            {
                                sw.WriteLine(addFile(tmpDirPath + "script.mpq2k", tmpDirPath + "LocalizedData\\TriggerStrings.txt",
                                                     validLocales[j] + ".SC2Data\\LocalizedData\\TriggerStrings.txt"));
                            }
                            catch (Exception e)
                            {
                                if (fileExceptionCounter == 3)
                                {
                                    sw.Dispose();
                                    sw.Close();
                                    break;
                                }
                                MessageBox.Show("Error importing file " + validLocales[j] + "-TriggerStrings.txt!", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                fileExceptionCounter += 1;
                            }
                    }
                }
            }
            sw.Dispose();
            sw.Close();
        }

        /// <summary>
        /// Lowercase hex without padding, e.g. 255 gives "ff"; a negative int is printed as its
        /// 32-bit two's complement, e.g. -1 gives "ffffffff".
        /// </summary>
        public static String DecToHex(int decValue)
        {
            return String.Format("{0:x}", decValue);
        }

        /// <summary>
        /// Inserts a "-yyyy-MM-dd-" date stamp and the hex of the current time-of-day hash before
        /// the extension, e.g. "Map.SC2Map" becomes "Map-&lt;date&gt;-&lt;hex&gt;.SC2Map"; an empty
        /// input returns just that suffix, which is how the temp folder name is made.
        /// </summary>
        private String newpath(String s)
        {
            String sig = "";
            if (s != "") sig = s.Substring(s.LastIndexOf('.'));
            DateTime dt = DateTime.Now;
            int nanoT = dt.TimeOfDay.GetHashCode();
            if (s != "") s = s.Replace(sig, dt.ToString("-yyyy-MM-dd-") + DecToHex(nanoT) + sig);
            else s = dt.ToString("-yyyy-MM-dd-") + DecToHex(nanoT);
            return s;
        }

        private int countLines(String s)
        {
            int numLines = 0;
            System.IO.StringReader str = new System.IO.StringReader(s);
            while (str.ReadLine() != null) numLines++;
            return numLines;
        }

        /// <summary>
        /// The array has one slot more than the line count so the closing null from ReadLine has a
        /// place; the last element is always null.
        /// </summary>
        private String[] ReadStringPerLine(String inputStr)
        {
            String[] stringArr = new String[countLines(inputStr) + 1];
            System.IO.StringReader sr = new System.IO.StringReader(inputStr);
            int i = 0;
            while ((stringArr[i] = sr.ReadLine()) != null) i++;
            return stringArr;
        }

        /// <summary>
        /// Target is the source path relative to the temp folder, so a file under tmpDirPath is
        /// added at the same relative path inside the archive.
        /// </summary>
        private String addFile(String sF, String source)
        {
            String target = source.Replace(tmpDirPath, "");

            return scriptWriter(sF, "a", this.browseBox.Text, source, target, "/auto");
        }

        private String addFile(String sF, String source, String target)
        {
            return scriptWriter(sF, "a", this.browseBox.Text, source, target, "/auto");
        }

        /// <summary>
        /// Only builds the line, in the form a "&lt;archive&gt;" "&lt;source&gt;" &lt;target&gt;
        /// /auto, with the target left unquoted; callers write it to the script themselves.
        /// </summary>
        private String scriptWriter(String scriptFile, String function, String mpq, String source, String target, String parameters)
        {
            return function + " \"" + mpq + "\" \"" + source + "\" " + target + " " + parameters;
        }

        /// <summary>
        /// Steps run in a fixed order: create the temp folder and script, open the archive, back it
        /// up, rewrite the component list, extract and queue string files, release the archive,
        /// finish the script, run the editor, then delete the temp folder.
        /// </summary>
        private void localizeBtn_Click(object sender, EventArgs e)
        {
            if (this.browseBox.Text == "") return;
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.FileName = Application.StartupPath + "\\MPQEditor.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            // newpath("") adds the date and time-hash suffix so each run gets its own folder under
            // the system temp path.
            tmpDirPath = System.IO.Path.GetTempPath() + "SC2Localizer" + newpath("") + "\\";
            Directory.CreateDirectory(tmpDirPath);

            StreamWriter sw;

            sw = new StreamWriter(tmpDirPath + "script.mpq2k");
            // The script starts with an htsize command for the selected archive with the value
            // 256; later writers append to this file.
            sw.WriteLine("htsize \"" + this.browseBox.Text + "\" 256");
            sw.Dispose();
            sw.Close();

            // The console switch with the quoted script path makes the editor run the script's
            // commands without showing its window.
            p.StartInfo.Arguments = "/console \"" + tmpDirPath + "script.mpq2k" + "\"";


            Byte[] bArr;
            sc2file = new MpqLib.Mpq.CArchive(this.browseBox.Text, true);
            // The backup copy is made before any change, next to the original, with the
            // timestamped name from newpath.
            if (backuping) File.Copy(this.browseBox.Text, newpath(this.browseBox.Text));
            CFileStream sc2locFile = null;
            try
            {
                // Any failure to open the component list stops the run and marks the status as
                // failed before anything else is written.
                sc2locFile = new CFileStream(sc2file, "ComponentList.SC2Components");
            }
            catch (Exception e1)
            {
                MessageBox.Show("No such file: ComponentList.SC2Components. \n Localization failed!",
                                    "File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                statusLabel1.Text = "Failed.";
                return;
            }

            bArr = sc2locFile.Read((int)sc2locFile.Length);
            sc2locFile.Close();

            String currentTextArrayString = ByteArrayToString(bArr);
            List<String> lines = StringToStringList(currentTextArrayString);

            // localeLine must be found because ManipulateSC2Components copies that line for each
            // missing locale.
            String locale = GetActiveLocale(lines);
            int localeLine = GetActiveLocaleLine(lines, locale);

            if (localeLine == -1)
            {
                MessageBox.Show(locale + " not valid. \n Localization failed.",
                                    "No Localization " + locale + " found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                statusLabel1.Text = "Failed.";
                return;
            }

            lines = ManipulateSC2Components(lines, locale, localeLine);

            currentTextArrayString = StringArrayToString(lines.ToArray());
            bArr = StringToByteArray(currentTextArrayString);
            File.WriteAllBytes(tmpDirPath + "ComponentList.SC2Components", bArr);
            createSC2Datas(locale);

            // The archive is released here, before the external process opens the same path.
            sc2file.Flush();
            sc2file.Dispose();


            // Append mode adds the closing compact, flush, close and exit commands after the add
            // commands from createSC2Datas.
            sw = new StreamWriter(tmpDirPath + "script.mpq2k", true);
            sw.WriteLine("compact \"" + this.browseBox.Text + "\"");
            sw.WriteLine("flush \"" + this.browseBox.Text + "\"");
            sw.WriteLine("close \"" + this.browseBox.Text + "\"");
            sw.WriteLine("exit");
            sw.Dispose();
            sw.Close();

            p.Start();
            // Waiting is required because the script and extracted files in the temp folder must
            // exist until the editor has finished reading them.
            p.WaitForExit();

            System.IO.Directory.Delete(tmpDirPath, true); // delete path tree

            // A zero exit code shows "Done."; any other code is shown as its number.
            if (p.ExitCode == 0)
                statusLabel1.Text = "Done.";
            else
                statusLabel1.Text = p.ExitCode + "";
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            aboutMe.ShowDialog(this);
            aboutMe.SetDesktopLocation(Location.X, Location.Y);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.backuping = checkBox1.Checked;
        }

        /// <summary>
        /// _wasOpened is set only after the modal dialog has closed.
        /// </summary>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            options.ShowDialog(this);
            options.SetDesktopLocation(Location.X, Location.Y);
            options._wasOpened = true;
        }
        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            // StartPosition must be Manual for the location set here to take effect when the
            // dialog is shown.
            aboutMe.StartPosition = FormStartPosition.Manual;
            aboutMe.SetDesktopLocation(Location.X, Location.Y);
            options.StartPosition = FormStartPosition.Manual;
            options.SetDesktopLocation(Location.X, Location.Y);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            aboutMe.StartPosition = FormStartPosition.Manual;

            options.StartPosition = FormStartPosition.Manual;
            // Index 0 is preselected in the options dialog on every start.
            options.SetSelectedItemByIndex(0);
        }

        /// <summary>
        /// ReadLine splits on CR, LF or CRLF and drops the endings, so each list entry is one line
        /// without its terminator.
        /// </summary>
        private List<string> StringToStringList(String stringText)
        {
            List<String> strList = new List<String>();
            System.IO.StringReader sr = new System.IO.StringReader(stringText);
            String line = "";
            while ((line = sr.ReadLine()) != null) strList.Add(line);
            return strList;
        }
    }
}
