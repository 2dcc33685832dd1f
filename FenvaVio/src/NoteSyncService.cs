using FenvaVio.Plug.Model.Spirit4;
using System.Collections.Generic;

/// <summary>
/// Keeps the local note books in step with what a page has told the server: the user's entries
/// (by id) that were added to a note book move into it locally.
/// </summary>
public sealed class NoteSyncService
{
    /// <summary>Moves the entries whose ids are given into note noteId, each with a new sync version so that the next push sends it.</summary>
    public void aas(List<string> dictIds, string noteId)
    {
        int version = SyncClock.ady(true);
        using (DbSession db = AppHost.hhv().hio())
        {
            db.Update<UserWord>(w => dictIds.Contains(w.UserWordId), w => new UserWord { NoteId = noteId, SynchVersion = version });
        }
    }
}
