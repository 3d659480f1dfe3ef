/*
 * Copies installer command-line parameters into the user settings after installation: a serial
 * code with its email, and an update preference. The constructor wires the AfterInstall handler,
 * which passes one shared UserSettings instance to the license step and then the update step
 * before saving it once. A parameter that is absent leaves the matching setting as it was.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace ZenriDex.SetupEvents
{
    /// <summary>
    /// RunInstaller(true) lets installation tools find and run this installer in the assembly.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class InstallerParameters : Installer
    {
        private const string ParameterSerial = "serialcode";
        private const string ParameterCustomerEmail = "email";
        private const string ParameterUpdates = "updates";

        private IContainer components;

        public InstallerParameters()
        {
            InitializeComponent();
        }

        private void InstallerParametersAfterInstall(object sender, InstallEventArgs e)
        {
            Context.LogMessage("Parsing parameters from command line.");

            this.SaveSettingsValues();
        }

        private void SaveSettingsValues()
        {
            var settings = UserSettings.Instance;

            this.InstallLicense(settings);
            this.EnableDisableAutomaticUpdates(settings);

            settings.Save();
        }

        private void InstallLicense(UserSettings settings)
        {
            // Both keys must be present; with only one of them the license step is skipped without
            // any log message.
            if (Context.Parameters.ContainsKey(ParameterSerial) && Context.Parameters.ContainsKey(ParameterCustomerEmail))
            {
                Licensing.LicenseValidator.Create("LICENSE_VALIDATOR_KEY_PLACEHOLDER");
                var validator = Licensing.LicenseValidator.Get();

                // The local integrity check runs before the online validation; if it fails, the
                // log message has no return code.
                if (validator.CheckSerialIntegrity(Context.Parameters[ParameterSerial], Context.Parameters[ParameterCustomerEmail]))
                {
                    // The version sent is the version of the assembly that defines the validator's
                    // type.
                    var result = validator.Validate(Context.Parameters[ParameterSerial], Context.Parameters[ParameterCustomerEmail], Assembly.GetAssembly(validator.GetType()).GetName().Version.ToString());
                    // Only return code 200 stores the email and the serial, and always both
                    // together.
                    if ((int)result.ReturnCode == 200)
                    {
                        Context.LogMessage("Serial code valid and stored");
                        settings.RegisteredTo = Context.Parameters[ParameterCustomerEmail];
                        settings.RegisteredSerial = Context.Parameters[ParameterSerial];
                    }
                    else
                    {
                        Context.LogMessage("Error: Serial code was invalid and was not stored, online error code: " + result.ReturnCode);
                    }
                }
                else
                {
                    Context.LogMessage("Error: Serial code was invalid and was not stored");
                }
            }
        }

        private void EnableDisableAutomaticUpdates(UserSettings settings)
        {
            if (Context.Parameters.ContainsKey(ParameterUpdates))
            {
                // The value is trimmed and lowercased, so " OFF " disables updates; any other
                // value only logs and leaves AutomaticUpdates unchanged.
                switch (Context.Parameters[ParameterUpdates].Trim().ToLower())
                {
                    case "0":
                    case "disabled":
                    case "false":
                    case "off":
                    case "no":
                        settings.AutomaticUpdates = false;
                        Context.LogMessage("Automatic update notifications disabled");
                        break;
                    default:
                        Context.LogMessage("Automatic update notifications enabled");
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the AfterInstall handler is attached here, so components stays null and Dispose
        /// goes straight to the base call.
        /// </summary>
        private void InitializeComponent()
        {
            this.AfterInstall += new InstallEventHandler(this.InstallerParametersAfterInstall);
        }
    }
}
