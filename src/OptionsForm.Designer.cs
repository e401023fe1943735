namespace RalroRix
{
    partial class OptionsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gr_system_tray = new System.Windows.Forms.GroupBox();
            this.ch_op_display_promotions = new System.Windows.Forms.CheckBox();
            this.ck_op_close_if_no_updates = new System.Windows.Forms.CheckBox();
            this.ck_op_run_at_startup = new System.Windows.Forms.CheckBox();
            this.gr_result = new System.Windows.Forms.GroupBox();
            this.ck_op_scan_for_freeware = new System.Windows.Forms.CheckBox();
            this.bt_ok = new System.Windows.Forms.Button();
            this.gr_system_tray.SuspendLayout();
            this.gr_result.SuspendLayout();
            this.SuspendLayout();
            // 
            // gr_system_tray
            // 
            this.gr_system_tray.Controls.Add(this.ch_op_display_promotions);
            this.gr_system_tray.Controls.Add(this.ck_op_close_if_no_updates);
            this.gr_system_tray.Controls.Add(this.ck_op_run_at_startup);
            this.gr_system_tray.Location = new System.Drawing.Point(9, 12);
            this.gr_system_tray.Name = "gr_system_tray";
            this.gr_system_tray.Size = new System.Drawing.Size(299, 93);
            this.gr_system_tray.TabIndex = 0;
            this.gr_system_tray.TabStop = false;
            this.gr_system_tray.Text = "System Tray";
            // 
            // ch_op_display_promotions
            // 
            this.ch_op_display_promotions.AutoSize = true;
            this.ch_op_display_promotions.Location = new System.Drawing.Point(20, 65);
            this.ch_op_display_promotions.Name = "ch_op_display_promotions";
            this.ch_op_display_promotions.Size = new System.Drawing.Size(160, 17);
            this.ch_op_display_promotions.TabIndex = 3;
            this.ch_op_display_promotions.Text = "Display software promotions.";
            this.ch_op_display_promotions.UseVisualStyleBackColor = true;
            // 
            // ck_op_close_if_no_updates
            // 
            this.ck_op_close_if_no_updates.AutoSize = true;
            this.ck_op_close_if_no_updates.Location = new System.Drawing.Point(20, 42);
            this.ck_op_close_if_no_updates.Name = "ck_op_close_if_no_updates";
            this.ck_op_close_if_no_updates.Size = new System.Drawing.Size(208, 17);
            this.ck_op_close_if_no_updates.TabIndex = 2;
            this.ck_op_close_if_no_updates.Text = "Close program if no updates are found.";
            this.ck_op_close_if_no_updates.UseVisualStyleBackColor = true;
            // 
            // ck_op_run_at_startup
            // 
            this.ck_op_run_at_startup.AutoSize = true;
            this.ck_op_run_at_startup.Location = new System.Drawing.Point(20, 19);
            this.ck_op_run_at_startup.Name = "ck_op_run_at_startup";
            this.ck_op_run_at_startup.Size = new System.Drawing.Size(148, 17);
            this.ck_op_run_at_startup.TabIndex = 1;
            this.ck_op_run_at_startup.Text = "Run when Windows start.";
            this.ck_op_run_at_startup.UseVisualStyleBackColor = true;
            // 
            // gr_result
            // 
            this.gr_result.Controls.Add(this.ck_op_scan_for_freeware);
            this.gr_result.Location = new System.Drawing.Point(9, 111);
            this.gr_result.Name = "gr_result";
            this.gr_result.Size = new System.Drawing.Size(299, 52);
            this.gr_result.TabIndex = 1;
            this.gr_result.TabStop = false;
            this.gr_result.Text = "Result";
            // 
            // ck_op_scan_for_freeware
            // 
            this.ck_op_scan_for_freeware.AutoSize = true;
            this.ck_op_scan_for_freeware.Location = new System.Drawing.Point(20, 19);
            this.ck_op_scan_for_freeware.Name = "ck_op_scan_for_freeware";
            this.ck_op_scan_for_freeware.Size = new System.Drawing.Size(155, 17);
            this.ck_op_scan_for_freeware.TabIndex = 0;
            this.ck_op_scan_for_freeware.Text = "Scan only for free software.";
            this.ck_op_scan_for_freeware.UseVisualStyleBackColor = true;
            // 
            // bt_ok
            // 
            this.bt_ok.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_ok.Location = new System.Drawing.Point(236, 169);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.TabIndex = 3;
            this.bt_ok.Text = "&OK";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(316, 199);
            this.ControlBox = false;
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.gr_result);
            this.Controls.Add(this.gr_system_tray);
            this.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.gr_system_tray.ResumeLayout(false);
            this.gr_system_tray.PerformLayout();
            this.gr_result.ResumeLayout(false);
            this.gr_result.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gr_system_tray;
        private System.Windows.Forms.CheckBox ck_op_close_if_no_updates;
        private System.Windows.Forms.CheckBox ck_op_run_at_startup;
        private System.Windows.Forms.GroupBox gr_result;
        private System.Windows.Forms.CheckBox ck_op_scan_for_freeware;
        private System.Windows.Forms.CheckBox ch_op_display_promotions;
        private System.Windows.Forms.Button bt_ok;
    }
}
