/// <summary>
/// The desktop roller window as the rest of the program reaches it (AppHost.hii()).
/// </summary>
public interface IRollerHost
{
    /// <summary>Shows a short tip on the roller's bottom bar.</summary>
    void ShowTip(string text);
}
