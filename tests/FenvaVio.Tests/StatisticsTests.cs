/*
 * Fills a fresh user DB with UserWord and ReviewPlan rows and checks the per-day lists that
 * StatisticsService returns for a span n. Each list has n+1 entries: index 0 is n days ago and the
 * last entry is today. Word and Review each insert their row in a session of their own. Run then
 * opens a new session for the service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>
    /// The daily counts that the study dashboard charts (StatisticsService). The dashboard and the
    /// statistics chart page keep the rest of their logic in WPF classes.
    /// </summary>
    public class StatisticsTests : DbTest
    {
        /// <summary>
        /// Midnight of the current day. Every row is placed at an hour offset from it, so each
        /// falls on a known day.
        /// </summary>
        static readonly DateTime Today = DateTime.Now.Date;

        static void Word(string id, DateTime? added, int reviewCount = 0)
        {
            using (var c = UserDb())
            {
                c.Insert(new UserWord { UserWordId = id, Word = id, AddTime = added, ReviewCount = reviewCount });
            }
        }

        static void Review(string id, DateTime? done, int result)
        {
            using (var c = UserDb())
            {
                c.Insert(new ReviewPlan { ReviewId = id, UserWordId = id, FactReviewTime = done, Result = result });
            }
        }

        static List<int> Run(Func<StatisticsService, DbSession, List<int>> f)
        {
            using (var c = UserDb())
            {
                return f(new StatisticsService(), c);
            }
        }

        [Fact]
        public void WordsAddedAreCountedPerDayFromTenDaysAgoThroughToday()
        {
            Word("a", Today.AddHours(9));
            Word("b", Today.AddMinutes(1));
            Word("c", Today.AddDays(-10).AddHours(23));
            Word("d", Today.AddDays(-11).AddHours(12));
            Word("e", null);

            // With span 10, index 0 is day -10, so "c" (day -10 at 23:00) lands there. "d" on day
            // -11 is outside the range, and "e" with no AddTime is not counted. "a" and "b" make
            // today's count 2.
            List<int> counts = Run((s, c) => s.avm(c, 10));
            Assert.Equal(11, counts.Count);
            Assert.Equal(1, counts[0]);
            Assert.Equal(2, counts[10]);
            Assert.Equal(3, counts.Sum());
        }

        [Fact]
        public void ReviewsCountOnlyDoneOnesAndMasteryOnlyRemembered()
        {
            Review("vague", Today.AddHours(1), 1);
            Review("kept", Today.AddHours(2), 2);
            Review("skipped", Today.AddHours(3), -1);
            Review("pending", Today.AddHours(4), 0);
            Review("old", Today.AddDays(-2).AddHours(1), 2);

            // avn counts reviews with Result 1 or 2 and leaves out -1 and 0, so today is 2 and
            // "old" on day -2 is 1. avo counts only Result 2, so today drops to 1.
            Assert.Equal(new[] { 1, 0, 2 }, Run((s, c) => s.avn(c, 2)));
            Assert.Equal(new[] { 1, 0, 1 }, Run((s, c) => s.avo(c, 2)));
        }

        [Fact]
        public void WeeklyCountsSumTheSevenDaysUpToEachDay()
        {
            Word("a", Today.AddDays(-8).AddHours(1));
            Word("b", Today.AddDays(-6).AddHours(1));
            Word("c", Today.AddHours(1));
            Review("r", Today.AddDays(-7).AddHours(1), 2);

            // Days -2, -1 and today: the seven days up to day -2 reach back to day -8, up to today to day -6.
            Assert.Equal(new[] { 2, 1, 2 }, Run((s, c) => s.avp(c, 2)));
            // Review "r" on day -7 falls inside the windows for days -2 and -1 but not today's,
            // which starts at day -6. avr gives the same list because its Result is 2.
            Assert.Equal(new[] { 1, 1, 0 }, Run((s, c) => s.avq(c, 2)));
            Assert.Equal(new[] { 1, 1, 0 }, Run((s, c) => s.avr(c, 2)));
        }

        [Fact]
        public void ReviewCountsGiveTheWordsReviewedThatOftenUpToTheHighest()
        {
            Word("a", Today, 1);
            Word("b", Today, 3);
            Word("c", Today, 3);
            Word("d", Today, 0);
            Word("e", Today, 5);

            // Index k holds the number of words with ReviewCount k+1: one word at 1, none at 2 and
            // two at 3. Words at 0 and at 5, above the highest count asked for, are not counted.
            Assert.Equal(new[] { 1, 0, 2 }, Run((s, c) => s.avs(c, 3)));
        }
    }
}
