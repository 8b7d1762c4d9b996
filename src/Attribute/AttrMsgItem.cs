/*
 * Displays one chat message row. SetData takes the message and parses its Content as JSON into
 * NormalChatData, dropping a leading "~" first, then builds the row. The row shows the sender's
 * name with any society tag, an avatar chosen by sex, a VIP head icon and either the text or a
 * voice button. Rows whose payload sender does not match the message's sender are destroyed,
 * except senders whose id starts with "php", and so are voice rows without an address. Clicking
 * the head opens a member menu, and clicking the voice button plays the recorded clip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Galletor.DataBase;
using Galletor.Framework.Log;
using Galletor.Hunter.Util;
using Galletor.Hunter.View.Common;
using T2PChat.Data;
using T2PChat.SimpleChat;
using Galletor.Hunter.Controller.Attribute;
using Galletor.Hunter.Controller.MainInterface;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.View.Dialog;

namespace Galletor.Hunter.View.Attribute
{
    public class AttrMsgItem : MonoBehaviour
    {

        public Text Txt_Name;
        public Text Txt_Content;
        public Button Btn_Voice;
        public Image Image_Photo;
        public Image Image_PhotoIcon;
        public ImgStrView ISV_Vip;

        private ChatMessage _data;
        /// <summary>
        /// Set only by SetData. Everything shown, including the sender check and the row height,
        /// reads from it.
        /// </summary>
        private NormalChatData ChatUserData;
        private string _voiceUrl;
        private string _voiceFilename;


        public float itemHeight
        {
            get
            {
                // Voice rows have a fixed height of 70. Text rows take the laid-out text height
                // plus 40, so text 60 high gives a row of 100.
                if (_data.Type == ChatMessageType.UserVoice || ChatUserData.Type == 2)
                    return 70f;
                var itemLen = Txt_Content.GetComponent<RectTransform>().rect.height;

                return itemLen + 40;
            }
        }

        public void SetData(ChatMessage data)
        {
            _data = data;
            try
            {
                var jsonString = _data.Content;
                // A leading "~" is removed before parsing; the rest must be JSON matching
                // NormalChatData.
                if (jsonString.StartsWith("~"))
                    jsonString = jsonString.Substring(1);
                ChatUserData = LitJson.JsonMapper.ToObject<NormalChatData>(jsonString);
                updateView();
            }
            catch (Exception)
            {
                // A parse or display failure is logged with the raw content instead of being
                // thrown, which may leave the row partly filled.
                MLogger.LogError(_data.Content);
            }
        }

        private void updateView()
        {
            if (_data == null)
            {
                return;
            }

            // The row is kept only when the payload UID equals the sender id and the payload name
            // contains the sender name.
            if (ChatUserData.UID != _data.SenderId || !ChatUserData.UName.Contains(_data.SenderName))
            {
                // Messages from sender ids starting with "php" skip the identity check and are
                // always shown.
                if (!_data.SenderId.StartsWith("php"))
                {
                    Destroy(gameObject);
                    return;
                }
            }

            Txt_Name.text = ChatUserData.UName;
            if (ChatUserData.SocietyID != 0)
            {
                // A non-zero society id appends the society name in square brackets, colored with
                // a rich-text tag.
                Txt_Name.text += "<color=fuchsia>[" + ChatUserData.SocietyName + "]</color>";
            }

            string URL = string.Empty;
            // Sex 1, 2 and 3 choose the man, woman and barbarian avatars, and any other value
            // falls back to the man avatar.
            switch (ChatUserData.Sex)
            {
                case 1:
                    URL = "icon/man_74";
                    break;
                case 2:
                    URL = "icon/woman_74";
                    break;
                case 3:
                    URL = "icon/barbarian_74";
                    break;
                default:
                    URL = "icon/man_74";
                    break;
            }
            Image_Photo.overrideSprite = Resources.Load(URL, typeof(Sprite)) as Sprite;
            if (Image_PhotoIcon.GetComponent<Button>() != null)
            {
                Image_PhotoIcon.GetComponent<Button>().onClick.RemoveAllListeners();
                Image_PhotoIcon.GetComponent<Button>().onClick.AddListener(ClickHead);
            }

            // VIP level 0 uses head icon "1"; other levels use the icon named after the level.
            string path = ChatUserData.VipLv == 0 ? "1" : ChatUserData.VipLv.ToString();
            Image_PhotoIcon.overrideSprite = Resources.Load<Sprite>("icon/headIcon/" + path);
            ISV_Vip.SetValue(ChatUserData.VipLv, pivotType: ImgStrView.PivotType.Left);

            // A row counts as voice when either the message type is UserVoice or the payload Type
            // is 2. The same test decides itemHeight.
            if (_data.Type != ChatMessageType.UserVoice && ChatUserData.Type != 2)
            {
                Txt_Content.text = ChatUserData.Content;

                Txt_Content.gameObject.SetActive(true);
                Btn_Voice.gameObject.SetActive(false);
            }
            else
            {
                Txt_Content.gameObject.SetActive(false);
                Btn_Voice.gameObject.SetActive(true);

                var json = LitJson.JsonParse.decode(ChatUserData.Content);
                // For a voice row, Content is itself JSON with Address, FileName and Length. An
                // Address that reads as false destroys the row.
                if (!(bool)json["Address"])
                {
                    Destroy(gameObject);
                    return;
                }
                _voiceUrl = json["Address"].GetType<string>();
                _voiceFilename = json["FileName"].GetType<string>();

                // Length is shown followed by a double-quote mark, as a duration label.
                Btn_Voice.transform.FindChild("Text").GetComponent<Text>().text = json["Length"] + "\"";

                Btn_Voice.onClick.RemoveAllListeners();
                Btn_Voice.onClick.AddListener(ClickVoiceMsg);
            }
        }

        private void ClickHead()
        {
            var position = Input.mousePosition;
            // These five flags are passed to the member button list dialog, which decides from
            // them which buttons to show.
            var MemberBtnList = new bool[]
                            {
                                true,
                                false,
                                false,
                                false,
                                true
                            };
            DialogSystem.Instance.ShowSocietyMemberBtnList(position, null, (MemberBtnListDialog.ButtonName name) =>
            {
                switch (name)
                {
                    case MemberBtnListDialog.ButtonName.ViewInfo:
                        // Opens the sender's profile, passing
                        // MainInterfaceController.Instance.Show as the callback.
                        AttributeController.Instance.ShowUser(ChatUserData.UID, MainInterfaceController.Instance.Show);
                        break;
                    case MemberBtnListDialog.ButtonName.AddFriend:
                        // The friend request needs the UID as an integer, so a non-numeric UID
                        // makes int.Parse throw here.
                        Singleton<Galletor.Hunter.Model.Friends.FriendModel>.Instance.AddFriend(int.Parse(ChatUserData.UID));
                        break;
                }
            }
                    , MemberBtnList);
        }
        private void ClickVoiceMsg()
        {
            // Plays the clip using the address and file name saved when the row was built.
            MainInterfaceController.Instance.PlayVoice(_voiceUrl, _voiceFilename);
        }

    }
}
