// The WPF types named in the signatures of IRollerHost, for Mono (see WpfShimCore.csproj).
namespace System.Windows.Media
{
    public abstract class Brush { }
}
