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

    /// <summary>The word look-up popup that the roller opens for a word.</summary>
    WordLookupWindow GetMenu();

    /// <summary>Takes a roller off the canvas and out of every list.</summary>
    void DelWordEle(FloatWindowBase element);

    /// <summary>Same as DelWordEle.</summary>
    void RemoveRollerItemAndRefresh(FloatWindowBase element);

    /// <summary>The mind map panel shown beside a hovered roller.</summary>
    MindMapPanel GetNotifier();

    /// <summary>Shows or hides the side panel; true when it was just shown.</summary>
    bool SetSidePanelVisible(bool visible);

    /// <summary>Notes a learn-plan roller whose word was just added to a notebook (RollerWindow lacks it).</summary>
    void MarkAdded(WordRoller roller);

    /// <summary>Forgets a learn-plan roller noted by MarkAdded, when it closes (RollerWindow lacks it).</summary>
    void RemoveAdded(WordRoller roller);

    /// <summary>Reloads the review view after a learn-plan word joins the review plan (WordRoller's GetReviewView().Refresh(); RollerWindow lacks it).</summary>
    void RefreshReviewView();
}
