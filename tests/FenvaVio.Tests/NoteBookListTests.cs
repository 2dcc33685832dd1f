using System;
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The note books that the note pickers list (AppHost.hie), with their word counts.</summary>
    public class NoteBookListTests : DbTest
    {
        // hie() keeps its list for the life of the program, so this is the one test that calls it.
        [Fact]
        public void NoteBooksAreReadOnceInCreationOrderWithTheirWordCountsAndThenKept()
        {
            using (var c = UserDb())
            {
                c.Insert(new MyNoteBook { NoteId = "late", NoteName = "Later", IsReview = true, CreateTime = new DateTime(2024, 5, 2) });
                c.Insert(new MyNoteBook { NoteId = "early", NoteName = "Earlier", IsReview = false, CreateTime = new DateTime(2024, 5, 1) });
                foreach (var word in new[] { "apple", "pear" })
                {
                    c.Insert(new UserWord { UserWordId = Guid.NewGuid().ToString(), Word = word, NoteId = "late" });
                }
                c.Insert(new UserWord { UserWordId = Guid.NewGuid().ToString(), Word = "plum", NoteId = "other" });

                var notes = AppHost.GetInstance().hie();
                Assert.Equal(new[] { "early", "late" }, notes.Select(n => n.NoteId));
                Assert.Equal(new[] { "Earlier", "Later" }, notes.Select(n => n.NoteName));
                Assert.Equal(new[] { 0, 2 }, notes.Select(n => n.DictNum));
                Assert.Equal(new bool?[] { false, true }, notes.Select(n => n.IsReview));

                // A count a page adds to a kept note stays; a note book added later is not read again.
                notes[1].DictNum += 3;
                c.Insert(new MyNoteBook { NoteId = "new", NoteName = "New", CreateTime = new DateTime(2024, 5, 3) });
                Assert.Same(notes, AppHost.GetInstance().hie());
                Assert.Equal(new[] { 0, 5 }, AppHost.GetInstance().hie().Select(n => n.DictNum));
            }
        }
    }
}
