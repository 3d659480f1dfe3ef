using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZenriDex.DTO;
using ZenriDex.Resources;

namespace ZenriDex.Update
{
    /// <summary>
    /// Provides a strongly typed way to check and find updates for ZenriDex.
    /// </summary>
    internal static class UpdateChecker
    {
        /// <summary>
        /// A single worker serves every check. RunWorkerAsync throws while a previous check is
        /// still busy.
        /// </summary>
        private static readonly BackgroundWorker Worker = new BackgroundWorker();

        private static void DoDownload(object sender, DoWorkEventArgs e)
        {
            // Always return something, even if marked false
            // This is to make sure BeginInvoke always is safe to call

            // Assume by default that there is NO update
            e.Result = new UpdateResult
            {
                FoundUpdate = false,
                NeedsUpgrade = false
            };

            try
            {
                // Perform the request
                var request = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("serialCode", UserSettings.Instance.RegisteredSerial),
                    new KeyValuePair<string, string>("version", Application.ProductVersion),
                    new KeyValuePair<string, string>("culture", Thread.CurrentThread.CurrentCulture.Name),
                    new KeyValuePair<string, string>("uiCulture", Thread.CurrentThread.CurrentUICulture.Name)
                };
                
                var caller = new ApiCaller();
                UpdateResponse result = caller.Get<UpdateResponse>(new Uri("https://updates.example/api/update"), request);

                // Any status other than UpToDate counts as an update. NeedsUpdate both shows the
                // dialog and sets NeedsUpgrade.
                var updateResult = new UpdateResult
                {
                    FoundUpdate = result.Status != UpdateStatus.UpToDate,
                    NeedsUpgrade = result.Status == UpdateStatus.NeedsUpdate
                };

                // Without LatestAvailable, the changelog, version and URL stay null. The dialog
                // then shows an empty changelog, and a null version is saved on download or skip.
                if (result.LatestAvailable != null)
                {
                    // Produces "Description", a blank line, then one "FeatureType: description"
                    // line per feature. A null Features throws here, and the default no-update
                    // result stands.
                    updateResult.Changelog = result.LatestAvailable.Description + "\n\n" + string.Join("\n", result.LatestAvailable.Features.Select(f => string.Format("{0}: {1}", f.FeatureType.ToString(), f.Description)));
                    updateResult.NewVersion = result.LatestAvailable.Version;
                    updateResult.UrlFile = result.LatestAvailable.DownloadUri;
                }

                // Assigned only once fully built, so a failure part-way never replaces the default
                // result.
                e.Result = updateResult;
            }
            // Ignore any errors in the worker thread
            catch { }
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context captured by RunWorkerAsync.
        /// Call CheckForUpdate from the UI thread, since this shows a modal dialog.
        /// </summary>
        private static void Done(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Find out if update is done
                UpdateResult result = (UpdateResult)e.Result;

                // If there is a new update, show the dialog
                if (result.FoundUpdate)
                    UpdateFound(result);
            }
            catch (InvalidCastException) { } // Ignore errors
        }

        /// <summary>
        /// Checks for updates unless the user has disabled automatic updates.
        /// </summary>
        public static void CheckForUpdate()
        {
            // With automatic updates off, no request is made at all.
            if (!UserSettings.Instance.AutomaticUpdates)
                return;

            // Removed first, so a later check does not add a second pair of handlers to the worker.
            Worker.DoWork -= new DoWorkEventHandler(DoDownload);
            Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(Done);
            Worker.DoWork += new DoWorkEventHandler(DoDownload);
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Done);
            // Returns at once; any dialog appears later from Done.
            Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Performs the actions when a new update has been found.
        /// </summary>
        /// <param name="result">The result from the update check.</param>
        private static void UpdateFound(UpdateResult result)
        {
            using (var form = new UpdateAvailableForm() { UpdateData = result })
            {
                // Show the dialog and act appropriately based on what the user answers
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // If the browser cannot start, the helper stays enabled and the application
                    // keeps running.
                    try
                    {
                        // Open link to the upgrade page
                        Process.Start("https://updates.example/upgrade");

                        //Disable the helper to make sure it is not running while the update is installed
                        Hook.HelperProcessManager.GetInstance().Enabled = false;

                        //Exit the application
                        Application.Exit();
                    }
                    catch (Win32Exception) { MessageBox.Show(string.Format(CultureInfo.InvariantCulture, CommonResources.msgBoxCouldNotStartBrowserText, "https://updates.example/upgrade")); }
                }

                // If user chose to update or skip this update, update the settings
                if (form.DialogResult == DialogResult.OK || form.DialogResult == DialogResult.Cancel)
                {
                    // Save the latest found update's version to the settings,
                    // to make sure we do not prompt for the same update again
                    var settings = UserSettings.Instance;

                    // Application.Exit returns, so this save still runs after choosing download.
                    // Retry skips it, so the same version is offered again.
                    settings.LastUpdateFound = result.NewVersion;
                    settings.Save();
                }
            }
        }
    }
}
