/*
 * Holds a fixed list of hook and keyboard tests and starts a fresh TestRun over them on request.
 */
using System.Collections.Generic;

namespace ZenriDex.SelfTest
{
  public class TestManager
    {
    public IEnumerable<ITest>Tests
    {
      get { return _tests; }
    }

    private readonly IList<ITest> _tests = new ITest[]
      {
        new HookTest(),
        new KeyboardTest(),
      };

    public TestRun RunTests()
    {
      return new TestRun(_tests);
    }
  }
}
