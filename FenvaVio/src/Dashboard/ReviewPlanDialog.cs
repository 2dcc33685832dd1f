/*
 * The review plan dialog that the note book page's add menu opens for its note book. Nothing in the
 * program shows what it holds, so it is a plain window titled with the note book's name.
 */
using FenvaVio.Plug.Model.Spirit4;

namespace Dashboard
{
    public sealed class ReviewPlanDialog : BaseWindow
    {
        public ReviewPlanDialog(MyNoteBook noteBook)
        {
            Title = noteBook.NoteName;
        }
    }
}
