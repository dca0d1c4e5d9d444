/*
 * Kinds of chat server messages, from auth and connection to ping, pong, post and subscription
 * changes.
 */
namespace Rambo.Chat
{
    public enum ServerMessageType
    {
        auth,
        authComplete,
        complaint,
        connected,
        disconnected,
        error,
        message,
        ping,
        pong,
        post,
        subscribe,
        unsubscribe,
        rename
    }
}
