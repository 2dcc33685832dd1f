namespace Milevio.Application.Web.Api.Model
{
    /// <summary>
    /// One chart entry, holding a level's display name and its word count.
    /// </summary>
    public class LevelChart
    {
        public string LevelName { get; set; }

        public int LevelNum { get; set; }
    }
}
