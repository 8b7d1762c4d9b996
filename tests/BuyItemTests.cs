/*
 * Tests the buy-item dialog. Each case opens it through DialogSystem and calls Init with an item
 * id, a default quantity and an optional callback. It then drives the plus, minus and buy buttons
 * and the quantity field, and reads the dialog's texts and sprites, the server's item counts, the
 * confirm text and ScreenLog.
 */
using System.Collections.Generic;
using Galletor.Hunter.Controller;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.Model.Package;
using Galletor.Hunter.Util;
using Galletor.Hunter.View.Attribute;
using UnityEngine;
using Xunit;

public class BuyItemTests : ViewTest
{
    /// <summary>
    /// Init runs after the dialog opens, so each case passes its own item, quantity and callback.
    /// </summary>
    private AttrBuyItemView Open(int itemId, int defaultValue, System.Action callback = null)
    {
        AttrBuyItemView view = DialogSystem.Instance.OpenDialog<AttrBuyItemView>();
        view.Init(itemId, defaultValue, callback);
        return view;
    }

    [Fact]
    public void ShowsTheItemAndThePlusAndMinusMoveTheTotal()
    {
        // Item 101 has a unit price of 20 and a limit of 99, so a default of 3 gives a total of 3
        // × 20 = 60.
        AttrBuyItemView view = Open(101, 3);
        Assert.Equal("购买道具", TextOf(view, "TopName/name"));
        Assert.Equal("单价", TextOf(view, "TopInfo/ItemPriceText"));
        Assert.Equal(new[] { "强化石", "20", "99", "3", "60" }, new[] { view.ItemNameText.text, view.ItemPriceText.text, view.ItemMaxNumText.text, view.IFNum.text, view.ItemBuyPriceText.text });
        Assert.Equal("icon/item_1", SpriteOf(view, "TopInfo/ItemIcon/Image"));
        Assert.Equal("icon/0", SpriteOf(view, "TopInfo/ItemIcon"));
        Assert.Equal("UI/Common/WenZi/zi-goumai", Child(view, "MiddleInfo/BuyBtn/Image").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Plus makes the quantity 4, so the total is 80. Two presses of minus then make it 2, so
        // the total is 40.
        view.AddBtn.onClick.Invoke();
        Assert.Equal("80", view.ItemBuyPriceText.text);
        view.ReduceBtn.onClick.Invoke();
        view.ReduceBtn.onClick.Invoke();
        Assert.Equal("2", view.IFNum.text);
        Assert.Equal("40", view.ItemBuyPriceText.text);
    }

    [Fact]
    public void FrameFollowsQualityAndOnlyHighQualitiesGetTheEffect()
    {
        AttrBuyItemView view = Open(104, 1);
        Assert.Equal("icon/Purple", SpriteOf(view, "TopInfo/ItemIcon"));
        Assert.Equal("icon/item_104", SpriteOf(view, "TopInfo/ItemIcon/Image"));
        // For item 104 the frame is purple and a second child under the icon holds the effect.
        // Item 102 gets a green frame and keeps only its image child.
        Assert.Equal("VFX/Textures/zsfix", Child(view, "TopInfo/ItemIcon").GetChild(1).name);
        view.Init(102, 1, null);
        Assert.Equal("icon/Green", SpriteOf(view, "TopInfo/ItemIcon"));
        Assert.Equal(1, Child(view, "TopInfo/ItemIcon").childCount);
        // The effect component is removed and Init runs again, so the purple frame is still
        // expected without it.
        Object.Destroy(view.ItemIcon.GetComponent<UIUVEffectItem>());
        view.Init(104, 1, null);
        Assert.Equal("icon/Purple", SpriteOf(view, "TopInfo/ItemIcon"));
    }

    [Fact]
    public void QuantityStaysBetweenZeroAndTheStackLimit()
    {
        AttrBuyItemView view = Open(105, 5);
        // Item 105 has a limit of 5, so plus stays at 5 and a typed 150 falls back to 5. A total
        // of 2500 for 5 gives a unit price of 500.
        view.AddBtn.onClick.Invoke();
        Assert.Equal("5", view.IFNum.text);
        view.IFNum.text = "150";
        Assert.Equal("5", view.IFNum.text);
        Assert.Equal("2500", view.ItemBuyPriceText.text);
        // An empty field gives a total of 0, and minus on it leaves the field empty.
        view.IFNum.text = "";
        Assert.Equal("0", view.ItemBuyPriceText.text);
        view.ReduceBtn.onClick.Invoke();
        Assert.Equal("", view.IFNum.text);
    }

    [Fact]
    public void BuyingAppliesThePackageChangeRunsTheCallbackAndCloses()
    {
        bool called = false;
        AttrBuyItemView view = Open(104, 2, () => called = true);
        view.Init(104, 2, () => called = true);
        // The test expects a single increase of 2 from one click, even though Init has run twice
        // with the same callback.
        int before = GameServer.Server.Counts.GetValueOrDefault(104);
        view.BuyBtn.onClick.Invoke();
        Assert.Equal(before + 2, GameServer.Server.Counts[104]);
        Assert.Equal(before + 2, Singleton<PackageModel>.Instance.Items[104].num);
        // Only this line is logged, so buying opens no other screen.
        Assert.Equal(new[] { "artifact updated" }, ScreenLog.Lines);
        Assert.True(called);
        Assert.True(view == null);
    }

    [Fact]
    public void NothingIsSentForNoQuantityOrTooFewDiamonds()
    {
        AttrBuyItemView view = Open(105, 0);
        // A quantity of 0 raises no confirm. Three of item 105 costs more diamonds than the player
        // has, so the confirm appears, nothing reaches the server and the dialog stays open.
        view.BuyBtn.onClick.Invoke();
        Assert.Null(Confirm());
        view.IFNum.text = "3";
        view.BuyBtn.onClick.Invoke();
        Assert.Equal("钻石不足", Confirm());
        Assert.False(GameServer.Server.Counts.ContainsKey(105));
        Assert.False(view == null);
    }

    [Fact]
    public void OtherWaysAndRechargeLeadToTheirScreensAndClose()
    {
        // There are five buttons but four log lines: the Mask closes the dialog without showing a
        // screen. The log order follows the three ways and then recharge.
        foreach (string button in new[] { "BottomInfo/WayGrid/WayDetail1/Button", "BottomInfo/WayGrid/WayDetail2/Button", "BottomInfo/WayGrid/WayDetail3/Button", "MiddleInfo/RechargeBtn", "Mask" })
        {
            AttrBuyItemView view = Open(101, 1);
            Click(view, button);
            Assert.True(view == null);
        }
        Assert.Equal(new[] { "smelt screen shown", "adventure shown: WorldBoss", "shop shown: Shop Treasure", "recharge screen shown" }, ScreenLog.Lines);
    }

    [Fact]
    public void WorldBossBelowItsUnlockLevelShowsTheTips()
    {
        // Level 29 is one below the unlock level the tip names. The dialog still closes, but no
        // screen is logged.
        User.Level = 29;
        Click(Open(101, 1), "BottomInfo/WayGrid/WayDetail2/Button");
        Assert.Equal("世界Boss将在30级开启", Confirm());
        Assert.Empty(ScreenLog.Lines);
    }
}
