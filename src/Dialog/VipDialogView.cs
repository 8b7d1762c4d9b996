/*
 * Shows the player's VIP status: current level, points still needed for the next level, a progress
 * slider, and a pager that browses the perks of any level from 0 to the maximum. Init reads the
 * level from UserModel, fills the header, then calls SetNextInfo, SetSlider and CheckLRBtn and
 * wires the buttons. Level data comes from StaticHttpData by level number, and a null record for
 * the level above is treated as being at the top. Paging changes currentShowVip, after which
 * CheckLRBtn updates the arrows, optionally slides the info panel out, and calls SetVipInfo to
 * refill it and slide it back in.
 */
using UnityEngine;
using Galletor.Hunter.Framework;
using Galletor.Hunter.Framework.Common;
using UnityEngine.UI;
using Galletor.Hunter.Framework.Dialog;
using DG.Tweening;
using Galletor.Hunter.Util;
using UnityEngine.Events;
using Galletor.Hunter.Framework.Language;
using Galletor.Hunter.Model.User;
using Galletor.Hunter.Model.Vip;
using Galletor.Hunter.View.Common;
using Galletor.Hunter.Platform;
using Galletor.Hunter.Controller.Recharge;

namespace Galletor.Hunter.View.Dialog
{
    [RequirePrefab("GUI/VIP/VIPView")]
    public class VipDialogView : DialogBase
    {
        public Text VipLvText;
        public Text DiamondNumText;
        public ImgStrView VipNextNum;
        public Slider VipSlider;
        public ImgStrView VipNum;

        public GameObject VipInfo;

        public Button LogoutBtn;
        public Button RechargeBtn;
        public Button OptionBtn;

        public Button CloseBtn;

        public GameObject MoveGO;
        public Button LeftButton;
        public Button RightButton;

        /// <summary>
        /// _vipLv is the user's real level, fixed at Init; currentShowVip is the level being
        /// browsed and starts equal to it.
        /// </summary>
        int _vipLv;
        /// <summary>
        /// Records which arrow was pressed last and picks the slide direction in CheckLRBtn and
        /// SetVipInfo.
        /// </summary>
        bool _fromRight;
        int currentShowVip = 0;

        public void Init()
        {
            _vipLv = Singleton<UserModel>.Instance.Viplv;
            currentShowVip = _vipLv;
            // Level 0 uses a plain format and a grey colour instead of the localized text.
            if (_vipLv > 0)
                VipLvText.text = Singleton<LanguageSystem>.Instance.getReplaceTxt("Vip", "vip lv", _vipLv);
            else
            {
                VipLvText.text = string.Format("VIP{0}", _vipLv);
                VipLvText.color = Color.grey;
            }
            SetNextInfo();
            SetSlider();
            CheckLRBtn(false);
            SetButtonClick();
        }

        void SetNextInfo()
        {
            // A missing record for the next level hides the Remaining block; otherwise it shows
            // the next level's recharge minus the current VIP points. Example: recharge 500 with
            // 320 points shows 180.
            VIPVo vipVo = Singleton<StaticHttpData>.Instance.GetVipByVipLevel(_vipLv + 1);
            if(vipVo == null)
                CachedTransform.FindChild("Remaining").gameObject.SetActive(false);
            else
            {
                int remaining = vipVo.recharge - Singleton<UserModel>.Instance.VipPoint;
                DiamondNumText.text = remaining.ToString();
                VipNextNum.SetValue(_vipLv + 1, false, ImgStrView.PivotType.Left);
            }
        }

        void SetSlider()
        {
            VIPVo vipVo = Singleton<StaticHttpData>.Instance.GetVipByVipLevel(_vipLv);
            VIPVo nextVipVo = Singleton<StaticHttpData>.Instance.GetVipByVipLevel(_vipLv + 1);
            // At the top level the slider is full and the text repeats the current level's
            // recharge, such as 1000/1000.
            if (nextVipVo == null)
            {
                VipSlider.value = 1;
                VipSlider.transform.FindChild("Text").GetComponent<Text>().text = vipVo.recharge + "/" + vipVo.recharge;
            }
            else
            {
                // The float cast avoids integer division; 150 points toward a 300 recharge gives
                // 0.5 and the text 150/300.
                VipSlider.value = (float)Singleton<UserModel>.Instance.VipPoint / nextVipVo.recharge;
                VipSlider.transform.FindChild("Text").GetComponent<Text>().text = Singleton<UserModel>.Instance.VipPoint + "/" + nextVipVo.recharge;
            }
        }

