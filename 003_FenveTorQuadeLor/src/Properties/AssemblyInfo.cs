using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("QuadeLor.BrowserConfig")]
[assembly: InternalsVisibleTo("Enterprise.Tests")]
