/*
 * Edits percentage-announcement settings: the track bar sets the interval in 5% steps, and a check
 * box with a sound list adds a sound at 50%. The check-state handlers keep half-way play on only
 * while percentage announcements are on. SetControlValues loads settings into the controls, and
 * Settings reads a new snapshot back out.
 */
using System;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.AnnouncementServices;

namespace Marathon.Mobile.Presentation.UserControls
{
	public partial class PercentageAnnouncementControl : UserControl
	{
		public PercentageAnnouncementControl ()
		{
			InitializeComponent();
			PopulateSoundDropdown();
			InitializeLocalization();

			tbPercentage.ValueChanged += trackBar_ValueChanged;
			cbxPercentageAnnouncement.CheckStateChanged += cbxPercentageAnnouncement_CheckStateChanged;
			cbxPlayHalfWay.CheckStateChanged += cbxPlayHalfWay_CheckStateChanged;
		}


		private void InitializeLocalization()
		{
			cbxPlayHalfWay.Text = MiscFormResources.AnnouncementPercentHalfWay;
			cbxPercentageAnnouncement.Text = MiscFormResources.AnnouncementPercentage;
		}

		void cbxPlayHalfWay_CheckStateChanged(object sender, EventArgs e)
		{
			if (cbxPlayHalfWay.Checked && !cbxPercentageAnnouncement.Checked)
			{
				cbxPercentageAnnouncement.Checked = true;
			}
		}

		void cbxPercentageAnnouncement_CheckStateChanged(object sender, EventArgs e)
		{
			if (!cbxPercentageAnnouncement.Checked && cbxPlayHalfWay.Checked)
			{
				cbxPlayHalfWay.Checked = false;
			}
		}

		public void SetControlValues(PercentageAnnouncementSettings set)
		{
			// Half-way is set before Enabled, so PlayOnHalfWay true with Enabled false ends with
			// both unchecked, because unchecking the percentage box clears half-way.
			ddlPlayHalfWay.SelectedItem = set.HalfWaySound;
			cbxPlayHalfWay.Checked =  set.PlayOnHalfWay;
			Percentage = set.PercentageInterval;
			cbxPercentageAnnouncement.Checked = set.Enabled;
			// Refreshes the label directly, since assigning an unchanged track bar value raises no
			// ValueChanged.
			trackBar_ValueChanged(this, EventArgs.Empty);

		    // Subscribed after SelectedItem is set, so loading values plays no sound; later
		    // selections play the chosen sound as a preview.
		    ddlPlayHalfWay.SelectedIndexChanged += new EventHandler(ddlPlayHalfWay_SelectedIndexChanged);
		}

		private void PopulateSoundDropdown()
		{
			foreach (var sound in AnnouncementForm.GetAvailableSounds())
			{
				ddlPlayHalfWay.Items.Add(sound);
			}
		}

        void ddlPlayHalfWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox source = sender as ComboBox;
            if (null != source)
            {
                AnnouncementServiceManager.PlayWindowsSound(Convert.ToString(source.SelectedItem));
            }
        }

        private void trackBar_ValueChanged(object sender, EventArgs e)
		{
			lblAnnounceEvery.Text = String.Format(MiscFormResources.AnnouncementPercentAnnEvery, Percentage);
		}

		private int Percentage
		{
			get { return tbPercentage.Value * 5; }
			set
			{
				// Steps are 5%, so 1..20 gives 5..100%. Integer division truncates: 37 gives step
				// 7 (35%), and values below 5 or above 104 leave the track bar unchanged.
				int percentage = value / 5;
				if (percentage >= tbPercentage.Minimum && percentage <= tbPercentage.Maximum)
					tbPercentage.Value = percentage;
			}
		}

		public PercentageAnnouncementSettings Settings
		{
			get { return new PercentageAnnouncementSettings {
				Enabled = cbxPercentageAnnouncement.Checked,
				PercentageInterval = Percentage,
				PlayOnHalfWay = cbxPlayHalfWay.Checked,
				HalfWaySound = Convert.ToString(ddlPlayHalfWay.SelectedItem) };
			}
		}

		public bool Selected
		{
			// Write-only; false also clears half-way play through the check-state handler.
			set { cbxPercentageAnnouncement.Checked = value; }
		}

	}
}
