/*
 * Edits four boolean options through checkboxes. The CUpdateOption object has to be handed in
 * through SetOptions before the form loads. On load the form reloads that object and copies its
 * values into the boxes. OK writes them back, saves and hides the form.
 */
using System;
using System.Windows.Forms;

namespace RalroRix
{
    public partial class OptionsForm : Form
    {
        private CUpdateOption options;

        public OptionsForm()
        {
            InitializeComponent();
            this.TopMost = true;
        }

        /// <summary>
        /// The fields are copied before SaveOptions so the saved state matches the checkboxes.
        /// </summary>
        private void bt_ok_Click(object sender, EventArgs e)
        {
            this.options.op_run_at_startup = this.ck_op_run_at_startup.Checked;
            this.options.op_close_if_no_updates = this.ck_op_close_if_no_updates.Checked;
            this.options.op_display_promotions = this.ch_op_display_promotions.Checked;
            this.options.op_scan_for_freeware = this.ck_op_scan_for_freeware.Checked;

            this.options.SaveOptions();

            this.Hide();
        }

        /// <summary>
        /// GetOptions runs first so the boxes show the stored values, not stale fields.
        /// </summary>
        private void OptionsForm_Load(object sender, EventArgs e)
        {
            this.options.GetOptions();
            this.ck_op_run_at_startup.Checked = this.options.op_run_at_startup;
            this.ck_op_close_if_no_updates.Checked = this.options.op_close_if_no_updates;
            this.ch_op_display_promotions.Checked = this.options.op_display_promotions;
            this.ck_op_scan_for_freeware.Checked = this.options.op_scan_for_freeware;
        }

        /// <summary>
        /// Takes an object and casts it, so anything other than a CUpdateOption throws here.
        /// </summary>
        public void SetOptions(object options)
        {
            this.options = (CUpdateOption)options;
        }
    }
}
