using System.Runtime.CompilerServices;

// The tests drive the plugin's start with an in-process plugin service.
[assembly: InternalsVisibleTo("Lanvolia.Tests")]
