using System.Reflection;

[assembly: AssemblyTitle("SytaTor")]
[assembly: AssemblyProduct("SytaTor")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SytaTor.Tests")]
