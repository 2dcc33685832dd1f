using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The word summary editor's save, through the repositories its OK button uses.</summary>
    public class WordEditorTests : DbTest
    {
        static readonly string[] SummaryItems = { "总结.分词", "总结.词性", "总结.我的理解", "总结.音标" };

        [Fact]
        public void ANewSummaryBecomesANotebookWordWithFourItemsThatEditingFindsAgain()
        {
            var repo = new ResLibraryRepository();
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1", new[] { 0, 0, 10 });

                // OK on a new summary: its name joins the notebook's words, then each item is
                // found or made under its own library and given what its panel holds.
                new UserWordService().AddUserWordsForNote(c, new List<string> { "apple" }, "n1");
                foreach (string type in SummaryItems)
                {
                    MyResLibraryItem item = repo.GetOrCreateResLibraryItem(c, "apple", "n1", type);
                    c.TrackEntity(item);
                    item.HoverTip = "[\"" + type + "\"]";
                    c.Update(item);
                }
                repo.GetOrCreateResLibraryItem(c, "pear", "n1", SummaryItems[0]);

                Assert.Equal("n1", c.Query<UserWord>().ToList().Single(w => w.Word == "apple").NoteId);
                Assert.Equal(SummaryItems.Select(t => "n1" + t).OrderBy(r => r),
                    c.Query<MyResLibrary>().ToList().Select(l => l.ResId).OrderBy(r => r));
                // Editing loads the items by name, notebook and item type: the same rows, as saved.
                foreach (string type in SummaryItems)
                {
                    MyResLibraryItem again = repo.GetOrCreateResLibraryItem(c, "apple", "n1", type);
                    Assert.Equal(("n1" + type, "[\"" + type + "\"]"), (again.ResId, again.HoverTip));
                }
                Assert.Equal(5, c.Query<MyResLibraryItem>().Count());
            }
        }
    }
}
