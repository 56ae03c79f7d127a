// The tests reach the internal theme and dispatch members.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]
