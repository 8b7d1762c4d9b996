/*
 * Drives the VIP dialog. Open sets the user's VIP level and points, then opens the view through
 * the dialog system and calls Init before anything is read. Tests check the level text, the
 * diamonds still needed, the progress bar and each level's page of benefits. They also cover page
 * sliding, advanced with Tick, and the buttons that close the dialog. For example, VIP1 with 300
 * points against a 1000 threshold shows 700 remaining and a bar at 0.3.
 */
using Galletor.Hunter.Controller;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.View.Dialog;
using UnityEngine;
using Xunit;

public class VipTests : ViewTest
{
    private VipDialogView Open(int lv, int points)
    {
        User.Viplv = lv;
        User.VipPoint = points;
        VipDialogView view = DialogSystem.Instance.OpenDialog<VipDialogView>();
        view.Init();
        return view;
    }

    /// <summary>
    /// Combines the level shown on the page, taken from the name of VipNum's first child, with the
    /// interval text, as in "1 50秒".
    /// </summary>
    private static string Page(VipDialogView view)
    {
        return view.VipNum.transform.GetChild(0).name + " " + TextOf(view.VipInfo.transform, "IntervalText/Text");
    }

    [Fact]
    public void ShowsTheLevelTheProgressAndTheOwnLevelsBenefits()
    {
        VipDialogView view = Open(1, 300);
        Assert.Equal("VIP1级", view.VipLvText.text);
        Assert.Equal("再充值", TextOf(view, "Remaining/Text1"));
        // 1000 - 300 = 700 diamonds still needed to reach VIP2.
        Assert.Equal("700", view.DiamondNumText.text);
        Assert.Equal("2", view.VipNextNum.transform.GetChild(0).name);
        Assert.Equal(0.3f, view.VipSlider.value, 3);
        Assert.Equal("300/1000", TextOf(view.VipSlider, "Text"));
        Assert.Equal("1 50秒", Page(view));
        Assert.Equal("5%", TextOf(view.VipInfo.transform, "EXPText/Text"));
        Assert.Equal("青铜剑", TextOf(view.VipInfo.transform, "MartialText/Text"));
    }

    [Fact]
    public void TopLevelHidesRemainingAndFillsTheBarAndLevelZeroIsGrey()
    {
        // Level 3 is the top. Points above its 5000 threshold are capped, so the bar is full and
        // shows 5000/5000.
        VipDialogView top = Open(3, 6000);
        Assert.False(Child(top, "Remaining").gameObject.activeSelf);
        Assert.Equal(1f, top.VipSlider.value);
        Assert.Equal("5000/5000", TextOf(top.VipSlider, "Text"));
        Assert.False(top.RightButton.gameObject.activeSelf);

        VipDialogView zero = Open(0, 0);
        // Level 0 shows "VIP0" in grey, without the 级 suffix.
        Assert.Equal("VIP0", zero.VipLvText.text);
        Assert.Equal(Color.grey, zero.VipLvText.color);
        Assert.False(zero.LeftButton.gameObject.activeSelf);
    }

    [Fact]
    public void PagingSlidesThePagesAndStopsAtTheTableEnds()
    {
        VipDialogView view = Open(1, 300);
        view.RightButton.onClick.Invoke();
        // The page leaves to the left over 0.1 seconds, so it is at -320 halfway.
        Tick(0.05f);
        Assert.Equal(-320f, view.MoveGO.transform.localPosition.x, 3);
        Tick(0.05f);
        // After the first half the content jumps to the next page at 640 and slides in to 0 over
        // another 0.1 seconds.
        Assert.Equal(640f, view.MoveGO.transform.localPosition.x);
        Assert.Equal("2 40秒", Page(view));
        Tick(0.1f);
        Assert.Equal(0f, view.MoveGO.transform.localPosition.x);
        view.RightButton.onClick.Invoke();
        Tick(0.1f);
        Assert.Equal("3 30秒", Page(view));
        // The right button hides on the last page of the table.
        Assert.False(view.RightButton.gameObject.activeSelf);
        // Paging changes only the page; the progress text still shows the player's own level.
        Assert.Equal("300/1000", TextOf(view.VipSlider, "Text"));

        // Each left click needs two ticks, one for the page sliding out and one for it sliding in,
        // to go from page 3 back to 0.
        for (int i = 0; i < 3; i++)
        {
            view.LeftButton.onClick.Invoke();
            Tick(0.1f);
            Tick(0.1f);
        }
        Assert.Equal("0 60秒", Page(view));
        Assert.Equal(0f, view.MoveGO.transform.localPosition.x);
        Assert.False(view.LeftButton.gameObject.activeSelf);
    }

    [Fact]
    public void ButtonsCloseLogOutRechargeAndOpenTheSettings()
    {
        VipDialogView view = Open(1, 300);
        // Logout stays open and only logs, so Close is clicked to shut the dialog.
        view.LogoutBtn.onClick.Invoke();
        view.CloseBtn.onClick.Invoke();
        Assert.True(view == null);
        view = Open(1, 300);
        view.RechargeBtn.onClick.Invoke();
        Assert.True(view == null);
        view = Open(1, 300);
        // The option button closes the VIP dialog and opens the settings dialog.
        view.OptionBtn.onClick.Invoke();
        Assert.True(view == null);
        Assert.False(Object.FindObjectOfType<GameSettingDialog>() == null);
        // Logout and recharge each leave one line in the screen log, in click order.
        Assert.Equal(new[] { "logged out", "recharge screen shown" }, ScreenLog.Lines);
    }
}
