/*
 * Keeps a marker file under the local application data folder as a crash flag: Mark creates it or
 * refreshes its timestamp, and CheckAndRemove reports whether it exists and deletes it. After
 * IgnoreMarksUntilExit, Mark does nothing for the rest of the process, because the static flag is
 * never reset.
 */
using System;
using System.IO;

namespace ZenriDex.Core
{
    public static class ErrorMarker
    {
        private const string Path = @"%LocalAppData%\ZenriDex\crash.marker";
        private static bool _ignoring;

        public static bool CheckAndRemove()
        {
            var fileName = Environment.ExpandEnvironmentVariables(Path);
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (IOException e)
                {
                    Serilog.Log.Logger.Error(e, "Could not delete error marker.");
                }
                // Returns true even when the delete fails, so the same marker is reported again on
                // the next check.
                return true;
            }

            return false;
        }

        public static void Mark()
        {
            if (_ignoring)
            {
                return;
            }

            var fileName = Environment.ExpandEnvironmentVariables(Path);
            if (!File.Exists(fileName))
            {
                // Disposing at once frees the handle so a later delete can succeed. Creating the
                // file needs the ZenriDex folder to exist.
                File.Create(fileName).Dispose();
            }
            File.SetLastWriteTimeUtc(fileName, DateTime.UtcNow);
        }

        public static void IgnoreMarksUntilExit()
        {
            _ignoring = true;
        }
    }
}
