/*
 * The search hook that the roller window installs and registers with AppHost. Nothing in the
 * program shows what it hooks, so installing it (akk) does nothing.
 */
public class SearchHook
{
	public void akk()
	{
	}
}
