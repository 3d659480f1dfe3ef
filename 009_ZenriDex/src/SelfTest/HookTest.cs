namespace ZenriDex.SelfTest
{
    /// <summary>
    /// Self test that verifies that the systemwide hook is working properly.
    /// </summary>
    class HookTest : HelperTestBase
    {
        /// <summary>
        /// Creates a new instance of the <see cref="HookTest"/> class.
        /// </summary>
        public HookTest()
            : base("test-hook")
        {
        }

        /// <summary>
        /// Gets the title of the self test.
        /// </summary>
        public override string Title
        {
            get { return "System hook"; }
        }

        /// <summary>
        /// Gets a description of the self test.
        /// </summary>
        public override string Description
        {
            get { return "Ensures that the global CBT hook that catches maximize events in Windows is working properly."; }
        }

        /// <summary>
        /// Interprets the exit code from ZenriDex.Helper.exe.
        /// </summary>
        /// <param name="exitCode">The exit code to interpret.</param>
        /// <returns>A value from <see cref="TestResultStatus"/> that represents the test status for the self test.</returns>
        protected override TestResultStatus InterpretExitCode(int exitCode)
        {
            // Only exit code 0 passes; any other non-negative code from the helper's test-hook run
            // is an Error. The base class handles negative codes and never passes them here. This
            // test sends the START message after the helper becomes idle.
            switch (exitCode)
            {
                case 0:
                    return TestResultStatus.OK;
                default:
                    return TestResultStatus.Error;
            }
        }
    }
}
