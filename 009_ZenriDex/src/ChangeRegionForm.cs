using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace ZenriDex
{
	/// <summary>
	/// form for changing regions
	/// </summary>
	public partial class ChangeRegionForm : Form
	{
        public ChangeRegionForm(Screen screen)
        {
            RightToLeftExtensions.EnableRightToLeftForRightToLeftCultures(this);
            InitializeComponent();
            // Screen must be set before ResizeForm, which reads its working area.
            splitContainerButtons.Screen = screen;
            ResizeForm();
            // This keeps the digits after DISPLAY, so "\\.\DISPLAY2" shows "2". A device name that
            // does not match leaves the label empty.
            labelMonitor.Text = Regex.Match(screen.DeviceName, @"^\\\\.\\DISPLAY(\d+)").Groups[1].Value;
        }

        public ICollection<Rectangle> Rectangles {
            get { return splitContainerButtons.Rectangles; }
        }

        private void ResizeForm()
        {
            // The form covers the monitor's working area rather than its full bounds.
            var rect = Screen.GetWorkingArea(splitContainerButtons.Screen.WorkingArea);
            Left = rect.Left;
		    Top = rect.Top;
		    Width = rect.Width;
		    Height = rect.Height;
		}
		
		public void Reset()
		{
            // Only a split container has a Child1 to join; an unsplit one is already a single
            // region.
            if (splitContainerButtons.IsSplit) {
                ((SplitContainerButtons)splitContainerButtons.Child1).Join();
            }
		}

		/// <summary>handles the click event of the btnReset control</summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data</param>
		private void BtnResetClick(object sender, EventArgs e)
		{
			Reset();
		}

		/// <summary>handles the click event of the btnProfile control</summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data</param>
		private void BtnProfileClick(object sender, EventArgs e)
		{
			using (var form = new ProfileForm(splitContainerButtons, false))
			{
				form.ShowDialog();
				// Loading needs DialogResult.Yes from the profile form, while saving checks for
				// OK.
				if (form.DialogResult == DialogResult.Yes)
				{
					var profile = form.SelectedProfile;
					if (profile != null)
					{
						// Layout is suspended so the join and the rebuild are laid out once when
						// it resumes.
						splitContainerButtons.SuspendLayout();
						splitContainerButtons.Join();
						// The profile is saved to XML and only its first Region element is loaded
						// into the container.
						SplitterSerializer.TraverseLoad((XmlElement)profile.Save().DocumentElement.GetElementsByTagName("Region")[0], splitContainerButtons);
						splitContainerButtons.ResumeLayout();
					}
				}
			}
		}

		/// <summary>handles the click event of the btnSaveProfile control</summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data</param>
		private void BtnSaveProfileClick(object sender, EventArgs e)
		{
			using (var form = new ProfileForm(splitContainerButtons, true))
			{
				form.ShowDialog();
				// A null or empty profile name saves nothing.
				if (form.DialogResult == DialogResult.OK && !String.IsNullOrEmpty(form.ProfileName))
				{
					ProfileManager.AddUserProfile(form.ProfileName, splitContainerButtons);
				}
			}
		}
    }
}
