using System;
using System.Windows.Forms;

namespace ZenriDex
{
	/// <summary>
	/// group of buttons for splitting buttons
	/// </summary>
	public partial class ButtonGroup : UserControl
	{
		private SplitContainerButtons _owner;

		/// <summary>gets or sets whether the region can be removed. It cannot be removed if it is the only region</summary>
		public bool CanRemove { get { return btnRemove.Enabled; } set { btnRemove.Enabled = value; } }

		/// <summary>constructor</summary>
		/// <param name="owner">The owner floating container</param>
		public ButtonGroup(SplitContainerButtons owner)
		{
			InitializeComponent();
			_owner = owner;
		}

		/// <summary>handles the click event of the btnSplitVertical control</summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data</param>
		private void BtnSplitVerticalClick(object sender, EventArgs e)
		{
            // After Closing clears the owner, a split click throws here and is ignored, so a click
            // that arrives while the container is closing does nothing.
            try
            {
                _owner.Split(Orientation.Vertical);
            }
            catch (NullReferenceException)
            {
            }
		}

		/// <summary>handles the click event of the btnSplitHorizontal control</summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data</param>
		private void BtnSplitHorizontalClick(object sender, EventArgs e)
		{
            try
            {
                _owner.Split(Orientation.Horizontal);
            }
            catch (NullReferenceException)
            {
            }
		}
	    
		/// <summary>handles the click event of the btnRemove control</summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data</param>
		private void BtnRemoveClick(object sender, EventArgs e)
		{
			// The same rule as for the split buttons: once Closing has run, remove clicks are
			// skipped.
			if (_owner != null)
			{
				_owner.Join();
			}
		}

	    /// <summary>
	    /// Call this only while the owner is set, because it reads _owner directly. Each split
	    /// button is enabled from the owner's answer for its own orientation.
	    /// </summary>
	    public void UpdateCanSplit()
	    {
            btnSplitVertical.Enabled = _owner.CanSplit(Orientation.Vertical);
            btnSplitHorizontal.Enabled = _owner.CanSplit(Orientation.Horizontal);
        }

	    /// <summary>releases the owner container</summary>
	    public void Closing()
	    {
	        // This makes every later click a no-op.
	        _owner = null;
	    }

	    /// <summary>handles the Resize event of the ButtonGroup control</summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data</param>
		private void ButtonGroupResize(object sender, EventArgs e)
		{
			// This shows the control's pixel size; for example, a group 640 wide and 480 high
			// reads "640x480".
			labelSize.Text = String.Format("{0}x{1}", Width, Height);
		}
	}
}
