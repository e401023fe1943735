/*
 * The main window is a borderless form cut to the shape of its background picture. On load it
 * reads the saved options, reads the software database, lists each program that has a newer
 * version and shows the database statistics. Close only hides the window; the tray icon's
 * double-click shows it again, and the tray's Exit item closes it. One OptionsForm instance lives
 * as long as the form, and both the Options button and the tray menu show that same dialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RalroRix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Stays null until MainForm_Load fills it.
        /// </summary>
        private CUpdateOption options;
        private OptionsForm optionsForm = new OptionsForm();

        public MainForm()
        {
            InitializeComponent();
            // The background bitmap is read from a resource next to MainForm's type. It must be
            // set here, before Load, because MainForm_Load cuts the window's shape from this same
            // bitmap.
            this.BackgroundImage = new Bitmap(typeof(MainForm), "background.png");
            this.notifyIcon.Icon = this.Icon;
            this.notifyIcon.Visible = true;
        }

        /// <summary>
        /// Shapes the window, then loads the options, the database and the updates. With no updates
        /// and "Close program if no updates are found." on, the program ends here.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Magenta pixels are left out of the region, so they become see-through holes in the
            // borderless window.
            this.Region = BitmapToRegion.getRegionFast((Bitmap)this.BackgroundImage, Color.Magenta, 0);

            this.options = new CUpdateOption();
            this.options.GetOptions();
            this.optionsForm.SetOptions(this.options);

            new CUserMonitor();

            CRalroRix ralrorix = new CRalroRix();
            CUpdateStatistics statistics = ralrorix.GetStatistics();

            // When the freeware option is on, the query is narrowed to "freeware"; otherwise an
            // empty filter is passed.
            ArrayList updates = new CUpdateChecker().GetSoftwareUpdates(ralrorix.GetSoftware(this.options.op_scan_for_freeware ? "freeware" : ""));
            foreach (CSoftwareRow row in updates)
            {
                this.lv_updates.Items.Add(new ListViewItem(new string[] { row.name, row.version_old, row.version, row.link_download }));
            }

            // This check runs before the statistics and the promotions, so a form that closes here
            // sets up neither of them.
            if (updates.Count == 0 && this.options.op_close_if_no_updates)
            {
                this.Close();
                return;
            }

            // When statistics is null, the label keeps its empty text.
            if (statistics != null)
            {
                this.lb_statistics.Text = string.Format("Database version {0} ({1})\nSoftware: {2}\nDevelopers: {3}",
                    statistics.version, statistics.lastupdate, statistics.softwares.total, statistics.developers.total);
                new CUpdateDatabase(this.notifyIcon, statistics);
            }

            ArrayList promotions = ralrorix.GetPromotions();
            if (this.options.op_display_promotions && promotions.Count > 0)
            {
                NotificationForm notification = new NotificationForm();
                notification.promotions = promotions;
            }
        }

        private void options_Click(object sender, EventArgs e)
        {
            this.optionsForm.Show();
        }

        private void bt_close_Click(object sender, EventArgs e)
        {
            // This hides the window without ending the program, so the tray icon stays.
            this.Hide();
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
        }

        private void mi_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Takes the icon out of the tray before the program ends; under Mono an icon left there can
        /// keep the ending process waiting.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.notifyIcon.Visible = false;
        }
    }
}
