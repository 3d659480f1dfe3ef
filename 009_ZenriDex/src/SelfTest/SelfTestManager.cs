using System.Windows.Forms;

using ZenriDex.Windows;
using ZenriDex.Native;
using System.Threading.Tasks;

namespace ZenriDex.SelfTest
{
    #region TestResultStatus enum

    /// <summary>
    /// Ordered by severity, so the worst result among several can be taken as the largest value.
    /// </summary>
    public enum TestResultStatus
    {
        /// <summary>
        /// Not run yet
        /// </summary>
        NotRun,
        /// <summary>
        /// Success
        /// </summary>
        OK,
        /// <summary>
        /// Success which could potentially lead to problems
        /// </summary>
        Info,
        /// <summary>
        /// Any issues detected
        /// </summary>
        Error
    }

    #endregion

    public interface ITest
    {
        string Title { get; }
        string Description { get; }

        bool SendStartMessage { get; }

        /// <summary>
        /// Each test runs for one bitness and elevation pair, so one test may give different
        /// results for each pair.
        /// </summary>
        Task<TestResult> RunAsync(Bitness bitness, UserAccountControlElevation elevation);
    }
}
