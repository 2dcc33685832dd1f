/*
 * The button as the xaml files that map their prefix to clr-namespace:Views or clr-namespace:
 * name it: the same control as Dashboard.ActionButton.
 */
namespace Views
{
	public class ActionButton : Dashboard.ActionButton
	{
	}
}

public class ActionButton : Dashboard.ActionButton
{
}
