namespace ZenriDex.Licensing
{
	partial class LicenseForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
			this.btnValidate = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.labelActivation = new System.Windows.Forms.Label();
			this.pictureBoxVerified = new System.Windows.Forms.PictureBox();
			this.textBoxSerial = new System.Windows.Forms.TextBox();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.labelProductKey = new System.Windows.Forms.Label();
			this.labelEmail = new System.Windows.Forms.Label();
			this.labelEnterInformation = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxVerified)).BeginInit();
			this.SuspendLayout();
			// 
			// btnValidate
			// 
			resources.ApplyResources(this.btnValidate, "btnValidate");
			this.btnValidate.Name = "btnValidate";
			this.btnValidate.UseVisualStyleBackColor = true;
			this.btnValidate.Click += new System.EventHandler(this.ButtonValidateClick);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// labelActivation
			// 
			resources.ApplyResources(this.labelActivation, "labelActivation");
			this.labelActivation.Name = "labelActivation";
			// 
			// pictureBoxVerified
			// 
			resources.ApplyResources(this.pictureBoxVerified, "pictureBoxVerified");
			this.pictureBoxVerified.Name = "pictureBoxVerified";
			this.pictureBoxVerified.TabStop = false;
			// 
			// textBoxSerial
			// 
			resources.ApplyResources(this.textBoxSerial, "textBoxSerial");
			this.textBoxSerial.Name = "textBoxSerial";
			this.textBoxSerial.TextChanged += new System.EventHandler(this.TextBoxSerialTextChanged);
			// 
			// textBoxEmail
			// 
			resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.TextChanged += new System.EventHandler(this.TextBoxSerialTextChanged);
			// 
			// labelProductKey
			// 
			resources.ApplyResources(this.labelProductKey, "labelProductKey");
			this.labelProductKey.Name = "labelProductKey";
			// 
			// labelEmail
			// 
			resources.ApplyResources(this.labelEmail, "labelEmail");
			this.labelEmail.Name = "labelEmail";
			// 
			// labelEnterInformation
			// 
			resources.ApplyResources(this.labelEnterInformation, "labelEnterInformation");
			this.labelEnterInformation.Name = "labelEnterInformation";
			// 
			// LicenseForm
			// 
			this.AcceptButton = this.btnValidate;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ControlBox = false;
			this.Controls.Add(this.labelActivation);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnValidate);
			this.Controls.Add(this.pictureBoxVerified);
			this.Controls.Add(this.textBoxEmail);
			this.Controls.Add(this.textBoxSerial);
			this.Controls.Add(this.labelProductKey);
			this.Controls.Add(this.labelEmail);
			this.Controls.Add(this.labelEnterInformation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseForm";
			this.Load += new System.EventHandler(this.LicenseFormLoad);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxVerified)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Label labelActivation;
		private System.Windows.Forms.PictureBox pictureBoxVerified;
		private System.Windows.Forms.TextBox textBoxSerial;
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Label labelProductKey;
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.Label labelEnterInformation;
		private System.Windows.Forms.Button btnValidate;
		private System.Windows.Forms.Button btnCancel;
	}
}
