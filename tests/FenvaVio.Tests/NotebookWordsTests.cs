using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The words of a note book: importing a word list, reviewing the imported set, starting a word's reviews again.</summary>
    public class NotebookWordsTests : DbTest
    {
        readonly UserWordService service = new UserWordService();

        static UserWord Word(DbSession c, string noteId, string word)
        {
            return c.Query<UserWord>().Where(w => w.NoteId == noteId && w.Word == word).FirstOrDefault();
        }

        [Fact]
        public void ImportingAddsEachNewWordOnceToThisNoteBookOnlyWithoutReviews()
        {
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1", new[] { 0, 0, 10 });
                UserWordServiceTests.AddNoteBook(c, "n2", new[] { 0, 0, 10 });
                service.FindOrAddUserWord(c, "apple", "n1", null);
                service.FindOrAddUserWord(c, "pear", "n2", null);

                List<UserWord> added = service.InsertMissingUserWords(c, new List<string> { "apple", "pear", "fig", "pear" }, "n1");

                Assert.Equal(new[] { "pear", "fig" }, added.Select(w => w.Word));
                Assert.Equal(3, c.Query<UserWord>().Where(w => w.NoteId == "n1").Count());
                // The page's review set: the note book's words with no AddTime and round 0.
                var toReview = c.Query<UserWord>().Where(w => w.NoteId == "n1" && w.AddTime == null && w.ReviewCount == 0).ToList();
                Assert.Equal(new[] { "fig", "pear" }, toReview.Select(w => w.Word).OrderBy(w => w));
                Assert.Empty(c.Query<ReviewPlan>().Where(p => p.NoteId == "n1" && p.Word != "apple").ToList());
            }
        }

        [Fact]
        public void AnImportedWordLeavesTheReviewSetAtItsFirstReview()
        {
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1", new[] { 0, 0, 10 }, new[] { 1, 0, 0 });
                UserWord fig = service.InsertMissingUserWords(c, new List<string> { "fig" }, "n1").Single();

                ReviewPlan next = service.MarkReviewed(c, fig.UserWordId, 0);

                UserWord saved = Word(c, "n1", "fig");
                Assert.NotNull(saved.AddTime);
                Assert.Equal(1, saved.ReviewCount);
                Assert.Equal(0, next.Result);
            }
        }

        [Fact]
        public void StartingAWordAgainPlansTheStepOfItsStoredRound()
        {
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1", new[] { 0, 0, 10 }, new[] { 2, 0, 0 });
                UserWord fig = service.InsertMissingUserWords(c, new List<string> { "fig" }, "n1").Single();
                c.TrackEntity(fig);
                fig.ReviewCount = 1;
                c.Update(fig);

                ReviewPlan plan = service.GetNextReviewPlan(c, fig.UserWordId, 0);

                Assert.InRange(plan.ReviewTime.Value, DateTime.Now.AddDays(2).AddMinutes(-1), DateTime.Now.AddDays(2).AddMinutes(1));
                Assert.Equal("n1", plan.NoteId);
                Assert.Equal(plan.ReviewId, c.Query<ReviewPlan>().Where(p => p.UserWordId == fig.UserWordId).ToList().Single().ReviewId);
            }
        }
    }
}
