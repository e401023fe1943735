/*
 * Shows promotions one after another in a borderless, topmost window at the bottom-right of the
 * primary screen's working area. A timer, set to 10 seconds in the designer, toggles between
 * showing and hiding. The promotions list must be assigned and non-empty before the first tick.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace RalroRix
{
    public partial class NotificationForm : Form
    {
        private int AdvertNumber;
        private bool IsDisplayed;

        public ArrayList promotions;

        public NotificationForm()
        {
            InitializeComponent();
            timer.Start();
            this.TopMost = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // On a hide tick the index moves on, until the last entry is reached. On the last
            // entry's hide tick the timer stops instead.
            if (IsDisplayed == true)
            {
                this.Hide();
                // With two promotions the ticks run: show 0, hide and advance to 1, show 1, then
                // hide and stop.
                if (AdvertNumber == promotions.Count - 1 )
                {
                    timer.Stop();
                }
                if (AdvertNumber < promotions.Count - 1)
                {
                    AdvertNumber++;
                }
            }
            else
            {
                CAdvertRow advert = (CAdvertRow)promotions[AdvertNumber];
                webBrowser.DocumentText = advert.code;
                // The window is sized to the advert first, so the corner position below uses the
                // new width and height.
                this.Width = advert.width;
                this.Height = advert.height; 
                int width, height;
                width = Screen.PrimaryScreen.WorkingArea.Right;
                height = Screen.PrimaryScreen.WorkingArea.Bottom;
                this.Left = width - this.Width;
                this.Top = height - this.Height;
                this.Show();
            }
            IsDisplayed = !IsDisplayed;
        }

        private void NotificationForm_Load(object sender, EventArgs e)
        {
            int width, height;
            width = Screen.PrimaryScreen.WorkingArea.Right;
            height = Screen.PrimaryScreen.WorkingArea.Bottom;
            this.Left = width - this.Width;
            this.Top = height - this.Height;
        }
    }
}
