// The WPF window type that IRollerHost's signatures reach (GetMenu's window derives from it), for Mono.
namespace System.Windows
{
    public class Window { }
}
namespace System.Windows.Controls
{
    public class UserControl { }
    public class Canvas { }
}
