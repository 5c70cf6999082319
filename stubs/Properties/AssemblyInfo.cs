// Plain stand-in assembly settings: the test assembly may use the stand-ins' internal test hooks.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
