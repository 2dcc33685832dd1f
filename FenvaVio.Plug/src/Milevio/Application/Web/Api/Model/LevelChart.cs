namespace Milevio.Application.Web.Api.Model
{
    /// <summary>
    /// One chart entry, holding a level's display name and its word count.
    /// </summary>
    public class LevelChart
    {
        /// <summary>
        /// 难度描述
        /// </summary>
        public string LevelName { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int LevelNum { get; set; }
    }
}
