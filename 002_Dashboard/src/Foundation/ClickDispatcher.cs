/*
 * The action on a word root that the word-root page's cards raise: cjj shows the root's details
 * (MdDictRoot.Details) in the program's message box.
 */
using Dashboard;
using FenvaVio.Plug.Model.Local;

public static class ClickDispatcher
{
    public static void cjj(MdDictRoot root)
    {
        MessageBoxHelper.ShowMessage(root.Details);
    }
}
