/*
 * Dialog where the user enters an email and serial to activate the product. Editing either box
 * reruns a local integrity check that shows the verified picture and enables Validate. Clicking
 * Validate asks LicenseValidator for a verdict for this product version. On success it stores the
 * email and serial in UserSettings and sets DialogResult to OK; otherwise it shows a matching
 * error message and sets Cancel. On load the boxes are prefilled from the saved settings.
 */
using System;
using System.Windows.Forms;
using ZenriDex.Resources;
using It = ZenriDex.DTO.LicenseResult;

namespace ZenriDex.Licensing
{
  public partial class LicenseForm : Form
  {
    private readonly LicenseValidator _licenseValidator;

    #region Public

    public LicenseForm()
    {
      RightToLeftExtensions.EnableRightToLeftForRightToLeftCultures(this);

      InitializeComponent();
      _licenseValidator = LicenseValidator.Get();
    }

    #endregion

    #region Events

    /// <summary>
    /// The designer wires both boxes to this handler, so the check always sees the current pair of
    /// trimmed values, and Validate stays disabled until the pair passes.
    /// </summary>
    private void TextBoxSerialTextChanged(object sender, EventArgs e)
    {
      pictureBoxVerified.Visible = _licenseValidator.CheckSerialIntegrity(textBoxSerial.Text.Trim(), textBoxEmail.Text.Trim());
      btnValidate.Enabled = pictureBoxVerified.Visible;
    }

    private void ButtonValidateClick(object sender, EventArgs e)
    {
      // Disable multiple clicks
      btnValidate.Enabled = false;
      textBoxEmail.Enabled = false;
      textBoxSerial.Enabled = false;

      // Any exception thrown by the validation call or the settings save lands in the catch and is
      // reported with the could-not-contact message.
      try
      {
        var email = textBoxEmail.Text.Trim();
        var userserial = textBoxSerial.Text.Trim();

        var result = _licenseValidator.Validate(userserial, email, Application.ProductVersion);

        switch (result.ReturnCode)
        {
          case It.NORMAL_RETURN:

            // Only a normal return persists the values, and the stored pair is what
            // RevokedLicenseChecker later revalidates.
            var settings = UserSettings.Instance;
            settings.RegisteredTo = email; // Registered user name
            settings.RegisteredSerial = userserial;
            settings.Save();

            MessageBox.Show(CommonResources.msgBoxValidationSuccessText, CommonResources.msgBoxValidationSuccessTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult closes the form when it was shown with ShowDialog; the controls
            // are still re-enabled below whatever the outcome.
            DialogResult = DialogResult.OK;
            break;

          case It.ERROR_ACTIVATION_REVOKED: // Revoked
            MessageBox.Show(CommonResources.msgBoxRevokedText, CommonResources.msgBoxRevokedTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.Cancel;
            break;

          case It.ERROR_VERSION_NOT_ALLOWED:
            MessageBox.Show(CommonResources.msgBoxNeedsUpgradeText, CommonResources.msgBoxNeedsUpgradeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.Cancel;
            break;

          default:
            MessageBox.Show(CommonResources.msgBoxUnknownErrorText, CommonResources.msgBoxUnknownErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.Cancel;
            break;
        }

      }
      catch (Exception)
      {
        MessageBox.Show(CommonResources.msgBoxCouldNotContactText, CommonResources.msgBoxCouldNotContactTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        DialogResult = DialogResult.Cancel;
      }

      // Enable controls
      btnValidate.Enabled = true;
      textBoxEmail.Enabled = true;
      textBoxSerial.Enabled = true;
    }

    private void LicenseFormLoad(object sender, EventArgs e)
    {
      // Reload rereads stored settings before filling the boxes, and assigning non-empty Text
      // raises TextChanged, so the verified picture and Validate button reflect the saved pair
      // right away.
      var settings = UserSettings.Instance;
      settings.Reload();
      textBoxEmail.Text = settings.RegisteredTo;
      textBoxSerial.Text = settings.RegisteredSerial;
    }

    #endregion
  }
}
