/*
 * Tests that drive MainForm as a user would. Its private controls are reached by reflection, Click
 * presses them with PerformClick, and each test reads the status label afterwards. A dialog that
 * blocks the test thread is handled by Later: it is queued before the click that opens the dialog,
 * and it then acts on the newest open window inside that dialog's message loop. Test maps are
 * built with MPQEditor.Program.Write and read back with its Read. Each test gets a new form and
 * its own temp folder, and Dispose removes both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SC2_Localizer.Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Archive paths of the per-locale text files; formatting with "enUS" gives
        /// "enUS.SC2Data\LocalizedData\GameStrings.txt".
        /// </summary>
        const string Strings = "{0}.SC2Data\\LocalizedData\\GameStrings.txt", Triggers = "{0}.SC2Data\\LocalizedData\\TriggerStrings.txt";
        /// <summary>
        /// A random folder is created per test instance, so the map and any backups from one test
        /// never show up in another test's directory listing.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly MainForm form = new MainForm();

        public MainFormTests()
        {
            // Showing the form lists it in Application.OpenForms, so windows opened from it come
            // after it in that list, which is where Later looks.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            // The delete is recursive, so it also removes maps and backup copies.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void StartOpensTheMainWindowAndItsMenusAboutAndExit()
        {
            List<string> seen = new List<string>();
            // Queued before Main runs, so the timer fires inside Application.Run's loop. The About
            // action is queued before its click, so it fires in the dialog's loop and accepts it
            // before exit is clicked.
            Later(main =>
            {
                seen.Add(main.Text);
                Later(about => { seen.Add(about.Text); about.AcceptButton.PerformClick(); });
                Click(main, "aboutToolStripMenuItem");
                Click(main, "exitToolStripMenuItem");
            });
            // Main takes no parameters, hence null arguments; this returns only once the exit item
            // ends Application.Run.
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            Assert.Equal(new[] { "SC2 Localizer by Robin ( robinx @ SC2Mapster )", "About SC2 Localizer" }, seen);
        }

        [Fact]
        public void BrowseFillsInTheChosenMap()
        {
            string map = Path.Combine(dir, "map.SC2Map");
            File.WriteAllText(map, "");
            Later(dialog =>
            {
                // The editable combo box (DropDown style) is the file-name field; accepting with a
                // full path in it chooses that file.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = map;
                dialog.AcceptButton.PerformClick();
            });
            Click(form, "browseBtn");
            Assert.Equal(map, Get<TextBox>("browseBox").Text);
            Assert.Equal("<- Click", Get<Label>("statusLabel1").Text);
        }

        [Fact]
        public void LocalizeCopiesTheFoundLocaleToAllOthersAfterABackup()
        {
            string map = MakeMap("map.SC2Map", "enUS", string.Format(Strings, "enUS"), "Param/Value/1=Hello",
                                 string.Format(Triggers, "enUS"), "Trigger/Name/1=Start");
            // Kept so the backup can be checked byte for byte against the untouched map.
            byte[] original = File.ReadAllBytes(map);

            Assert.Equal("Done.", Localize(map));

            Dictionary<string, byte[]> files = MPQEditor.Program.Read(map);
            string components = Encoding.ASCII.GetString(files["ComponentList.SC2Components"]);
            // The source locale is in validLocales too, so it must also still be listed and hold
            // the same text.
            foreach (string locale in MainForm.validLocales)
            {
                Assert.Contains("Locale=\"" + locale + "\"", components);
                Assert.Equal(Encoding.ASCII.GetBytes("Param/Value/1=Hello"), files[string.Format(Strings, locale)]);
                Assert.Equal(Encoding.ASCII.GetBytes("Trigger/Name/1=Start"), files[string.Format(Triggers, locale)]);
            }
            string backup = Assert.Single(Directory.GetFiles(dir, "map-*.SC2Map"));
            // The backup sits next to the map and is named map-, then three digit groups shaped
            // like a year, month and day, then a lowercase hex suffix.
            Assert.Matches(@"map-\d{4}-\d\d-\d\d-[0-9a-f]+\.SC2Map$", backup);
            Assert.Equal(original, File.ReadAllBytes(backup));
        }

        [Fact]
        public void LocalizeCopiesTheLocaleChosenInOptionsWithoutBackup()
        {
            // Both locales exist here, so "Hallo" in every locale proves the deDE choice from
            // Options beat the enUS default.
            string map = MakeMap("map.SC2Map", "enUS deDE", string.Format(Strings, "enUS"), "Hello", string.Format(Strings, "deDE"), "Hallo");
            Get<CheckBox>("checkBox1").Checked = false;
            ChooseLocale("deDE");

            Assert.Equal("Done.", Localize(map));

            Dictionary<string, byte[]> files = MPQEditor.Program.Read(map);
            foreach (string locale in MainForm.validLocales)
                Assert.Equal("Hallo", Encoding.ASCII.GetString(files[string.Format(Strings, locale)]));
            // Only the map itself is in the folder, so no backup was written with checkBox1
            // cleared.
            Assert.Single(Directory.GetFiles(dir));
        }

        [Fact]
        public void LocalizeFailsWithoutComponentListOrChosenLocaleAndWaitsWithoutMap()
        {
            // An empty path stops before any message box, so no Later is queued for this call.
            Assert.Equal("Waiting", Localize(""));

            string[] messages = new string[2];
            // Each failing run is expected to block on a message box; its caption is recorded and
            // the box closed, letting Localize return.
            Later(box => { messages[0] = box.Text; box.Close(); });
            Assert.Equal("Failed.", Localize(MakeMap("nolist.SC2Map", null, string.Format(Strings, "enUS"), "Hello")));

            // The choice stays on the shared form, so it also applies to the enUS-only map below.
            ChooseLocale("frFR");
            Later(box => { messages[1] = box.Text; box.Close(); });
            Assert.Equal("Failed.", Localize(MakeMap("enUS.SC2Map", "enUS", string.Format(Strings, "enUS"), "Hello")));
            Assert.Equal(new[] { "File Error", "No Localization frFR found" }, messages);
        }

        /// <summary>
        /// A null locales leaves out ComponentList.SC2Components; otherwise each space-separated
        /// code becomes one DataComponent line. The remaining arguments are pairs of archive path
        /// and ASCII text, so their count must be even.
        /// </summary>
        string MakeMap(string name, string locales, params string[] namesAndTexts)
        {
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
            if (locales != null)
                files["ComponentList.SC2Components"] = Encoding.ASCII.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Components>\r\n" +
                    string.Concat(locales.Split(' ').Select(l => "    <DataComponent Type=\"text\" Locale=\"" + l + "\">GameText</DataComponent>\r\n")) +
                    "</Components>\r\n");
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                files[namesAndTexts[i]] = Encoding.ASCII.GetBytes(namesAndTexts[i + 1]);
            string map = Path.Combine(dir, name);
            MPQEditor.Program.Write(map, files, 16);
            return map;
        }

        string Localize(string map)
        {
            // The path is typed straight into the box, which skips the Browse dialog.
            Get<TextBox>("browseBox").Text = map;
            Click(form, "localizeBtn");
            return Get<Label>("statusLabel1").Text;
        }

        void ChooseLocale(string locale)
        {
            Later(options =>
            {
                options.Controls.OfType<ComboBox>().Single().SelectedItem = locale;
                options.AcceptButton.PerformClick();
            });
            Click(form, "optionsToolStripMenuItem");
        }

        // Acts on the newest open window once the message loop of the dialog (or program) about to open runs.
        static void Later(Action<Form> act)
        {
            // A WinForms timer ticks on the UI thread, also during a modal dialog's loop; the 200
            // ms give the dialog time to open before act looks for the newest window.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // Disposed before acting, so the action runs once even if act opens another modal
                // loop.
                timer.Dispose();
                act(Application.OpenForms[Application.OpenForms.Count - 1]);
            };
            timer.Start();
        }

        static void Click(Form f, string name)
        {
            // ToolStripMenuItem and Button share no type that declares PerformClick, so the method
            // is looked up on the control's runtime type.
            object control = f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            control.GetType().GetMethod("PerformClick").Invoke(control, null);
        }

        T Get<T>(string name)
        {
            // A misspelled field name makes GetField return null, and the test then fails with a
            // NullReferenceException.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
