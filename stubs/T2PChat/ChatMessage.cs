// Stand-in for the chat SDK's message types (not the SDK itself): only the members this project reads.
namespace T2PChat.Data
{
    public enum ChatMessageType
    {
        UserText,
        UserVoice
    }
}

namespace T2PChat.SimpleChat
{
    public class ChatMessage
    {
        public T2PChat.Data.ChatMessageType Type;
        public string Content;
        public string SenderId;
        public string SenderName;
    }
}
