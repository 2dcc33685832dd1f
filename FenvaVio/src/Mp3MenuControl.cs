/*
 * The MP3 menu of an audio library: one entry per item of the library that fut was last given, read
 * from the user DB. fuj() is the one instance; the download page refreshes it after each segment.
 */
using System.Linq;
using System.Windows.Controls;
using FenvaVio.Plug.Model.Spirit4;

namespace FenvaVio.Plug.Mp3Menu
{
	public sealed class Mp3MenuControl : ContextMenu
	{
		private static Mp3MenuControl instance;

		public static Mp3MenuControl fuj()
		{
			if (instance == null)
			{
				instance = new Mp3MenuControl();
			}
			return instance;
		}

		public void fut(MyResLibrary library)
		{
			Items.Clear();
			using (DbSession db = AppHost.GetInstance().GetUserDb())
			{
				foreach (MyResLibraryItem item in db.Query<MyResLibraryItem>().Where(i => i.ResId == library.ResId).ToList())
				{
					Items.Add(new MenuItem { Header = item.ItemName });
				}
			}
		}
	}
}
