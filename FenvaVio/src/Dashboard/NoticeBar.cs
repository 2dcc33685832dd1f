/*
 * The notice line in the main window's header (MainWindow.xaml, noticeBar). No code fills it,
 * so it is an empty placeholder. It lives in the global namespace because that xaml maps its
 * prefix to clr-namespace:.
 */
using System.Windows.Controls;

public class NoticeBar : UserControl
{
}
