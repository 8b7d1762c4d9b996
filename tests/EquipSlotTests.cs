/*
 * Tests the equipment slot. Each slot is spawned from its prefab and named after the part it
 * shows, and SetData then fills it with an item or with null. The cases check the blinking plus on
 * an empty slot, the frame, icon, level and enhancement marks of a worn item, and when the
 * new-item hint shows. The hint depends on the recommendations in EquipmentModel and on the
 * passport controller's game mode.
 */
using Galletor.Hunter.Model.Equipment;
using Galletor.Hunter.Model.Package;
using Galletor.Hunter.Platform;
using Galletor.Hunter.Platform.VO;
using Galletor.Hunter.View.Attribute;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EquipSlotTests : ViewTest
{
    private static AttrEquipItem Slot(string part)
    {
        AttrEquipItem slot = Spawn<AttrEquipItem>("GUI/Attribute/AttrEquipItem");
        // The object name is the part. The tests pair Weapon, Helmet and Belt with recommendation
        // parts 1, 2 and 4.
        slot.gameObject.name = part;
        return slot;
    }

    private static bool Shown(Component slot, string path)
    {
        return Child(slot, path).gameObject.activeSelf;
    }

    [Fact]
    public void EmptySlotBlinksItsPlusAndAWornItemShowsItsInfo()
    {
        EquipmentModel.Instance.CommendEquipments.Add(new CommendEquipmentVO { Part = 1, ItemId = 104 });
        AttrEquipItem slot = Slot("Weapon");
        slot.SetData(null);
        Image plus = Child(slot, "Add").GetComponent<Image>();
        Assert.True(plus.gameObject.activeSelf);
        Assert.False(Shown(slot, "EquipInfo"));
        Assert.Null(SpriteOf(slot, "Bg"));
        float[] alphas = new float[4];
        // Each pair of 0.5 s ticks is one second. Over four seconds the plus's alpha is expected
        // to alternate 0, 1, 0, 1.
        for (int i = 0; i < 4; i++)
        {
            Tick(0.5f);
            Tick(0.5f);
            alphas[i] = plus.color.a;
        }
        Assert.Equal(new[] { 0f, 1f, 0f, 1f }, alphas);

        PackageInfoVO worn = new PackageInfoVO { itemId = 103, level = 3 };
        slot.SetData(worn);
        Assert.Same(worn, slot.GetData());
        Assert.Equal("icon/Blue", SpriteOf(slot, "Bg"));
        Assert.Equal("icon/item_103", SpriteOf(slot, "Item"));
        // The new-item hint shows because the recommended item, 104, differs from the worn one,
        // 103.
        Assert.True(Shown(slot, "EquipInfo") && Shown(slot, "EquipInfo/PlusText") && Shown(slot, "newIcon"));
        Assert.False(Shown(slot, "Add") || Shown(slot, "EquipInfo/diamondIcon"));
        Assert.Equal("+3", TextOf(slot, "EquipInfo/PlusText"));
        // The level text is expected to read Lv.20, not the enhancement level of 3 given to the
        // item.
        Assert.Equal("Lv.20", TextOf(slot, "EquipInfo/LevelText"));
        Assert.Equal(new Color(0.34f, 0.95f, 0.04f), Child(slot, "EquipInfo/LevelText").GetComponent<Text>().color);
    }

    [Fact]
    public void BlinkingEndsOnceAnItemIsSet()
    {
        EquipmentModel.Instance.CommendEquipments.Add(new CommendEquipmentVO { Part = 2, ItemId = 104 });
        AttrEquipItem slot = Slot("Helmet");
        slot.SetData(null);
        Tick(0.5f);
        slot.SetData(new PackageInfoVO { itemId = 103 });
        Image plus = Child(slot, "Add").GetComponent<Image>();
        // After an item is set, the plus keeps full alpha through later ticks, so the blinking has
        // stopped.
        Tick(0.5f);
        Tick(0.1f);
        Assert.Equal(1f, plus.color.a);
        Tick(0.5f);
        Assert.Equal(1f, plus.color.a);
    }

    [Fact]
    public void EnhancementLevelShowsNothingPlusOrDiamond()
    {
        AttrEquipItem slot = Slot("Armor");
        slot.SetData(new PackageInfoVO { itemId = 105, level = 0 });
        Assert.False(Shown(slot, "EquipInfo/PlusText") || Shown(slot, "EquipInfo/diamondIcon"));
        // Level 0 shows no mark and level 3 shows the plus text. Level 10 shows the diamond icon
        // instead.
        slot.SetData(new PackageInfoVO { itemId = 105, level = 10 });
        Assert.False(Shown(slot, "EquipInfo/PlusText"));
        Assert.True(Shown(slot, "EquipInfo/diamondIcon"));
    }

    [Fact]
    public void HintsNeedADifferentRecommendationAndNoOtherPlayersGear()
    {
        AttrEquipItem slot = Slot("Belt");
        slot.SetData(null);
        // With no recommendation for the part, an empty slot shows no plus.
        Assert.False(Shown(slot, "Add"));
        EquipmentModel.Instance.CommendEquipments.Add(new CommendEquipmentVO { Part = 4, ItemId = 104 });
        slot.SetData(new PackageInfoVO { itemId = 104 });
        Assert.False(Shown(slot, "newIcon"));
        // While another player's gear is shown, a different recommendation gives no hint and an
        // empty slot gives no plus.
        MpassportController.Instance().CurGameStatusMode = GameStatusMode.ShowOtherUser;
        slot.SetData(new PackageInfoVO { itemId = 103 });
        Assert.False(Shown(slot, "newIcon"));
        slot.SetData(null);
        Assert.False(Shown(slot, "Add"));
    }
}
