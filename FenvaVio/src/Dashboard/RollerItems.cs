/*
 * A roller kind that the roller window keeps a list of and removes, and that nothing in the
 * program creates: a note roller.
 */
using Dashboard;

public class NoteRoller : FloatWindowBase
{
}
