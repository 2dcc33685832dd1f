/*
 * Holds review counts for a chart and derives today's review percentage from them.
 */
namespace Milevio.Application.Web.Api.Model
{
    /// <summary>
    /// 复习情况 
    /// </summary>
    public class ReviewChart
    {
        /// <summary>
        /// 当前需要回顾的总数
        /// </summary>
        public int TotalReviewNum { get; set; }

        /// <summary>
        /// 当前已回顾的数量
        /// </summary>
        public int TodayReviewNum { get; set; }

        /// <summary>
        /// 今日复习比
        /// </summary>
        public double Rate
        {
            get
            {
                // A zero or negative total yields 0, which avoids dividing by zero.
                if (this.TotalReviewNum <= 0)
                {
                    return 0;
                }
                else
                {
                    // Casting both counts to double keeps the fraction: 3 of 12 gives 0.25, times
                    // 100 is 25.0.
                    return ((double)this.TodayReviewNum / (double)this.TotalReviewNum) * 100;
                }
            }
        }
    }
}
