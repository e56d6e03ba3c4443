using System.Runtime.CompilerServices;

// The tests start behind the licence check and drive the main window's internal members.
[assembly: InternalsVisibleTo("PFO2.Tests")]
