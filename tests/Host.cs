// The engine's part in the tests: the stand-in server, a fresh player before each test, reading
// what the views show and moving time.
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Galletor.Hunter.Controller;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.Model.Equipment;
using Galletor.Hunter.Model.User;
using Galletor.Hunter.Platform;
using Galletor.Hunter.Platform.VO;
using Galletor.Hunter.View.Dialog;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class ViewTest
{
    static ViewTest()
    {
        // Runs once per test run, before the first test. It starts the server with the trimmed
        // text of the server config asset.
        GameServer.Server.Start(Resources.Load<TextAsset>("Config/server").text.Trim());
    }

    /// <summary>
    /// A process-wide singleton that keeps its values between tests, so the constructor overwrites
    /// them.
    /// </summary>
    protected readonly UserModel User = Singleton<UserModel>.Instance;

    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test.
    /// </summary>
    protected ViewTest()
    {
        // Looks for an open dialog again after each close and stops only when none is found.
        for (DialogBase open = Object.FindObjectOfType<DialogBase>(); open != null; open = Object.FindObjectOfType<DialogBase>())
            open.close();
        ScreenLog.Lines.Clear();
        EquipmentModel.Instance.CommendEquipments.Clear();
        MpassportController.Instance().CurGameStatusMode = GameStatusMode.Normal;
        // Tests assert against these values, such as UID 10086 in the settings dialog and VIP1
        // with 300 points.
        User.Uid = 10086;
        User.Level = 35;
        User.Diamond = 1000;
        User.Viplv = 1;
        User.VipPoint = 300;
    }

    /// <summary>The text of the newest open confirm dialog, or null.</summary>
    protected static string Confirm()
    {
        ConfirmDialog dialog = Object.FindObjectOfType<ConfirmDialog>();
        return dialog == null ? null : dialog.ContentText.text;
    }

    protected static T Spawn<T>(string prefab) where T : Component
    {
        return Object.Instantiate(Resources.Load<GameObject>(prefab)).GetComponent<T>();
    }

    protected static Transform Child(Component view, string path)
    {
        return view.transform.Find(path);
    }

    protected static string TextOf(Component view, string path)
    {
        return Child(view, path).GetComponent<Text>().text;
    }

    protected static string SpriteOf(Component view, string path)
    {
        Sprite sprite = Child(view, path).GetComponent<Image>().overrideSprite;
        // Returns null when the image has no override sprite.
        return sprite == null ? null : sprite.name;
    }

    protected static void Click(Component view, string path)
    {
        Child(view, path).GetComponent<Button>().onClick.Invoke();
    }

    protected static void Tick(float seconds)
    {
        // Advances DOTween's manually updated tweens by the same amount of scaled and unscaled
        // time, so views animate only when a test calls this.
        DOTween.ManualUpdate(seconds, seconds);
    }
}
