/*
 * The action on a word root that the word-root page's cards and the roller's root card raise: cjj
 * shows the root's details (MdDictRoot.Details) in the program's message box.
 */
using Dashboard;
using FenvaVio.Plug.Model.Local;

public static class ClickDispatcher
{
    public static void cjj(MdDictRoot root)
    {
        MessageBoxHelper.ShowMessage(root.Details);
    }

    /// <summary>
    /// The roller card's right press: shows the details as above and runs closed once the box is
    /// shut. The program's message box places itself, so the press point is not used.
    /// </summary>
    public static void cjj(MdDictRoot root, System.Action closed, System.Windows.Point point)
    {
        cjj(root);
        closed();
    }
}
