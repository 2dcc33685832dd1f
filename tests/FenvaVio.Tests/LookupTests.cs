/*
 * Builds a note book with three step arrays and adds apple with a fresh ReviewPlan. It then
 * refreshes the word's schedule and reads the word and its plans back in the same session.
 */
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The look-up window's save of a word (UserWordService, as WordLookupWindow.SaveAndHide calls it).</summary>
    public class LookupTests : DbTest
    {
        readonly UserWordService service = new UserWordService();

        [Fact]
        public void SavingALookedUpWordWithAddToReviewClosesItsOpenPlanAndEndsItsSteps()
        {
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1", new[] { 0, 0, 5 }, new[] { 1, 0, 0 }, new[] { 2, 0, 0 });
                UserWord word = service.FindOrAddUserWord(c, "apple", "n1", new ReviewPlan());
                service.RefreshReviewSchedule(c, word.UserWordId);

                UserWord saved = c.Query<UserWord>().Where(w => w.UserWordId == word.UserWordId).ToList().Single();
                // After the refresh, the review count matches the three steps given to the note
                // book and the forget count stays 0. Every plan of the word is closed with Result
                // 1, and no next plan exists for that count.
                Assert.Equal(3, saved.ReviewCount);
                Assert.Equal(0, saved.ForgetConut);
                Assert.All(c.Query<ReviewPlan>().Where(p => p.UserWordId == word.UserWordId).ToList(), p => Assert.Equal(1, p.Result));
                Assert.Null(service.GetNextReviewPlan(c, word.UserWordId, (int)saved.ReviewCount));
            }
        }
    }
}