        void CheckLRBtn(bool showEffect = true)
        {
            // The left arrow hides at level 0 and the right arrow at or above VipMaxLv, so paging
            // stays within 0 to the maximum.
            if(currentShowVip < 1)
                LeftButton.gameObject.SetActive(false);
            else
                LeftButton.gameObject.SetActive(true);

            if (currentShowVip >= Singleton<StaticHttpData>.Instance.VipMaxLv())
                RightButton.gameObject.SetActive(false);
            else
                RightButton.gameObject.SetActive(true);

            if (showEffect)
            {
                // Right arrow: val is 640, so the panel slides to -640 over 0.1 seconds;
                // SetVipInfo then snaps it to +640 and slides it to 0, so new content enters from
                // the right. The left arrow mirrors this.
                int val = _fromRight ? 640 : -640;
                MoveGO.transform.DOLocalMoveX(-val, 0.1f).OnComplete(()=>
                {
                    // The panel is refilled only after the slide-out finishes, so the old level
                    // stays visible while it leaves.
                    SetVipInfo(currentShowVip, showEffect);
                });
            }
            else
                SetVipInfo(currentShowVip, showEffect);
        }

        void ClickLeftBtn()
        {
            // Both arrow handlers set the direction before changing the level, since CheckLRBtn
            // reads _fromRight.
            _fromRight = false;
            currentShowVip -= 1;
            CheckLRBtn();
        }

        void ClickRightBtn()
        {
            _fromRight = true;
            currentShowVip += 1;
            CheckLRBtn();
        }

        /// <summary>
        /// Needs GetVipByVipLevel to return a record for every level the arrows allow; each field
        /// is shown either raw or through a Vip language template.
        /// </summary>
        void SetVipInfo(int lv, bool showEffect)
        {
            if (showEffect)
            {
                int val = _fromRight ? 640 : -640;
                MoveGO.transform.localPosition = new Vector3(val, 0);
                MoveGO.transform.DOLocalMoveX(0, 0.1f);
            }

            VipNum.SetValue(lv, false, ImgStrView.PivotType.Left);
            VIPVo vo = Singleton<StaticHttpData>.Instance.GetVipByVipLevel(lv);
            VipInfo.transform.FindChild("IntervalText/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getReplaceTxt("Vip", "second text", vo.search_time);
            VipInfo.transform.FindChild("FastBattleText/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getReplaceTxt("Vip", "times text", vo.quick_fight_num);
            VipInfo.transform.FindChild("EXPText/Text").GetComponent<Text>().text = vo.exp_add;
            VipInfo.transform.FindChild("MonthLoginText/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getReplaceTxt("Vip", "times text", vo.resign_num);
            VipInfo.transform.FindChild("BagOpenText/Text").GetComponent<Text>().text = vo.open_slot_add;
            VipInfo.transform.FindChild("WorldHornText/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getReplaceTxt("Vip", "times text", vo.horn_num);
            VipInfo.transform.FindChild("VIPExcusiveText/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getReplaceTxt("Vip", "num text", vo.vip_dungeon);
            VipInfo.transform.FindChild("VIPGiftText/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getReplaceTxt("Vip", "num text", vo.giftNum);
            VipInfo.transform.FindChild("MartialText/Text").GetComponent<Text>().text = vo.itemName;
        }

        void LogoutGame()
        {
            MpassportController.Instance().Logout();
        }

        void SetButtonClick()
        {
            CloseBtn.onClick.AddListener(close);
            LogoutBtn.onClick.AddListener(LogoutGame);
            // The recharge and option buttons open the next screen and then close this dialog.
            RechargeBtn.onClick.AddListener(()=> { RechargeController.Instance.Init(); close(); });
            OptionBtn.onClick.AddListener(()=> { DialogSystem.Instance.ShowSettingDialog(); close(); });
            LeftButton.onClick.AddListener(ClickLeftBtn);
            RightButton.onClick.AddListener(ClickRightBtn);
        }

        /// <summary>
        /// Fills the static labels under Remaining, Tips and each VipInfo row from the Vip language
        /// section; the per-level values are written later by SetVipInfo.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            CachedTransform.FindChild("Remaining/Text1").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "next recharge1");
            CachedTransform.FindChild("Remaining/Text1/Diamond/Text2").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "next recharge2");
            CachedTransform.FindChild("Tips/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "vip tips1");
            CachedTransform.FindChild("Tips/PointText").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "vip tips2");


            VipInfo.transform.FindChild("IntervalText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "interval");
            VipInfo.transform.FindChild("FastBattleText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "fast battle");
            VipInfo.transform.FindChild("EXPText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "exp");
            VipInfo.transform.FindChild("MonthLoginText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "month login");
            VipInfo.transform.FindChild("BagOpenText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "bag open");
            VipInfo.transform.FindChild("WorldHornText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "world horn");
            VipInfo.transform.FindChild("VIPExcusiveText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "vip excusive");
            VipInfo.transform.FindChild("VIPGiftText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "vip gift");
            VipInfo.transform.FindChild("MartialText/Name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("Vip", "martial");
        }
    }
}
