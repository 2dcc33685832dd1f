/*
 * Checks rules that model properties compute on their own, with no database. Each assertion builds
 * an object with chosen values and compares the computed result or text.
 */
using System;
using FenvaVio.Plug.Model.Net;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using Milevio.Application.Web.Api.Model;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The rules the library's models carry and the program's screens show.</summary>
    public class LibraryModelTests
    {
        [Fact]
        public void NoteBookProgressIsARateCappedAtOneHundred()
        {
            // ReviewProgress is ReadyReviewCount over NeedReviewCount as a percentage: 15/20 gives
            // 75, and 25/20 would give 125 but is capped at 100. A NeedReviewCount of zero gives
            // 0.
            Assert.Equal(75, new MyNoteBook { NeedReviewCount = 20, ReadyReviewCount = 15 }.ReviewProgress);
            Assert.Equal(100, new MyNoteBook { NeedReviewCount = 20, ReadyReviewCount = 25 }.ReviewProgress);
            Assert.Equal(0, new MyNoteBook { NeedReviewCount = 0, ReadyReviewCount = 5 }.ReviewProgress);
            // FinishProgress follows the same rule on FinishNum over WordNum: 45/300 is 15, and a
            // null WordNum gives 0.
            Assert.Equal(15, new MyNoteBook { WordNum = 300, FinishNum = 45 }.FinishProgress);
            Assert.Equal(0, new MyNoteBook { WordNum = null, FinishNum = 45 }.FinishProgress);
        }

        [Fact]
        public void ReviewPlanTellsTimeToNextReviewAndOverdueTime()
        {
            Assert.Equal("未知", new ReviewPlan().NextReviewTime);
            // The extra 30 seconds keep the remaining time above 1 day 5 minutes while the test
            // runs, because the text shows whole minutes only.
            var due = new ReviewPlan { ReviewTime = DateTime.Now.AddDays(1).AddMinutes(5).AddSeconds(30) };
            Assert.Equal("1天5分钟后", due.NextReviewTime);
            Assert.Equal("未超时", due.TimeoutShow);
            var overdue = new ReviewPlan { ReviewTime = DateTime.Now.AddHours(-2).AddMinutes(-3).AddSeconds(-30) };
            Assert.Equal("2小时3分钟", overdue.TimeoutShow);
        }

        [Fact]
        public void ChineseMeaningKeepsTheFirstTwoChineseRuns()
        {
            // Only the first two Chinese runs are kept, joined by a full-width semicolon.
            // Part-of-speech marks and English are dropped, and a definition with no Chinese gives
            // an empty string.
            Assert.Equal("苹果；苹果树", new EnglishLib { mean_cn = "n. 苹果, 苹果树; apple 公司" }.MatchChineseMean());
            Assert.Equal(string.Empty, new EnglishLib { mean_cn = "n. apple" }.MatchChineseMean());
        }

        [Fact]
        public void MembershipEndsOnItsExpiryDay()
        {
            // A membership whose expiry date is today already counts as ended.
            Assert.False(new UserInfo { VipExpiryDate = DateTime.Today }.IsVip);
            Assert.True(new UserInfo { VipExpiryDate = DateTime.Today.AddDays(1) }.IsVip);
        }
    }
}
