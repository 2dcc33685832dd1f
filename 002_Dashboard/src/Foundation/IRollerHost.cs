using System.Windows.Media;
using Dashboard;

/// <summary>
/// The desktop roller window as the rest of the program reaches it (AppHost.hii()).
/// </summary>
public interface IRollerHost
{
    /// <summary>Shows a short tip on the roller's bottom bar.</summary>
    void ShowTip(string text);

    /// <summary>Shows a passing message on the roller canvas, in the given colour or the default.</summary>
    void ShowToast(string text, Brush color = null);

    /// <summary>Hides the tips on the roller's bottom bar.</summary>
    void HideBottomTips();

    /// <summary>Stops the rollers moving and appearing while a popup is open.</summary>
    void PauseRollerSpawning();

    /// <summary>Lets the rollers move and appear again after a popup closes.</summary>
    void ResumeRollerSpawning();

    /// <summary>Takes the word-root cards off the roller (the word-root page's switch turned off).</summary>
    void RemoveRootRollers();

    /// <summary>The word look-up popup that the roller opens for a word.</summary>
    WordLookupWindow GetMenu();

    /// <summary>Uploads the user config to the server as the settings host's save does.</summary>
    void SaveConfig();
}
