using System.Windows;

namespace Dashboard
{
    /// <summary>
    /// The base of the program's windows (the xaml roots name it as local:BaseWindow).
    /// </summary>
    public class BaseWindow : Window
    {
    }
}
