namespace RalroRix
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            this.lb_statistics = new System.Windows.Forms.Label();
            this.lv_updates = new System.Windows.Forms.ListView();
            this.ch_software = new System.Windows.Forms.ColumnHeader();
            this.ch_installed = new System.Windows.Forms.ColumnHeader();
            this.ch_available = new System.Windows.Forms.ColumnHeader();
            this.ch_download = new System.Windows.Forms.ColumnHeader();
            this.bt_options = new System.Windows.Forms.Button();
            this.bt_close = new System.Windows.Forms.Button();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cm_tray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_options = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_tray.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_statistics
            // 
            this.lb_statistics.BackColor = System.Drawing.Color.Transparent;
            this.lb_statistics.Location = new System.Drawing.Point(20, 20);
            this.lb_statistics.Name = "lb_statistics";
            this.lb_statistics.Size = new System.Drawing.Size(460, 52);
            this.lb_statistics.TabIndex = 0;
            // 
            // lv_updates
            // 
            this.lv_updates.BackColor = System.Drawing.Color.Black;
            this.lv_updates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_software,
            this.ch_installed,
            this.ch_available,
            this.ch_download});
            this.lv_updates.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lv_updates.FullRowSelect = true;
            this.lv_updates.Location = new System.Drawing.Point(20, 80);
            this.lv_updates.Name = "lv_updates";
            this.lv_updates.Size = new System.Drawing.Size(460, 200);
            this.lv_updates.TabIndex = 1;
            this.lv_updates.UseCompatibleStateImageBehavior = false;
            this.lv_updates.View = System.Windows.Forms.View.Details;
            // 
            // ch_software
            // 
            this.ch_software.Text = "Software";
            this.ch_software.Width = 130;
            // 
            // ch_installed
            // 
            this.ch_installed.Text = "Installed";
            this.ch_installed.Width = 70;
            // 
            // ch_available
            // 
            this.ch_available.Text = "Available";
            this.ch_available.Width = 70;
            // 
            // ch_download
            // 
            this.ch_download.Text = "Download";
            this.ch_download.Width = 185;
            // 
            // bt_options
            // 
            this.bt_options.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_options.Location = new System.Drawing.Point(324, 296);
            this.bt_options.Name = "bt_options";
            this.bt_options.Size = new System.Drawing.Size(75, 23);
            this.bt_options.TabIndex = 2;
            this.bt_options.Text = "Options";
            this.bt_options.UseVisualStyleBackColor = true;
            this.bt_options.Click += new System.EventHandler(this.options_Click);
            // 
            // bt_close
            // 
            this.bt_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_close.Location = new System.Drawing.Point(405, 296);
            this.bt_close.Name = "bt_close";
            this.bt_close.Size = new System.Drawing.Size(75, 23);
            this.bt_close.TabIndex = 3;
            this.bt_close.Text = "Close";
            this.bt_close.UseVisualStyleBackColor = true;
            this.bt_close.Click += new System.EventHandler(this.bt_close_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.cm_tray;
            this.notifyIcon.Text = "RalroRix";
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // cm_tray
            // 
            this.cm_tray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_options,
            this.mi_exit});
            this.cm_tray.Name = "cm_tray";
            this.cm_tray.Size = new System.Drawing.Size(117, 48);
            // 
            // mi_options
            // 
            this.mi_options.Name = "mi_options";
            this.mi_options.Size = new System.Drawing.Size(116, 22);
            this.mi_options.Text = "Options";
            this.mi_options.Click += new System.EventHandler(this.options_Click);
            // 
            // mi_exit
            // 
            this.mi_exit.Name = "mi_exit";
            this.mi_exit.Size = new System.Drawing.Size(116, 22);
            this.mi_exit.Text = "Exit";
            this.mi_exit.Click += new System.EventHandler(this.mi_exit_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(500, 340);
            this.Controls.Add(this.bt_close);
            this.Controls.Add(this.bt_options);
            this.Controls.Add(this.lv_updates);
            this.Controls.Add(this.lb_statistics);
            this.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RalroRix";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.cm_tray.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lb_statistics;
        private System.Windows.Forms.ListView lv_updates;
        private System.Windows.Forms.ColumnHeader ch_software;
        private System.Windows.Forms.ColumnHeader ch_installed;
        private System.Windows.Forms.ColumnHeader ch_available;
        private System.Windows.Forms.ColumnHeader ch_download;
        private System.Windows.Forms.Button bt_options;
        private System.Windows.Forms.Button bt_close;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip cm_tray;
        private System.Windows.Forms.ToolStripMenuItem mi_options;
        private System.Windows.Forms.ToolStripMenuItem mi_exit;
    }
}
