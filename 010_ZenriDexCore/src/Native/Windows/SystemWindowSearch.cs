using System.Linq;
using System.Text.RegularExpressions;

namespace ZenriDex.Core.Native.Windows
{
    /// <summary>
    /// A window query: a window's title, class or process name, without regard to case, where *
    /// stands for any text. A blank query matches every window.
    /// </summary>
    public class SystemWindowSearch
    {
        private readonly Regex _pattern;

        private SystemWindowSearch(Regex pattern)
        {
            _pattern = pattern;
        }

        public static SystemWindowSearch Parse(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return new SystemWindowSearch(null);
            }

            var pattern = "^" + string.Join(".*", query.Split('*').Select(Regex.Escape)) + "$";
            return new SystemWindowSearch(new Regex(pattern, RegexOptions.IgnoreCase));
        }

        public bool Matches(ISystemWindow window)
        {
            if (_pattern == null)
            {
                return true;
            }

            if (_pattern.IsMatch(window.Title) || _pattern.IsMatch(window.WindowClass))
            {
                return true;
            }

            var process = window.Process;
            return process != null && _pattern.IsMatch(process.ProcessName);
        }
    }
}
