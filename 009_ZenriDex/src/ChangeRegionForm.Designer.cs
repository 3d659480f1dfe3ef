namespace ZenriDex
{
    partial class ChangeRegionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelChangingRegions;
        private System.Windows.Forms.Label labelChangingRegions;
        public SplitContainerButtons splitContainerButtons;
        private System.Windows.Forms.Button btnLoadProfile;
        private System.Windows.Forms.Label labelMonitor;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnResetMonitor;
        private System.Windows.Forms.Button btnSaveProfile;
    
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeRegionForm));
            this.btnResetMonitor = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelChangingRegions = new System.Windows.Forms.Panel();
            this.btnSaveProfile = new System.Windows.Forms.Button();
            this.btnLoadProfile = new System.Windows.Forms.Button();
            this.labelChangingRegions = new System.Windows.Forms.Label();
            this.labelMonitor = new System.Windows.Forms.Label();
            this.splitContainerButtons = new ZenriDex.SplitContainerButtons();
            this.panelChangingRegions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnResetMonitor
            // 
            resources.ApplyResources(this.btnResetMonitor, "btnResetMonitor");
            this.btnResetMonitor.ImageList = this.imageList;
            this.btnResetMonitor.Name = "btnResetMonitor";
            this.btnResetMonitor.UseVisualStyleBackColor = true;
            this.btnResetMonitor.Click += new System.EventHandler(this.BtnResetClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "page.png");
            this.imageList.Images.SetKeyName(1, "folder_heart.png");
            this.imageList.Images.SetKeyName(2, "monitor.png");
            this.imageList.Images.SetKeyName(3, "add.png");
            // 
            // panelChangingRegions
            // 
            this.panelChangingRegions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelChangingRegions.Controls.Add(this.btnSaveProfile);
            this.panelChangingRegions.Controls.Add(this.btnLoadProfile);
            this.panelChangingRegions.Controls.Add(this.btnResetMonitor);
            this.panelChangingRegions.Controls.Add(this.labelChangingRegions);
            resources.ApplyResources(this.panelChangingRegions, "panelChangingRegions");
            this.panelChangingRegions.Name = "panelChangingRegions";
            // 
            // btnSaveProfile
            // 
            resources.ApplyResources(this.btnSaveProfile, "btnSaveProfile");
            this.btnSaveProfile.ImageList = this.imageList;
            this.btnSaveProfile.Name = "btnSaveProfile";
            this.btnSaveProfile.UseVisualStyleBackColor = true;
            this.btnSaveProfile.Click += new System.EventHandler(this.BtnSaveProfileClick);
            // 
            // btnLoadProfile
            // 
            resources.ApplyResources(this.btnLoadProfile, "btnLoadProfile");
            this.btnLoadProfile.ImageList = this.imageList;
            this.btnLoadProfile.Name = "btnLoadProfile";
            this.btnLoadProfile.UseVisualStyleBackColor = true;
            this.btnLoadProfile.Click += new System.EventHandler(this.BtnProfileClick);
            // 
            // labelChangingRegions
            // 
            this.labelChangingRegions.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.labelChangingRegions, "labelChangingRegions");
            this.labelChangingRegions.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelChangingRegions.Name = "labelChangingRegions";
            // 
            // labelMonitor
            // 
            resources.ApplyResources(this.labelMonitor, "labelMonitor");
            this.labelMonitor.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelMonitor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMonitor.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelMonitor.ImageList = this.imageList;
            this.labelMonitor.Name = "labelMonitor";
            // 
            // splitContainerButtons
            // 
            resources.ApplyResources(this.splitContainerButtons, "splitContainerButtons");
            this.splitContainerButtons.IsSplit = false;
            this.splitContainerButtons.Name = "splitContainerButtons";
            this.splitContainerButtons.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitContainerButtons.ParentSplit = null;
            this.splitContainerButtons.Screen = null;
            this.splitContainerButtons.SplitDistance = 0.5;
            // 
            // ChangeRegionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelMonitor);
            this.Controls.Add(this.panelChangingRegions);
            this.Controls.Add(this.splitContainerButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ChangeRegionForm";
            this.Opacity = 0.95;
            this.ShowInTaskbar = false;
            this.panelChangingRegions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
