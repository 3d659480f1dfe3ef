using System.Runtime.CompilerServices;

// The tests build the program's parts through its modules, which name internal classes.
[assembly: InternalsVisibleTo("ZenriDex.Tests")]
