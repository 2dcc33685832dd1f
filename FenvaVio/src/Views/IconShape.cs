/*
 * Views xaml maps its prefix to clr-namespace:Views; this is Dashboard.IconShape under that name.
 */
namespace Views
{
	public class IconShape : Dashboard.IconShape
	{
	}
}
