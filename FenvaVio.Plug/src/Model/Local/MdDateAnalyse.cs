/*
 * Per-day learning totals keyed by a LearnDate string: new, reviewed and forgotten counts plus a
 * score.
 */
namespace FenvaVio.Plug.Model.Local
{
    public class MdDateAnalyse
    {
        public string LearnDate { get; set; }
        public int NewCount { get; set; }
        public int ReviewCount { get; set; }
        public int ForgetCount { get; set; }
        public int Score { get; set; }
    }
}
