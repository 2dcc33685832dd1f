namespace Dashboard
{
    /// <summary>
    /// The chat message views (MessageBubble, MessageView); nothing calls a member through it.
    /// </summary>
    public interface IMessageView
    {
    }
}
