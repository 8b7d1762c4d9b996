using System.Collections.Generic;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.Model.Systemsetting;
using Galletor.Hunter.View.Dialog;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingTests : ViewTest
{
    private readonly SystemSettingModel _model = SystemSettingModel.Instance;

    private GameSettingDialog Open(bool smelt, bool white, bool green, bool blue, bool purple)
    {
        // The base constructor leaves these switches alone, so they are set to on here to give
        // each test a known start.
        _model.musicSwitch = _model.effectSwitch = _model.effectImgSwitch = true;
        _model.autoSmeltSwitch = smelt;
        _model.autoSmeltWhiteSwith = white;
        _model.autoSmeltGreenSwith = green;
        _model.autoSmeltBlueSwith = blue;
        _model.autoSmeltPurpleSwith = purple;
        DialogSystem.Instance.ShowSettingDialog();
        return Object.FindObjectOfType<GameSettingDialog>();
    }

    /// <summary>
    /// The x position of the switch's sliding child: 30 when on and -30 when off.
    /// </summary>
    private static float Knob(Button switchButton)
    {
        return Child(switchButton, "Button").localPosition.x;
    }

    /// <summary>
    /// Order white, green, blue, purple matches the quality indexes 0 to 3 that OK sends.
    /// </summary>
    private static bool[] Qualities(SystemSettingModel m)
    {
        return new[] { m.autoSmeltWhiteSwith, m.autoSmeltGreenSwith, m.autoSmeltBlueSwith, m.autoSmeltPurpleSwith };
    }

    [Fact]
    public void SwitchesShowTheModelAndAClickSlidesTheKnob()
    {
        GameSettingDialog dialog = Open(false, false, false, false, false);
        Assert.Equal("音乐", TextOf(dialog, "Music/Text"));
        Assert.Equal("该角色UID:10086", dialog.UIDText.text);
        Assert.Equal(30f, Knob(dialog.MusicOpenBtn));
        Assert.Equal(-30f, Knob(dialog.SmeltOpenBtn));
        // A switch that is off gets the grey material on its "Open" image.
        Assert.Equal("Materials/Grey Material", Child(dialog.SmeltOpenBtn, "Open").GetComponent<Image>().material.name);

        dialog.MusicOpenBtn.onClick.Invoke();
        Assert.False(_model.musicSwitch);
        Assert.True(Child(dialog.MusicOpenBtn, "Close").GetComponent<Image>().material == null);
        // The knob slides from 30 to -30 over 0.3 seconds. Halfway through, at 0.15 seconds, it
        // sits at 0.
        Tick(0.15f);
        Assert.Equal(0f, Knob(dialog.MusicOpenBtn), 3);
        Tick(0.15f);
        Assert.Equal(-30f, Knob(dialog.MusicOpenBtn), 3);
    }

    [Fact]
    public void AutoSmeltOffClearsTheQualitiesAndAQualityTurnsItOn()
    {
        GameSettingDialog dialog = Open(true, true, true, false, true);
        dialog.SmeltOpenBtn.onClick.Invoke();
        Assert.False(_model.autoSmeltSwitch);
        Assert.Equal(new[] { false, false, false, false }, Qualities(_model));
        // By 0.3 seconds every knob has finished sliding, including purple's knob, which was on.
        Tick(0.3f);
        Assert.Equal(-30f, Knob(dialog.S_PurpleBtn), 3);

        // With auto smelt off, turning on a single quality turns auto smelt on again and sets only
        // that quality.
        dialog.S_BlueBtn.onClick.Invoke();
        Assert.True(_model.autoSmeltSwitch);
        Assert.Equal(new[] { false, false, true, false }, Qualities(_model));
    }

    [Fact]
    public void OkSendsTheSwitchesAndCloses()
    {
        GameSettingDialog dialog = Open(true, true, false, true, false);
        // Turns the sound effect off, so it is sent as "0" while the other switches stay "1".
        dialog.SFXOpenBtn.onClick.Invoke();
        dialog.OK_Btn.onClick.Invoke();
        // White and blue are on, so the quality value joins their indexes into "0_2".
        Assert.Equal(new Dictionary<string, string> { { "is_auto_smelting", "1" }, { "quality", "0_2" }, { "music", "1" }, { "special_effect", "1" }, { "sound_effect", "0" } }, GameServer.Server.Settings);
        Assert.Equal("设置修改成功", Confirm());
        // A destroyed Unity object compares equal to null, so this shows the dialog was closed.
        Assert.True(dialog == null);
    }

    [Fact]
    public void QualityIsEmptyWithNoneOnAndAbsentWithAutoSmeltOff()
    {
        // Auto smelt on with no quality selected sends an empty quality string.
        Open(true, false, false, false, false).OK_Btn.onClick.Invoke();
        Assert.Equal("", GameServer.Server.Settings["quality"]);
        // With auto smelt off, no quality key is sent even though white is on.
        Open(false, true, false, false, false).OK_Btn.onClick.Invoke();
        Assert.False(GameServer.Server.Settings.ContainsKey("quality"));
        Assert.Equal("0", GameServer.Server.Settings["is_auto_smelting"]);
    }
}
