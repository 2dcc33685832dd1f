/// <summary>
/// The main window as the rest of the program reaches it (AppHost.him()); it registers itself.
/// </summary>
public interface IMainWindow
{
    /// <summary>Looks up a word that was clicked in another screen (a word card, a topic).</summary>
    void QueryWord(string word);

    /// <summary>Shows the signed-in user again (nickname, picture) after the user has changed.</summary>
    void RefreshUser();

    /// <summary>Opens the home page (the daily plan) in the main window's frame.</summary>
    void ShowHomePage();
}
