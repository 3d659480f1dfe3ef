namespace ZenriDex
{
    /// <summary>
    /// group of buttons for splitting buttons
    /// </summary>
    partial class ButtonGroup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSplitHorizontal;
        private System.Windows.Forms.Button btnSplitVertical;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.Label labelApproximateSize;
    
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonGroup));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelApproximateSize = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnSplitHorizontal = new System.Windows.Forms.Button();
            this.btnSplitVertical = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelSize);
            this.panel1.Controls.Add(this.labelApproximateSize);
            this.panel1.Controls.Add(this.btnRemove);
            this.panel1.Controls.Add(this.btnSplitHorizontal);
            this.panel1.Controls.Add(this.btnSplitVertical);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelSize
            // 
            resources.ApplyResources(this.labelSize, "labelSize");
            this.labelSize.Name = "labelSize";
            // 
            // labelApproximateSize
            // 
            resources.ApplyResources(this.labelApproximateSize, "labelApproximateSize");
            this.labelApproximateSize.Name = "labelApproximateSize";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.ImageList = this.imageList;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.BtnRemoveClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "application_split.png");
            this.imageList.Images.SetKeyName(1, "application_split_vertical.png");
            this.imageList.Images.SetKeyName(2, "arrow_join.png");
            // 
            // btnSplitHorizontal
            // 
            resources.ApplyResources(this.btnSplitHorizontal, "btnSplitHorizontal");
            this.btnSplitHorizontal.ImageList = this.imageList;
            this.btnSplitHorizontal.Name = "btnSplitHorizontal";
            this.btnSplitHorizontal.UseVisualStyleBackColor = true;
            this.btnSplitHorizontal.Click += new System.EventHandler(this.BtnSplitHorizontalClick);
            // 
            // btnSplitVertical
            // 
            resources.ApplyResources(this.btnSplitVertical, "btnSplitVertical");
            this.btnSplitVertical.ImageList = this.imageList;
            this.btnSplitVertical.Name = "btnSplitVertical";
            this.btnSplitVertical.UseVisualStyleBackColor = true;
            this.btnSplitVertical.Click += new System.EventHandler(this.BtnSplitVerticalClick);
            // 
            // ButtonGroup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ButtonGroup";
            this.Resize += new System.EventHandler(this.ButtonGroupResize);
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
