using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("UI.Controls.Tests")]
