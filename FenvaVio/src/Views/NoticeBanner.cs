/*
 * Views xaml maps its prefix to clr-namespace:Views; this is Dashboard.NoticeBanner under that name.
 */
namespace Views
{
	public class NoticeBanner : Dashboard.NoticeBanner
	{
	}
}
