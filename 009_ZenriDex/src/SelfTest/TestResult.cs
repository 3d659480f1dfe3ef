/*
 * Carries one test's outcome: its status, description, and the bitness and elevation it ran under.
 */
using ZenriDex.Windows;

namespace ZenriDex.SelfTest
{
  public class TestResult
  {
    public ITest Test { get; set; }
    public Bitness Bitness { get; set; }
    public UserAccountControlElevation Elevation { get; set; }
    public TestResultStatus Status { get; set; }
    public string Description { get; set; }
  }
}
