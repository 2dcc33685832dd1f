/*
 * The share information window that the membership dialog and the main window open when the server
 * config sets no share link. Nothing in the program shows what it holds, so it is a plain window.
 */
namespace Dashboard
{
    public sealed class ShareInfoWindow : BaseWindow
    {
    }
}
