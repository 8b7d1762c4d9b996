// Stand-ins for the game's other screens and for the passport (sign-in) SDK, which are not rebuilt
// here. Each records what it was asked in ScreenLog and logs it as one line, so a run shows where a
// button led. Billing is not rebuilt either: the recharge screen only opens.
using System;
using System.Collections.Generic;
using UnityEngine;
using Galletor.Hunter.Config;
using Galletor.Hunter.Controller;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Platform.VO;

namespace Galletor.Hunter.Controller
{
    public static class ScreenLog
    {
        public static readonly List<string> Lines = new List<string>();

        public static void Add(string line)
        {
            Lines.Add(line);
            Debug.Log(line);
        }
    }
}

namespace Galletor.Hunter.Controller.Recharge
{
    public class RechargeController : Singleton<RechargeController>
    {
        public void Init() { ScreenLog.Add("recharge screen shown"); }
    }
}

namespace Galletor.Hunter.Controller.Smelt
{
    public class SmeltController : Singleton<SmeltController>
    {
        public void Show() { ScreenLog.Add("smelt screen shown"); }
    }
}

namespace Galletor.Hunter.Controller.Adventure
{
    public class AdventureController : Singleton<AdventureController>
    {
        public void Show(ModuleEnum module) { ScreenLog.Add("adventure shown: " + module); }
    }
}

namespace Galletor.Hunter.Controller.Shop
{
    public class ShopController : Singleton<ShopController>
    {
        public enum ShopType { Shop }

        public enum SubNormalShopType { Treasure }

        public void InitShop(ShopType type, SubNormalShopType subType) { ScreenLog.Add("shop shown: " + type + " " + subType); }
    }
}

namespace Galletor.Hunter.Controller.Attribute
{
    public class ArtifactView
    {
        public void UpdateArtifact(bool playEffect) { ScreenLog.Add("artifact updated"); }
    }

    public class ArtifactController : Singleton<ArtifactController>
    {
        public readonly ArtifactView View = new ArtifactView();
    }

    public class AttributeController : Singleton<AttributeController>
    {
        /// <summary>
        /// Where the shown player's screen returns to.
        /// </summary>
        public Action OnBack;

        public void ShowUser(string uid, Action onBack)
        {
            OnBack = onBack;
            ScreenLog.Add("user shown: " + uid);
        }
    }
}

namespace Galletor.Hunter.Controller.MainInterface
{
    public class MainInterfaceController : Singleton<MainInterfaceController>
    {
        public void Show() { ScreenLog.Add("main interface shown"); }

        public void PlayVoice(string url, string fileName) { ScreenLog.Add("voice played: " + url + " " + fileName); }
    }
}

namespace Galletor.Hunter.Platform.VO
{
    public enum GameStatusMode { Normal, ShowOtherUser }
}

namespace Galletor.Hunter.Platform
{
    public class MpassportController
    {
        private static readonly MpassportController _instance = new MpassportController();

        public GameStatusMode CurGameStatusMode;

        public static MpassportController Instance() { return _instance; }

        public void Logout() { ScreenLog.Add("logged out"); }
    }
}
