/*
 * Revalidates a saved registration in the background and shuts the application down when
 * validation reports it revoked, not allowed for this version, or a trial that is over.
 * DelayedCheck waits one hour and then calls CheckLicenseError once. The validation runs on a
 * BackgroundWorker, and its completion handler clears the stored email and serial, opens a
 * returned URL or shows a message, then exits.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using ZenriDex.Resources;
using It = ZenriDex.DTO.LicenseResult;

namespace ZenriDex.Licensing
{
  public static class RevokedLicenseChecker
		{   	
			private static BackgroundWorker _worker;
			
			public static void DelayedCheck() {
				var t = new Timer();
				t.Tick += (sender, args) =>
				{
					t.Stop();
					CheckLicenseError();
				};
				// 3600 * 1000 ms is one hour, and the tick handler stops the timer first so the
				// check runs only once.
				t.Interval = 3600 * 1000;
				t.Start();
			}
			
			public static void CheckLicenseError() {
				var settings = UserSettings.Instance;
				// Skips the check entirely unless the settings report a registration.
				if (!settings.IsRegistered) return;
				
				_worker = new BackgroundWorker {WorkerSupportsCancellation = false};
				_worker.DoWork += WorkerDoWork;
				_worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
				_worker.RunWorkerAsync();
			}
			
			private static void WorkerDoWork(object sender, DoWorkEventArgs e) {
				var lv = LicenseValidator.Get();
				var settings = UserSettings.Instance;
				e.Result = lv.Validate(settings.RegisteredSerial, settings.RegisteredTo, Application.ProductVersion);
			}
			
			private static void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
				// Exceptions from validation are dropped silently, leaving the registration in
				// place.
				if (e.Error != null) return;

				var result = (LicenseResult) e.Result;
				// Any other return code, including a normal one, leaves the settings untouched and
				// the app running.
				switch (result.ReturnCode)
        {
					case It.ERROR_ACTIVATION_REVOKED:  // Revoked
					case It.ERROR_VERSION_NOT_ALLOWED:
					case It.ERROR_TRIAL_OVER:          // Trial over
          {
            var settings = UserSettings.Instance;
            settings.RegisteredTo = "";
            settings.RegisteredSerial = "";
            settings.Save();

            if (result.Url != null)
            {
					    try
              {
                // Opens the URL with its default handler, and a Win32Exception is swallowed so
                // Application.Exit still runs.
                Process.Start(result.Url.ToString());
              }
              catch (Win32Exception ) { }
            }
            else
            {
              switch (result.ReturnCode)
              {
                case It.ERROR_ACTIVATION_REVOKED:  // Revoked
                  MessageBox.Show(CommonResources.msgBoxRevokedText, CommonResources.msgBoxRevokedTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  break;
                case It.ERROR_VERSION_NOT_ALLOWED:
                  MessageBox.Show(CommonResources.msgBoxNeedsUpgradeText, CommonResources.msgBoxNeedsUpgradeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  break;
                // Reached only for ERROR_TRIAL_OVER, which reuses the invalid-serial message.
                default:
                  MessageBox.Show(CommonResources.msgBoxInvalidSerialText, CommonResources.msgBoxInvalidSerialTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  break;
              }
            }

            Application.Exit();
          }
          break;
        }
      }
    }
}
