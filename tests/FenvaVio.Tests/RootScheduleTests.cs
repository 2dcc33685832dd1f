using System;
using System.Linq;
using FenvaVio.Plug.Model.Local;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>
    /// The roller's word-root card schedules roots through UserWordService on the user's MdUserRoot
    /// rows: afn(root, time) records a review and the next one, afp(root) plans the root for today.
    /// The card itself is a WPF class, so it has none here.
    /// </summary>
    public class RootScheduleTests : DbTest
    {
        static MdUserRoot[] Rows()
        {
            using (var c = UserDb()) return c.Query<MdUserRoot>().ToList().ToArray();
        }

        [Fact]
        public void EachReviewCountsOnceOnTheUsersOwnRowAndSetsTheNextReview()
        {
            var root = new MdDictRoot { RootId = "r1", RootName = "spect" };
            var tomorrow = new DateTime(2030, 1, 2, 3, 4, 5);
            var service = new UserWordService();

            service.afn(root, new DateTime(2030, 1, 1));
            service.afn(root, tomorrow);

            MdUserRoot row = Rows().Single();
            Assert.Equal(AppHost.hhv().hid().userId, row.UserId);
            Assert.Equal("r1", row.RootId);
            Assert.Equal(2, row.ReviewCount);
            Assert.Equal(tomorrow, row.ReviewTime);
            Assert.Equal(row.URID, root.URID);
            Assert.Equal(2, root.ReviewCount);
            Assert.Equal(tomorrow, DateTime.Parse(root.ReviewTime));
        }

        [Fact]
        public void PlanningForTodayMovesTheNextReviewToNowWithoutCountingAndSkipsUnreviewedRoots()
        {
            var reviewed = new MdDictRoot { RootId = "r1" };
            var unreviewed = new MdDictRoot { RootId = "r2" };
            var service = new UserWordService();
            service.afn(reviewed, DateTime.Now.AddDays(1));
            DateTime before = DateTime.Now.AddSeconds(-1);

            service.afp(reviewed);
            service.afp(unreviewed);

            MdUserRoot row = Rows().Single();
            Assert.Equal(1, row.ReviewCount);
            Assert.InRange(row.ReviewTime, before, DateTime.Now);
            Assert.Equal(row.ReviewTime.ToString("yyyy-MM-dd HH:mm:ss"), reviewed.ReviewTime);
            Assert.Null(unreviewed.ReviewTime);
        }
    }
}
