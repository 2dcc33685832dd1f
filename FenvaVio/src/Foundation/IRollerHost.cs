using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Dashboard;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json.Linq;
using Views;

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

    /// <summary>The review card pop-up that the roller opens for a plan.</summary>
    ReviewPopup GetMenu();

    /// <summary>Uploads the user config to the server as the settings host's save does.</summary>
    void SaveConfig();
    /// <summary>Shows the note lines of a word on the bottom bar.</summary>
    void ShowBottomTips(JObject jObj, string no);

    /// <summary>Opens the popup for a plan at a point; timeOut gets its result.</summary>
    void ShowPopupAt(ReviewPlan style, Point location, CallBackInt timeOut = null);

    /// <summary>Hides the popup and lets the rollers move again.</summary>
    void HidePopupWindow();

    /// <summary>Selects a review roller (or closes the open popup).</summary>
    void ShowWordRoller(ReviewPopup2 element);

    /// <summary>The first review roller of a word.</summary>
    ReviewPopup2 FindRollerByWord(string word);

    /// <summary>Stops one roller moving (it stays on the canvas).</summary>
    void RemoveRollerItem(FloatWindowBase element);

    /// <summary>Lets one roller move again.</summary>
    void AddRollerItem(FloatWindowBase element);

    /// <summary>Takes a roller off the canvas and out of every list.</summary>
    void DelWordEle(FloatWindowBase element);

    /// <summary>Same as DelWordEle.</summary>
    void RemoveRollerItemAndRefresh(FloatWindowBase element);

    /// <summary>Every roller on the canvas.</summary>
    List<IRoller> GetRollers();

    /// <summary>Applies the roller settings to every roller again.</summary>
    void RefreshRollerAnimations();

    /// <summary>The mind map panel shown beside a hovered roller.</summary>
    MindMapPanel GetNotifier();

    /// <summary>Shows the previous/next mind map dots beside a roller.</summary>
    void UpdateContextDots(FloatWindowBase el, bool isRed, bool isGreen);

    /// <summary>Hides the mind map dots.</summary>
    void HideContextMenu();

    /// <summary>Shows the interval bar that a dragged roller is dropped on.</summary>
    void ShowPopupView();

    /// <summary>Hides the interval bar.</summary>
    void HidePopupView();

    /// <summary>The interval under a point of the canvas, or null.</summary>
    ReviewInterval HitTestPopupView(double x, double y);

    /// <summary>Shows or hides the side panel; true when it was just shown.</summary>
    bool SetSidePanelVisible(bool visible);

    /// <summary>Takes the word-root cards off the canvas (the word-root page's switch turned off).</summary>
    void ClearMessageRollers();

    /// <summary>Switches click-through on or off.</summary>
    void ToggleClickThrough();

    /// <summary>Selects the next review roller.</summary>
    void SelectNextRoller();

    /// <summary>Selects the previous review roller.</summary>
    void SelectPreviousRoller();

    /// <summary>Speaks the selected roller's word.</summary>
    void ActivateActiveRoller();

    /// <summary>Opens (or closes) the popup of the selected roller.</summary>
    void ShowActiveRollerPopup();

    /// <summary>Dims the screen to review one word.</summary>
    void ShowDimOverlay();

    /// <summary>Takes the dim layer away.</summary>
    void HideDimOverlay();

    /// <summary>Whether the dim layer is shown.</summary>
    bool IsDimOverlayVisible();

    /// <summary>The leftmost chat roller, or null.</summary>
    ChatRoller GetBarrage();

    /// <summary>The word of the selected review roller, or null when none is selected.</summary>
    string GetSelectedWord();

    /// <summary>Keeps a learn-plan roller whose word was just added to a note book.</summary>
    void MarkAdded(WordRoller roller);

    /// <summary>Lets go of a learn-plan roller kept by MarkAdded, when it closes.</summary>
    void RemoveAdded(WordRoller roller);
}
