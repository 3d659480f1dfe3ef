/*
 * Shows a fixed-size dialog with the changelog of an available update and three answers. Each
 * button closes the form with its own DialogResult: OK for download, Cancel for abort and Retry
 * for remind. Setting UpdateData copies the changelog into a read-only rich text box. Layout and
 * texts come from the form's resources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenriDex.Update
{
    /// <summary>
    /// This form is shown when an update is available.
    /// </summary>
    public class UpdateAvailableForm : Form
    {
        /// <summary>
        /// Holds the last value given to UpdateData and stays null until the setter first runs.
        /// </summary>
        private UpdateResult _updateResult;
        private IContainer components;
        private Panel panelHeading;
        private PictureBox pictureBoxLogo;
        private Label labelUpdateAvailable;
        private Label labelNewVersion;
        private RichTextBox textBoxChangelog;
        private Label labelChanges;
        private Button btnDownload;
        private Button btnAbort;
        private Button btnRemind;

        /// <summary>
        /// Creates a new instance of the <see cref="UpdateAvailableForm"/> class.
        /// </summary>
        public UpdateAvailableForm()
        {
            //Register RightToLeft compatibility
            RightToLeftExtensions.EnableRightToLeftForRightToLeftCultures(this);
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the update data for the update form.
        /// </summary>
        public UpdateResult UpdateData
        {
            get
            {
                return _updateResult;
            }
            set
            {
                // A null value raises ArgumentException and leaves both the stored result and the
                // changelog text unchanged.
                if (value == null)
                    throw new ArgumentException("UpdateResult was null", "value");

                _updateResult = value;
                // The constructor has already run InitializeComponent, so the text box exists when
                // the setter assigns its text.
                textBoxChangelog.Text = _updateResult.Changelog;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter presses Download and Escape presses Abort, through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(UpdateAvailableForm));
            this.panelHeading = new Panel();
            this.pictureBoxLogo = new PictureBox();
            this.labelUpdateAvailable = new Label();
            this.labelNewVersion = new Label();
            this.textBoxChangelog = new RichTextBox();
            this.labelChanges = new Label();
            this.btnDownload = new Button();
            this.btnAbort = new Button();
            this.btnRemind = new Button();
            this.panelHeading.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeading
            // 
            this.panelHeading.BackColor = Color.FromArgb(247, 247, 247);
            this.panelHeading.Controls.Add(this.pictureBoxLogo);
            resources.ApplyResources(this.panelHeading, "panelHeading");
            this.panelHeading.Name = "panelHeading";
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.BackColor = Color.FromArgb(247, 247, 247);
            this.pictureBoxLogo.Image = Properties.Resources.Logo;
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelUpdateAvailable
            // 
            resources.ApplyResources(this.labelUpdateAvailable, "labelUpdateAvailable");
            this.labelUpdateAvailable.BackColor = Color.FromArgb(247, 247, 247);
            this.labelUpdateAvailable.ForeColor = Color.Black;
            this.labelUpdateAvailable.Name = "labelUpdateAvailable";
            // 
            // labelNewVersion
            // 
            resources.ApplyResources(this.labelNewVersion, "labelNewVersion");
            this.labelNewVersion.Name = "labelNewVersion";
            // 
            // textBoxChangelog
            // 
            resources.ApplyResources(this.textBoxChangelog, "textBoxChangelog");
            this.textBoxChangelog.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxChangelog.Name = "textBoxChangelog";
            this.textBoxChangelog.ReadOnly = true;
            // 
            // labelChanges
            // 
            resources.ApplyResources(this.labelChanges, "labelChanges");
            this.labelChanges.Name = "labelChanges";
            // 
            // btnDownload
            // 
            resources.ApplyResources(this.btnDownload, "btnDownload");
            this.btnDownload.DialogResult = DialogResult.OK;
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.UseVisualStyleBackColor = true;
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.DialogResult = DialogResult.Cancel;
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.UseVisualStyleBackColor = true;
            // 
            // btnRemind
            // 
            resources.ApplyResources(this.btnRemind, "btnRemind");
            this.btnRemind.DialogResult = DialogResult.Retry;
            this.btnRemind.Name = "btnRemind";
            this.btnRemind.UseVisualStyleBackColor = true;
            // 
            // UpdateAvailableForm
            // 
            this.AcceptButton = this.btnDownload;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnAbort;
            this.Controls.Add(this.labelUpdateAvailable);
            this.Controls.Add(this.btnRemind);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.labelChanges);
            this.Controls.Add(this.textBoxChangelog);
            this.Controls.Add(this.labelNewVersion);
            this.Controls.Add(this.panelHeading);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateAvailableForm";
            this.panelHeading.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
