/*
 * The entries (words) of the user's word books, kept in the user DB's UserBookDict table: a book's
 * entry and learned counts, the entries whose word holds a search key, and removal of entries by
 * id or of a whole book's entries. The pages call each job by the one name aew/aex.
 */
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Net;

public sealed class BookStatistics
{
    /// <summary>How many entries the book has and how many of them are learned.</summary>
    public void aew(string bookId, out int dictNum, out int learnNum)
    {
        using (DbSession db = AppHost.GetInstance().GetUserDb())
        {
            dictNum = db.Query<UserBookDict>().Where(d => d.BookId == bookId).Count();
            learnNum = db.Query<UserBookDict>().Where(d => d.BookId == bookId && d.IsLearned == true).Count();
        }
    }

    /// <summary>At most max entries whose word holds key; an empty key matches every entry.</summary>
    public List<UserBookDict> aew(string key, int max)
    {
        using (DbSession db = AppHost.GetInstance().GetUserDb())
        {
            return db.Query<UserBookDict>().Where(d => d.DictName.Contains(key)).Take(max).ToList();
        }
    }

    public void aew(List<string> bookDictIds)
    {
        using (DbSession db = AppHost.GetInstance().GetUserDb())
        {
            db.Delete<UserBookDict>(d => bookDictIds.Contains(d.BookDictId));
        }
    }

    /// <summary>Removes the book's entries.</summary>
    public void aex(string bookId)
    {
        using (DbSession db = AppHost.GetInstance().GetUserDb())
        {
            db.Delete<UserBookDict>(d => d.BookId == bookId);
        }
    }
}
