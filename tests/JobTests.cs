/*
 * The tests work through the program's forms on the test thread and pump its message loop by hand,
 * so that Load, timers and clicks run as they would in a live session. They read private controls
 * and fields by reflection, using the designer's field names. Each test saves the options it
 * depends on, and Start points CRalroRix.db at a database file before the form is made. Tests run
 * one at a time because they share static state: CRalroRix.db, WebRequest.DefaultWebProxy, the
 * registry and fixed local ports.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using RalroRix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalroRix.Tests
{
    /// <summary>
    /// The jobs of the program, run through MainForm as Program.cs starts it, with the stand-ins of
    /// stubs/: the sample database as CRalroRix.db and the sample installed programs as HKLM.
    /// The options live in the real HKCU (~/.mono/registry): each test saves the ones it needs.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Static initialisation runs FindStubs before any test body, so MONO_REGISTRY_PATH is
        /// already set when a test first touches the registry.
        /// </summary>
        static readonly string Stubs = FindStubs();
        static readonly string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// This captures CRalroRix.db's value before any test changes it, so the TLS check can put
        /// back the address of the site's database.
        /// </summary>
        static readonly string SiteDb = CRalroRix.db;

        static string FindStubs()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "stubs", "registry"));
            return Path.Combine(dir, "stubs");
        }

        /// <summary>
        /// Run-at-startup is always saved as true; the other three options come from the arguments,
        /// which default to false. The object is returned so that a test can pass it to a dialog.
        /// </summary>
        static CUpdateOption SaveOptions(bool closeIfNoUpdates = false, bool promotions = false, bool freeware = false)
        {
            CUpdateOption options = new CUpdateOption();
            options.op_run_at_startup = true;
            options.op_close_if_no_updates = closeIfNoUpdates;
            options.op_display_promotions = promotions;
            options.op_scan_for_freeware = freeware;
            options.SaveOptions();
            return options;
        }

        static MainForm Start(string db = null)
        {
            // A null argument selects stubs/db.xml.
            CRalroRix.db = db ?? Path.Combine(Stubs, "db.xml");
            MainForm form = new MainForm();
            form.Show();
            // Pumping for 300 ms lets Load finish and handles queued messages before the test
            // asserts anything.
            Pump(300);
            return form;
        }

        /// <summary>
        /// A plain sleep would block timers and window messages. DoEvents every 20 ms lets them
        /// fire while the test waits; for example, Pump(24000) gives about 1200 rounds.
        /// </summary>
        static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static T Get<T>(object owner, string field)
        {
            // A wrong field name makes GetField return null, so the call throws instead of
            // returning a default.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static string[] Rows(MainForm form)
        {
            // Each row is its sub-item texts joined with "|", in the order
            // name|installed|available|download.
            return Get<ListView>(form, "lv_updates").Items.Cast<ListViewItem>()
                .Select(item => string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text))).ToArray();
        }

        [Fact]
        public async Task Start_ShapesWindowFromBackground_PutsIconInTray_RequestsMonitorPage_FetchesDatabaseOverTls()
        {
            SaveOptions();
            HttpListener listener = new HttpListener();
            // The listener acts as the proxy on port 8799. It answers the first request with an
            // empty response and hands back the request's raw URL, which through a proxy is the
            // full address.
            listener.Prefixes.Add("http://*:8799/");
            listener.Start();
            Task<string> monitor = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.Close();
                return context.Request.RawUrl;
            });
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 8799);
            try
            {
                using (MainForm form = Start())
                {
                    // The corner point should fall in a cut-out part, and (250,170), the middle of
                    // the 500x340 client area, should stay inside the window.
                    Assert.False(form.Region.IsVisible(0, 0));
                    Assert.True(form.Region.IsVisible(250, 170));
                    Assert.True(Get<NotifyIcon>(form, "notifyIcon").Visible);
                }
                // The request is awaited only after the form is disposed, so the request must have
                // been sent during Start.
                Assert.Equal("http://www.updates.example/monitor/?op=update", await monitor);
            }
            finally
            {
                WebRequest.DefaultWebProxy = null;
                listener.Close();
            }

            // The site's database comes through the proxy as a CONNECT, so not in the clear.
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 8798);
            // A plain TCP listener reads just the first line the client sends. For an https
            // address reached through a proxy, that line is a CONNECT naming the host and port, so
            // the database is not fetched in the clear.
            proxy.Start();
            Task<string> request = Task.Run(() =>
            {
                using (TcpClient client = proxy.AcceptTcpClient())
                    return new StreamReader(client.GetStream()).ReadLine();
            });
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 8798);
            try
            {
                CRalroRix.db = SiteDb;
                // The test expects the CRalroRix constructor by itself to start the fetch.
                new CRalroRix();
                Assert.Equal("CONNECT updates.example:443 HTTP/1.1", await request);
            }
            finally
            {
                WebRequest.DefaultWebProxy = null;
                proxy.Stop();
            }
        }

        [Fact]
        public void UpdateCheck_ListsEachNewerProgram_OnlyFreewareWhenAsked()
        {
            SaveOptions(freeware: false);
            // Rows are sorted before comparison, so the order of the ListView does not matter.
            using (MainForm form = Start())
            {
                Assert.Equal(new[] {
                    "Mozilla Firefox|3.0.1|3.0.5|http://updates.example/download/firefox",
                    "VLC media player|0.9.4|0.9.8|http://updates.example/download/vlc",
                    "WinRAR|3.71|3.80|http://updates.example/download/winrar" }, Rows(form).OrderBy(row => row));
            }

            // With freeware on, the list is expected to shrink to the two freeware names.
            SaveOptions(freeware: true);
            using (MainForm form = Start())
            {
                Assert.Equal(new[] { "Mozilla Firefox", "VLC media player" }, Rows(form).Select(row => row.Split('|')[0]).OrderBy(name => name));
            }
        }

        [Fact]
        public void Statistics_ShowDatabaseVersionLastUpdateAndTotals()
        {
            SaveOptions();
            using (MainForm form = Start())
            {
                // The "\n" breaks match the format string in MainForm_Load.
                Assert.Equal("Database version 2.4.1 (2026-12-01)\nSoftware: 5\nDevelopers: 4", Get<Label>(form, "lb_statistics").Text);
            }
        }

        [Fact]
        public void Balloon_TellsVersionAndAddedCounts_23SecondsAfterStart()
        {
            SaveOptions();
            using (MainForm form = Start())
            {
                // Pumping for 24 s covers the expected 23 s delay with one second to spare.
                Pump(24000);
                Form balloon = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Visible && open.Text.Contains("updated to version"));
                Assert.NotNull(balloon);
                // InvokeRequired being false shows the balloon was made on the thread that runs
                // this message loop.
                Assert.False(balloon.InvokeRequired, "the balloon must be made on the UI thread, or it is never drawn");
                Assert.Equal("The software database has been successfully updated to version 2.4.1 (2026-12-01). "
                    + "The database contains 2 new software and 1 new developers. ", balloon.Text);
            }
        }

        [Fact]
        public void Promotions_ShowOneAfterAnother_BottomRightAtTheirOwnSize()
        {
            SaveOptions(promotions: true);
            using (MainForm form = Start())
            {
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // The expected timeline is: the first popup is visible at 10.5 s, hidden by 20.5
                // s, and visible again by 30.5 s with the second promotion's own size. Each popup
                // is placed in the bottom-right corner of the working area, for example 250x100 at
                // (Width-250, Height-100).
                Pump(10500);
                NotificationForm popup = Application.OpenForms.OfType<NotificationForm>().Single();
                Assert.True(popup.Visible);
                Assert.Equal(new Rectangle(area.Width - 250, area.Height - 100, 250, 100), popup.Bounds);
                Pump(10000);
                Assert.False(popup.Visible);
                Pump(10000);
                Assert.True(popup.Visible);
                Assert.Equal(new Rectangle(area.Width - 300, area.Height - 120, 300, 120), popup.Bounds);
                popup.Dispose();
            }
        }

        [Fact]
        public void Options_FirstRunSavesDefaults_DialogShowsThem_OkSavesChanges()
        {
            // The false argument means a missing key does not throw. With the key gone, the
            // CUpdateOption constructor is expected to write the defaults as the strings "True"
            // and "False".
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\RalrorixUpdateChecker", false);
            CUpdateOption options = new CUpdateOption();
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\RalrorixUpdateChecker\Options");
            Assert.Equal(new object[] { "True", "False", "True", "False" }, new[] { "op_run_at_startup", "op_close_if_no_updates",
                "op_display_promotions", "op_scan_for_freeware" }.Select(name => key.GetValue(name)));
            options.GetOptions();

            using (OptionsForm dialog = new OptionsForm())
            {
                dialog.SetOptions(options);
                dialog.Show();
                Assert.True(Get<CheckBox>(dialog, "ck_op_run_at_startup").Checked);
                Assert.False(Get<CheckBox>(dialog, "ck_op_close_if_no_updates").Checked);
                Assert.True(Get<CheckBox>(dialog, "ch_op_display_promotions").Checked);
                Get<CheckBox>(dialog, "ck_op_scan_for_freeware").Checked = true;
                Get<Button>(dialog, "bt_ok").PerformClick();
                // Pressing OK is expected to hide the dialog rather than close it.
                Assert.False(dialog.Visible);
            }
            // A fresh object read from the registry shows that the change was saved, not only held
            // in memory.
            CUpdateOption saved = new CUpdateOption();
            saved.GetOptions();
            Assert.True(saved.op_scan_for_freeware);
        }

        [Fact]
        public void RunAtStartup_OkRemovesOrWritesTheRunValue()
        {
            CUpdateOption options = SaveOptions();
            options.GetOptions();
            using (OptionsForm dialog = new OptionsForm())
            {
                dialog.SetOptions(options);
                dialog.Show();
                CheckBox runAtStartup = Get<CheckBox>(dialog, "ck_op_run_at_startup");
                runAtStartup.Checked = false;
                Get<Button>(dialog, "bt_ok").PerformClick();
                // Unchecking and pressing OK should remove the "RalroRix" value under Run;
                // checking it again should write the executable's path.
                Assert.Null(Registry.CurrentUser.OpenSubKey(RunKey).GetValue("RalroRix"));

                // The same dialog is shown again after OK hid it, so it must still be usable.
                dialog.Show();
                runAtStartup.Checked = true;
                Get<Button>(dialog, "bt_ok").PerformClick();
                Assert.Equal(Application.ExecutablePath, Registry.CurrentUser.OpenSubKey(RunKey).GetValue("RalroRix"));
            }
        }

        [Fact]
        public void CloseIfNoUpdates_EndsTheProgramOnlyWhenNothingIsNewer()
        {
            SaveOptions(closeIfNoUpdates: true);
            using (MainForm form = Start())
            {
                // The sample database has updates, so the option must not close the form.
                Assert.True(form.Visible);
            }

            string db = Path.GetTempFileName();
            // This database has statistics but no software entries, which gives zero updates. Load
            // then closes and disposes the form before Start returns.
            File.WriteAllText(db, "<db><statistics><version>1</version><lastupdate>today</lastupdate><numbers>"
                + "<softwares><total>0</total><added>0</added></softwares><developers><total>0</total><added>0</added></developers>"
                + "</numbers></statistics></db>");
            using (MainForm form = Start(db))
            {
                Assert.True(form.IsDisposed);
            }
            File.Delete(db);
        }

        [Fact]
        public void DatabaseUnreachable_WarnsTwice_ThenGoesOnWithAnEmptyList()
        {
            SaveOptions();
            int warnings = 0;
            // A WinForms timer ticks on this thread while Start pumps messages. Each tick closes
            // and counts every window titled "Error", and a missing file is expected to give
            // exactly two warnings.
            System.Windows.Forms.Timer dismiss = new System.Windows.Forms.Timer { Interval = 200 };
            dismiss.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(open => open.Text == "Error").ToList())
                {
                    warnings++;
                    open.Close();
                }
            };
            dismiss.Start();
            using (MainForm form = Start(Path.Combine(Stubs, "missing", "db.xml")))
            {
                dismiss.Stop();
                Assert.Equal(2, warnings);
                Assert.Empty(Rows(form));
                Assert.True(form.Visible);
                // No statistics could be read, so the label keeps its empty text.
                Assert.Equal("", Get<Label>(form, "lb_statistics").Text);
            }
        }

        [Fact]
        public void Tray_CloseHides_DoubleClickShows_MenuOpensOptionsAndExits()
        {
            SaveOptions();
            // The form is not wrapped in using because the Exit item disposes it at the end of the
            // test.
            MainForm form = Start();
            Get<Button>(form, "bt_close").PerformClick();
            Assert.False(form.Visible);

            NotifyIcon icon = Get<NotifyIcon>(form, "notifyIcon");
            // NotifyIcon has no public way to raise DoubleClick, so its protected OnDoubleClick is
            // invoked by reflection.
            typeof(NotifyIcon).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(icon, new object[] { EventArgs.Empty });
            Assert.True(form.Visible);

            Get<ToolStripMenuItem>(form, "mi_options").PerformClick();
            OptionsForm dialog = Get<OptionsForm>(form, "optionsForm");
            Assert.True(dialog.Visible);
            // The dialog is disposed so that it is not left open for later tests.
            dialog.Dispose();

            Get<ToolStripMenuItem>(form, "mi_exit").PerformClick();
            Assert.True(form.IsDisposed);
            // The FormClosed handler should have taken the icon out of the tray.
            Assert.False(icon.Visible);
        }

        [Fact]
        public void BitmapToRegion_BothFunctionsLeaveTheKeyColourOut()
        {
            using (Bitmap bitmap = new Bitmap(4, 2))
            {
                // In the 4x2 bitmap, column 1 and pixel (3,1) are magenta and the rest are black.
                // Both functions must leave exactly those three pixels out.
                for (int x = 0; x < 4; x++)
                    for (int y = 0; y < 2; y++)
                        bitmap.SetPixel(x, y, x == 1 || (x == 3 && y == 1) ? Color.Magenta : Color.Black);

                foreach (Region region in new[] { BitmapToRegion.getRegion(bitmap, Color.Magenta, 0), BitmapToRegion.getRegionFast(bitmap, Color.Magenta, 0) })
                {
                    Assert.False(region.IsVisible(1, 0));
                    Assert.False(region.IsVisible(1, 1));
                    Assert.False(region.IsVisible(3, 1));
                    Assert.True(region.IsVisible(0, 0));
                    Assert.True(region.IsVisible(2, 1));
                    Assert.True(region.IsVisible(3, 0));
                }
            }
        }

        [Fact]
        public void CompareVersion_IgnoresLettersAndTreatsUnreadableVersionsAsEqual()
        {
            // Expected results: 3.0.1 compared with 3.0.5 is lower; "v10.2 beta" read as 10.2 is
            // higher than 9.9; an unreadable version compares as equal.
            Assert.True(new CSoftwareRow("A", "3.0.1", "").CompareVersionTo("3.0.5") < 0);
            Assert.True(new CSoftwareRow("A", "v10.2 beta", "").CompareVersionTo("9.9") > 0);
            Assert.Equal(0, new CSoftwareRow("A", "unknown", "").CompareVersionTo("1.0"));
        }
    }
}
