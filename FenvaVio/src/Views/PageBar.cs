/*
 * WordListPage's name for the pager (its xaml maps its prefix to clr-namespace:Views): the same
 * control as Dashboard.Pager, with the same bua/bty calls.
 */
namespace Views
{
	public class PageBar : Dashboard.Pager
	{
	}
}
