namespace Milevio.Application.Web.Api.Model
{
    /// <summary>
    /// One day of the user's review statistics as the server's chart data gives it.
    /// </summary>
    public class StatisticChart
    {
        public int ReviewOld { get; set; }

        public int ReviewNew { get; set; }

        public int Forget { get; set; }

        /// <summary>The day, as text beginning with the date (yyyy-MM-dd).</summary>
        public string Statistictime { get; set; }
    }
}
