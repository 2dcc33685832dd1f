/*
 * The counts that the study dashboard charts, read from the user DB. avm/avn/avo give one count a
 * day from `days` days ago through today: words added (UserWord.AddTime), reviews done (ReviewPlan
 * rows reviewed that day with result 1 vague or 2 remembered) and reviews remembered (result 2).
 * avp/avq/avr give the same three for the same days, each summed over the seven days up to that
 * day. avs gives the number of words reviewed once, twice, ... up to the highest review count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;

public sealed class StatisticsService
{
    public List<int> avm(DbSession db, int days) { return CountDays(AddTimes(db, Today.AddDays(-days), Tomorrow), Today.AddDays(-days), days + 1, 1); }

    /// <summary>Words added on each day from start through end.</summary>
    public List<int> avm(DbSession db, DateTime start, DateTime end)
    {
        return CountDays(AddTimes(db, start.Date, end.Date.AddDays(1)), start.Date, (int)(end.Date - start.Date).TotalDays + 1, 1);
    }

    public List<int> avn(DbSession db, int days) { return CountDays(ReviewTimes(db, Today.AddDays(-days), 1), Today.AddDays(-days), days + 1, 1); }

    public List<int> avo(DbSession db, int days) { return CountDays(ReviewTimes(db, Today.AddDays(-days), 2), Today.AddDays(-days), days + 1, 1); }

    public List<int> avp(DbSession db, int days) { return CountDays(AddTimes(db, Today.AddDays(-days - 6), Tomorrow), Today.AddDays(-days), days + 1, 7); }

    public List<int> avq(DbSession db, int days) { return CountDays(ReviewTimes(db, Today.AddDays(-days - 6), 1), Today.AddDays(-days), days + 1, 7); }

    public List<int> avr(DbSession db, int days) { return CountDays(ReviewTimes(db, Today.AddDays(-days - 6), 2), Today.AddDays(-days), days + 1, 7); }

    /// <summary>For each review count 1..maxReviewCount, how many words have been reviewed that often.</summary>
    public List<int> avs(DbSession db, int maxReviewCount)
    {
        List<int> counts = new List<int>();
        for (int i = 1; i <= maxReviewCount; i++)
        {
            int reviewCount = i;
            counts.Add(db.Query<UserWord>().Where((UserWord word) => word.ReviewCount == reviewCount).Count());
        }
        return counts;
    }

    private static DateTime Today { get { return DateTime.Now.Date; } }

    private static DateTime Tomorrow { get { return Today.AddDays(1.0); } }

    private static List<DateTime?> AddTimes(DbSession db, DateTime from, DateTime to)
    {
        return db.Query<UserWord>().Where((UserWord word) => word.AddTime >= from && word.AddTime < to).ToList().Select((UserWord word) => word.AddTime).ToList();
    }

    /// <summary>When the reviews from `from` on were done, those with a result of at least minResult.</summary>
    private static List<DateTime?> ReviewTimes(DbSession db, DateTime from, int minResult)
    {
        return db.Query<ReviewPlan>().Where((ReviewPlan plan) => plan.FactReviewTime >= from && plan.Result >= minResult).ToList().Select((ReviewPlan plan) => plan.FactReviewTime).ToList();
    }

    /// <summary>For each of `points` days from first on, the times within the `span` days that end with it.</summary>
    private static List<int> CountDays(List<DateTime?> times, DateTime first, int points, int span)
    {
        List<int> counts = new List<int>();
        for (int i = 0; i < points; i++)
        {
            DateTime end = first.AddDays(i + 1);
            DateTime start = end.AddDays(-span);
            counts.Add(times.Count((DateTime? time) => time >= start && time < end));
        }
        return counts;
    }
}
