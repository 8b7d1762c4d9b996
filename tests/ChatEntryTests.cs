/*
 * Tests the chat entry. Entry spawns the prefab, gives the content text a 52-high rect and passes
 * a ChatMessage to SetData. The JSON helper builds the record that the entry parses for sender,
 * guild, sex and message type. The cases check the fields shown, the entry's height, the head menu
 * and voice actions, which entries destroy themselves, and how content that is not JSON is logged.
 */
using System.Linq;
using Galletor.Hunter.Controller;
using Galletor.Hunter.Controller.Attribute;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.View.Attribute;
using Galletor.Hunter.View.Dialog;
using T2PChat.Data;
using T2PChat.SimpleChat;
using UnityEngine;
using Xunit;

public class ChatEntryTests : ViewTest
{
    /// <summary>
    /// The quotes are escaped twice. The first escape is for C#; the second keeps them valid inside
    /// the Content string of the outer JSON.
    /// </summary>
    private const string Voice = "{\\\"Address\\\":\\\"http://voice.test/a\\\",\\\"FileName\\\":\\\"a.amr\\\",\\\"Length\\\":5}";

    private static AttrMsgItem Entry(string senderId, string senderName, string content, ChatMessageType type = ChatMessageType.UserText)
    {
        AttrMsgItem entry = Spawn<AttrMsgItem>("GUI/Attribute/AttrMsgItem");
        entry.Txt_Content.GetComponent<RectTransform>().rect = new Rect(0, 0, 300, 52);
        entry.SetData(new ChatMessage { SenderId = senderId, SenderName = senderName, Content = content, Type = type });
        return entry;
    }

    private static string Json(int sex, int type, string content, string uid = "10010", int societyId = 7)
    {
        // Content is pasted in raw, so any quotes it holds must already be JSON-escaped.
        return "{\"UID\":\"" + uid + "\",\"UName\":\"Lin\",\"SocietyID\":" + societyId + ",\"SocietyName\":\"Wolves\",\"Sex\":" + sex + ",\"VipLv\":0,\"Type\":" + type + ",\"Content\":\"" + content + "\"}";
    }

    [Fact]
    public void TextAndVoiceEntriesShowTheSenderAndTheirBody()
    {
        // This content starts with "~", but the voice entry's content does not; both are expected
        // to parse.
        AttrMsgItem text = Entry("10010", "Lin", "~" + Json(2, 1, "hello"));
        // A guild is named in fuchsia after the sender's name. With SocietyID 0, as in the voice
        // entry, only the name is shown.
        Assert.Equal("Lin<color=fuchsia>[Wolves]</color>", text.Txt_Name.text);
        Assert.Equal("hello", text.Txt_Content.text);
        Assert.False(text.Btn_Voice.gameObject.activeSelf);
        Assert.Equal("icon/woman_74", text.Image_Photo.overrideSprite.name);
        Assert.Equal("icon/headIcon/1", text.Image_PhotoIcon.overrideSprite.name);
        Assert.Equal("0", text.ISV_Vip.transform.GetChild(0).name);
        // With the 52-high content rect, the text entry is expected to be 92 high. The voice entry
        // is 70 high.
        Assert.Equal(92f, text.itemHeight);

        AttrMsgItem voice = Entry("10010", "Lin", Json(9, 2, Voice, societyId: 0));
        Assert.Equal("Lin", voice.Txt_Name.text);
        Assert.Equal("icon/man_74", voice.Image_Photo.overrideSprite.name);
        Assert.False(voice.Txt_Content.gameObject.activeSelf);
        Assert.Equal("5\"", TextOf(voice.Btn_Voice, "Text"));
        Assert.Equal(70f, voice.itemHeight);
    }

    [Fact]
    public void HeadMenuAndVoiceButtonLeadOn()
    {
        AttrMsgItem entry = Entry("10010", "Lin", Json(1, 2, Voice));
        // The menu is expected to open at the mouse position.
        Input.mousePosition = new Vector3(120, 80);
        entry.Image_PhotoIcon.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        MemberBtnListDialog menu = Object.FindObjectOfType<MemberBtnListDialog>();
        Assert.Equal(new Vector3(120, 80), menu.transform.position);
        Assert.Equal(new[] { true, false, false, false, true }, new[] { "ViewInfo", "PrivateChat", "Appoint", "Expel", "AddFriend" }.Select(b => Child(menu, b).gameObject.activeSelf));
        Click(menu, "ViewInfo");
        Assert.True(menu == null);
        // This back call produces the "main interface shown" line between the other two logged
        // lines.
        Singleton<AttributeController>.Instance.OnBack();

        entry.Image_PhotoIcon.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Click(Object.FindObjectOfType<MemberBtnListDialog>(), "AddFriend");
        // AddFriend records the request on the server but logs no screen.
        Assert.Equal(10010, GameServer.Server.FriendRequests[GameServer.Server.FriendRequests.Count - 1]);

        entry.Btn_Voice.onClick.Invoke();
        Assert.Equal(new[] { "user shown: 10010", "main interface shown", "voice played: http://voice.test/a a.amr" }, ScreenLog.Lines);
    }

    [Fact]
    public void MismatchedSendersAndEmptyVoicesAreDestroyedButPhpIsExempt()
    {
        // The entry destroys itself when the UID differs from the sender id, or when the name
        // differs. The php_system sender is exempt even though its UID is 0.
        Assert.True(Entry("10011", "Lin", Json(1, 1, "hi")) == null);
        Assert.True(Entry("10010", "Bob", Json(1, 1, "hi")) == null);
        Assert.Equal("hi", Entry("php_system", "System", Json(1, 1, "hi", uid: "0")).Txt_Content.text);
        // A voice message whose Address is false or empty is also destroyed. It counts as voice
        // through either the JSON Type 2 or the message type UserVoice.
        Assert.True(Entry("10010", "Lin", Json(1, 2, "{\\\"Address\\\":false}")) == null);
        Assert.True(Entry("10010", "Lin", Json(1, 1, "{\\\"Address\\\":\\\"\\\"}"), ChatMessageType.UserVoice) == null);
    }

    [Fact]
    public void ContentThatIsNotJsonIsLoggedAndLeavesTheEntry()
    {
        System.IO.StringWriter errors = new System.IO.StringWriter();
        // Debug.LogError writes to Console.Error, so the log is captured here and standard error
        // is then restored with a writer that flushes itself.
        System.Console.SetError(errors);
        AttrMsgItem entry = Entry("10010", "Lin", "~not json");
        System.Console.SetError(new System.IO.StreamWriter(System.Console.OpenStandardError()) { AutoFlush = true });
        Assert.False(entry == null);
        Assert.Equal("", entry.Txt_Name.text);
        Assert.Equal("~not json", errors.ToString().Trim());
    }
}
