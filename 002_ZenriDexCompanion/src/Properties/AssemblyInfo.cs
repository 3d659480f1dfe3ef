using System.Runtime.CompilerServices;

// The tests build the Companion's handlers and hook controllers as its MainForm registers them.
[assembly: InternalsVisibleTo("ZenriDex.Tests")]
