/*
 * Walks every test through every bitness and elevation setup the current process can exercise, one
 * result per call. The constructor builds the setup list, and GetNextTestResultAsync advances a
 * cursor over it, moving to the next test whenever the cursor wraps.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenriDex.Windows;
using UserAccountControl = ZenriDex.Hook.UserAccountControl;

namespace ZenriDex.SelfTest
{
  public class TestRun
  {
    private readonly Stack<ITest> _tests;
    private ITest _currentTest;

    private readonly IList<Setup> _setups;
    private int _setupIndex = -1;

    public TestRun(IEnumerable<ITest> tests)
    {
      // A stack pops in reverse order, so the last test passed in runs first.
      _tests = new Stack<ITest>(tests);

      _setups = new List<Setup>
      {
        new Setup
          {
            Bitness = Bitness.X86,
            Elevation = UserAccountControlElevation.AsInvoker
          },
      };

      // Setups range from one (X86, as invoker) to four: a 64-bit process adds an X64 entry, and
      // an elevated process with UAC enabled adds de-elevated copies.
      if (Environment.Is64BitProcess)
      {
        _setups.Add(new Setup
          {
            Bitness = Bitness.X64,
            Elevation = UserAccountControlElevation.AsInvoker
          });
      }

      if (UserAccountControl.Enabled && UserAccountControl.IsCurrentProcessElevated())
      {
        _setups.Add(new Setup
          {
            Bitness = Bitness.X86,
            Elevation = UserAccountControlElevation.Deelevated
          });

        if (Environment.Is64BitProcess)
        {
          _setups.Add(new Setup
            {
              Bitness = Bitness.X64,
              Elevation = UserAccountControlElevation.Deelevated
            });
        }
      }
    }

    public async Task<TestResult> GetNextTestResultAsync()
    {
      _setupIndex++;
      // Starting from -1, the first call lands on 0 and pops a test; with two setups, calls use
      // indexes 0 and 1 for test A, then 0 and 1 for test B, and the next wrap finds the stack
      // empty and returns null. Calls must not overlap because they share this cursor.
      if (_setupIndex%_setups.Count == 0)
      {
        _setupIndex = 0;

        if (_tests.Count == 0)
          return null;

        _currentTest = _tests.Pop();
      }

      Setup setup = _setups[_setupIndex];
      return await _currentTest.RunAsync(setup.Bitness, setup.Elevation);
    }

    private class Setup
    {
      public Bitness Bitness { get; set; }
      public UserAccountControlElevation Elevation { get; set; }
    }
  }
}
