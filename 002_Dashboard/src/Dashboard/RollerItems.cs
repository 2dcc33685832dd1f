/*
 * Two roller kinds that the roller window keeps lists of and removes, and that nothing in the
 * program creates: a message roller and a note roller.
 */
using Dashboard;

public class MessageRoller : FloatWindowBase
{
}

public class NoteRoller : FloatWindowBase
{
}
