namespace ZenriDex.SelfTest
{
    /// <summary>
    /// Self test that verifies that the keyboard shortcut listener is working properly.
    /// </summary>
    class KeyboardTest : HelperTestBase
    {
        /// <summary>
        /// Creates a new instance of the <see cref="KeyboardTest"/> class.
        /// </summary>
        public KeyboardTest()
            : base("test-keyboard", false)
        {
        }

        /// <summary>
        /// Gets the title of the self test.
        /// </summary>
        public override string Title
        {
            get { return "Keyboard shortcuts"; }
        }

        /// <summary>
        /// Gets a description of the self test.
        /// </summary>
        public override string Description
        {
            get { return "Makes sure the keyboard shortcuts to move windows are active."; }
        }

        /// <summary>
        /// Interprets the exit code from ZenriDex.Helper.exe.
        /// </summary>
        /// <param name="exitCode">The exit code to interpret.</param>
        /// <returns>A value from <see cref="TestResultStatus"/> that represents the test status for the self test.</returns>
        protected override TestResultStatus InterpretExitCode(int exitCode)
        {
            // Only exit code 0 passes; any other non-negative code from the helper's test-keyboard
            // run is an Error. The constructor turns off the START message, so the helper runs
            // this test without being told to begin.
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
