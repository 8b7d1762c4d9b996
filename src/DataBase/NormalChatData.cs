namespace Galletor.DataBase
{
    /// <summary>
    /// The sender and the body of a chat message, as its content's JSON holds them. Type 2 is a
    /// voice message, whose Content is JSON again.
    /// </summary>
    public class NormalChatData
    {
        public string UID;
        public string UName;
        public int SocietyID;
        public string SocietyName;
        public int Sex;
        public int VipLv;
        public int Type;
        public string Content;
    }
}
