// The engine's part for a try of the five views: it starts the stand-in game server, opens each
// view as the game does, clicks, types and advances time, and prints what the views show.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using T2PChat.SimpleChat;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.Model.Equipment;
using Galletor.Hunter.Model.Package;
using Galletor.Hunter.Model.User;
using Galletor.Hunter.View.Attribute;
using Galletor.Hunter.View.Dialog;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Transform.Find takes a slash-separated path of child names under the view; a missing child
    /// or Text gives a NullReferenceException here.
    /// </summary>
    static string Show(Component view, string path)
    {
        return view.transform.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Tweens move only inside DOTween.ManualUpdate, so each call advances every running tween by
    /// the given seconds, passed as both the scaled and the unscaled time.
    /// </summary>
    static void Tick(float seconds)
    {
        DOTween.ManualUpdate(seconds, seconds);
    }

    public static void Main()
    {
        // The server must be listening before any view posts a request, and it uses the same
        // Config/server address that HTTP posts to.
        GameServer.Server.Start(Resources.Load<TextAsset>("Config/server").text.Trim());
        // The first read of Singleton<UserModel>.Instance creates the shared player, so every
        // later read sees these values.
        UserModel user = Singleton<UserModel>.Instance;
        user.Uid = 10086;
        user.Level = 35;
        user.Diamond = 1000;
        user.Viplv = 1;
        user.VipPoint = 300;

        AttrBuyItemView buy = DialogSystem.Instance.OpenDialog<AttrBuyItemView>();
        buy.Init(101, 3, () => Console.WriteLine("buy: callback ran"));
        Console.WriteLine("buy: {0}, {1} a piece, up to {2}; {3} cost {4}", buy.ItemNameText.text, buy.ItemPriceText.text, buy.ItemMaxNumText.text, buy.IFNum.text, buy.ItemBuyPriceText.text);
        buy.AddBtn.onClick.Invoke();
        buy.IFNum.text = "150";
        Console.WriteLine("buy: after + and typing 150: {0} cost {1}", buy.IFNum.text, buy.ItemBuyPriceText.text);
        buy.IFNum.text = "5";
        buy.BuyBtn.onClick.Invoke();
        // Items[101] throws KeyNotFoundException if the purchase did not put item 101 in the
        // package.
        Console.WriteLine("buy: package holds {0} of item 101", Singleton<PackageModel>.Instance.Items[101].num);

        EquipmentModel.Instance.CommendEquipments.Add(new CommendEquipmentVO { Part = 1, ItemId = 104 });
        GameObject slotObject = Object.Instantiate(Resources.Load<GameObject>("GUI/Attribute/AttrEquipItem"));
        // Weapon is the EquipmentPartEntity.Entitys key for part 1, the part the recommendation
        // above was added for.
        slotObject.name = "Weapon";
        AttrEquipItem slot = slotObject.GetComponent<AttrEquipItem>();
        slot.SetData(null);
        // Half a second of tween time passes before the plus image's alpha is read.
        Tick(0.5f);
        Console.WriteLine("slot: empty, plus alpha {0} half a second in", slot.transform.Find("Add").GetComponent<Image>().color.a);
        slot.SetData(new PackageInfoVO { itemId = 103, level = 3 });
        Console.WriteLine("slot: {0} {1}, new mark {2}", Show(slot, "EquipInfo/PlusText"), Show(slot, "EquipInfo/LevelText"), slot.transform.Find("newIcon").gameObject.activeSelf);

        AttrMsgItem entry = Object.Instantiate(Resources.Load<GameObject>("GUI/Attribute/AttrMsgItem")).GetComponent<AttrMsgItem>();
        // After the leading character, the content is JSON with NormalChatData's fields; Type 1 is
        // not the voice type, so Content is plain text.
        entry.SetData(new ChatMessage { SenderId = "10010", SenderName = "Lin", Content = "~{\"UID\":\"10010\",\"UName\":\"Lin\",\"SocietyID\":7,\"SocietyName\":\"Wolves\",\"Sex\":2,\"VipLv\":3,\"Type\":1,\"Content\":\"hello\"}" });
        Console.WriteLine("chat: {0}: {1}", entry.Txt_Name.text, entry.Txt_Content.text);
        entry.Image_PhotoIcon.GetComponent<Button>().onClick.Invoke();
        // FindObjectOfType gives null if the photo click opened no menu. The AddFriend button's
        // listener calls back first and then closes the menu.
        Object.FindObjectOfType<MemberBtnListDialog>().transform.Find("AddFriend").GetComponent<Button>().onClick.Invoke();

        DialogSystem.Instance.ShowSettingDialog();
        GameSettingDialog setting = Object.FindObjectOfType<GameSettingDialog>();
        setting.SmeltOpenBtn.onClick.Invoke();
        // The knob's tween runs for 0.3 seconds before its x is read.
        Tick(0.3f);
        Console.WriteLine("setting: {0}, auto-smelt knob at x {1}", setting.UIDText.text, setting.SmeltOpenBtn.transform.Find("Button").localPosition.x);
        setting.OK_Btn.onClick.Invoke();
        Console.WriteLine("setting: {0}", Object.FindObjectOfType<ConfirmDialog>().ContentText.text);

        VipDialogView vip = DialogSystem.Instance.OpenDialog<VipDialogView>();
        vip.Init();
        Console.WriteLine("vip: {0}, {1} more diamonds, bar {2}", vip.VipLvText.text, vip.DiamondNumText.text, Show(vip.VipSlider, "Text"));
        vip.RightButton.onClick.Invoke();
        // Two updates are needed when a tween starts during an update, for example from another
        // tween's OnComplete, because such a tween only moves from the next update.
        Tick(0.1f);
        Tick(0.1f);
        Console.WriteLine("vip: page 2 shows search every {0}", Show(vip.VipInfo.transform, "IntervalText/Text"));
    }
}
