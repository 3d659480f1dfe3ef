/*
 * Windows Installer custom actions that act on the installer session's properties. Install reads a
 * serial code and name, and stores them in the UserSettings singleton only after a local integrity
 * check and an online validation both pass. It then applies the update preference, saves the
 * settings and turns on start with Windows. Uninstall only turns start with Windows off.
 */
using System;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;
using ZenriDex.Licensing;
using System.Reflection;

namespace ZenriDex.Installer
{
    public class CustomActions
    {
        private const String ParameterSerial = "SERIALCODE";
        private const String ParameterRegisterTo = "REGISTERTO";
        private const String ParameterUpdates = "UPDATES";

        /// <summary>
        /// Installs a Serial Code and Registered To settings into the user settings,
        /// if the serial code is valid.
        /// </summary>
        [CustomAction]
        public static ActionResult Install(Session session)
        {
            session.Log("Parsing parameters from command line.");
            UserSettings settings = UserSettings.Instance;

            // Both properties must be non-empty; an unset installer property reads as an empty
            // string, so a missing serial or name skips licensing entirely and any earlier
            // registration stays as it was.
            if (session[ParameterSerial] != "" && session[ParameterRegisterTo] != "")
            {
                // Create is called before Get, which returns the validator used by both checks
                // below.
                LicenseValidator.Create("YOUR_LICENSE_API_KEY");
                LicenseValidator license = LicenseValidator.Get();

                // The local integrity check runs first, so a malformed serial is rejected without
                // contacting the online service.
                if(license.CheckSerialIntegrity(session[ParameterSerial], session[ParameterRegisterTo]))
                {
                    // Serial number gets checked online
                    LicenseResult result = license.Validate(
                        session[ParameterSerial],
                        session[ParameterRegisterTo],
                        Assembly.GetAssembly(license.GetType()).GetName().Version.ToString());

                    // Only an Ok reply counts as valid. Any other code leaves the stored
                    // registration unchanged.
                    if(result.ReturnCode == DTO.LicenseResult.Ok)
                    {
                        session.Log("Serial code valid and stored");
                        settings.RegisteredTo = session[ParameterRegisterTo];
                        settings.RegisteredSerial = session[ParameterSerial];
                    }
                    else
                    {
                        session.Log("Error: Serial code was invalid and was not stored, online error code: " + result.ReturnCode);
                    }
                }
                else
                {
                    session.Log("Error: Serial code was invalid and was not stored");
                }
            }

            if (session[ParameterUpdates] != "")
            {
                // Trimmed and lower-cased so that, for example, " OFF " matches the list below.
                string lower = session[ParameterUpdates].Trim().ToLower();

                // Only these five words disable notifications; any other non-empty value, such as
                // "1" or "maybe", takes the enabled branch.
                if (lower == "0" || lower == "disabled" || lower == "false" || lower == "off" || lower == "no")
                {
                    settings.AutomaticUpdates = false;
                    session.Log("Automatic update notifications disabled");
                }
                else
                {
                    session.Log("Automatic update notifications enabled");
                }
            }

            // Save runs after both steps, so it also runs when validation failed.
            settings.Save();
            UserSettings.StartWithWindows = true;
            return ActionResult.Success;
        }

        /// <summary>
        /// Removes itself from Start with Windows
        /// </summary>
        [CustomAction]
        public static ActionResult Uninstall(Session session)
        {
            UserSettings.StartWithWindows = false;
            session.Log("Removed Start with Windows");
            return ActionResult.Success;
        }
    }
}
