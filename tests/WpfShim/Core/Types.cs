// The WPF types named in the signatures of IRollerHost and in the program's attributes, for Mono (see WpfShimCore.csproj).
namespace System.Windows.Media
{
    public abstract class Brush { }
}

// Named by the program's own assembly attributes (its content files), which xunit reads.
namespace System.Windows.Resources
{
    public sealed class AssemblyAssociatedContentFileAttribute : Attribute { public AssemblyAssociatedContentFileAttribute(string relativeContentFilePath) { } }
}
