/*
 * Shows a settings dialog whose switches mirror flags held by the SystemSettingModel singleton,
 * and sends the chosen values to the server when confirmed. Awake fills the static labels from the
 * language system; Init then reads each flag, places each switch without animation and wires its
 * click handler. Each click handler flips one flag and redraws its switch through SetApplyBtn,
 * which greys the inactive side and moves the knob. The master auto-smelt flag and the four
 * quality flags are linked: turning the master off clears all four, and toggling a quality while
 * the master is off first turns the master on. ClickOKBtn packs the flags into a form, posts it,
 * and closes the dialog in the success callback.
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
using Galletor.Hunter.Framework.Net;
using Galletor.Hunter.Model.Systemsetting;
using Galletor.Hunter.Model.User;

namespace Galletor.Hunter.View.Dialog
{
    [RequirePrefab("GUI/VIP/SettingDialog")]
    public class GameSettingDialog : DialogBase
    {
        /// <summary>
        /// Switch buttons, each drawn by SetApplyBtn, which looks up children named Open, Close and
        /// Button on them.
        /// </summary>
        public Button MusicOpenBtn;
        public Button SFXOpenBtn;
        public Button EffectOpenBtn;

        /// <summary>
        /// The master auto-smelt switch, followed by the four per-quality switches that depend on
        /// it.
        /// </summary>
        public Button SmeltOpenBtn;
        public Button S_WhiteBtn;
        public Button S_GreenBtn;
        public Button S_BlueBtn;
        public Button S_PurpleBtn;

        public Button OK_Btn;

        public Text UIDText;

        /// <summary>
        /// Passes false to SetApplyBtn so each switch jumps straight to its stored position instead
        /// of tweening as the dialog opens; the listeners added here are what drive every later
        /// change.
        /// </summary>
        public void Init()
        {
            bool music_Open = SystemSettingModel.Instance.musicSwitch;
            SetApplyBtn(music_Open, MusicOpenBtn.gameObject, false);
            MusicOpenBtn.onClick.AddListener(ClickMusicBtn);

            bool sound_Open = SystemSettingModel.Instance.effectSwitch;
            SetApplyBtn(sound_Open, SFXOpenBtn.gameObject, false);
            SFXOpenBtn.onClick.AddListener(ClickSFXBtn);

            bool image_Open = SystemSettingModel.Instance.effectImgSwitch;
            SetApplyBtn(image_Open, EffectOpenBtn.gameObject, false);
            EffectOpenBtn.onClick.AddListener(ClickEffectBtn);

            bool smelt_Open = SystemSettingModel.Instance.autoSmeltSwitch;
            SetApplyBtn(smelt_Open, SmeltOpenBtn.gameObject, false);
            SmeltOpenBtn.onClick.AddListener(ClickSmletBtn);

            bool s_white_btn = SystemSettingModel.Instance.autoSmeltWhiteSwith;
            SetApplyBtn(s_white_btn, S_WhiteBtn.gameObject, false);
            S_WhiteBtn.onClick.AddListener(ClickSmletWBtn);

            bool s_green_btn = SystemSettingModel.Instance.autoSmeltGreenSwith;
            SetApplyBtn(s_green_btn, S_GreenBtn.gameObject, false);
            S_GreenBtn.onClick.AddListener(ClickSmletGBtn);

            bool s_blue_btn = SystemSettingModel.Instance.autoSmeltBlueSwith;
            SetApplyBtn(s_blue_btn, S_BlueBtn.gameObject, false);
            S_BlueBtn.onClick.AddListener(ClickSmletBBtn);

            bool s_purple_btn = SystemSettingModel.Instance.autoSmeltPurpleSwith;
            SetApplyBtn(s_purple_btn, S_PurpleBtn.gameObject, false);
            S_PurpleBtn.onClick.AddListener(ClickSmletPBtn);

            OK_Btn.onClick.AddListener(ClickOKBtn);

            // Labels the current user's UID, read from the UserModel singleton.
            UIDText.text = string.Format("该角色UID:{0}",Singleton<UserModel>.Instance.Uid);
        }

        /// <summary>
        /// Reads the flag before writing it so the switch is drawn for the new value, then stores
        /// the inverse; the sound and effect handlers follow the same pattern.
        /// </summary>
        void ClickMusicBtn()
        {
            bool music_Open = SystemSettingModel.Instance.musicSwitch;
            SetApplyBtn(!music_Open, MusicOpenBtn.gameObject);
            SystemSettingModel.Instance.musicSwitch = !music_Open;
        }

        void ClickSFXBtn()
        {
            bool sound_Open = SystemSettingModel.Instance.effectSwitch;
            SetApplyBtn(!sound_Open, SFXOpenBtn.gameObject);
            SystemSettingModel.Instance.effectSwitch = !sound_Open;
        }

        void ClickEffectBtn()
        {
            bool image_Open = SystemSettingModel.Instance.effectImgSwitch;
            SetApplyBtn(!image_Open, EffectOpenBtn.gameObject);
            SystemSettingModel.Instance.effectImgSwitch = !image_Open;
        }

        void ClickSmletBtn()
        {
            // smelt_Open holds the value before the toggle, so the branch below runs only when the
            // master goes from on to off; turning it on leaves the quality flags as they were.
            bool smelt_Open = SystemSettingModel.Instance.autoSmeltSwitch;
            SetApplyBtn(!smelt_Open, SmeltOpenBtn.gameObject);
            SystemSettingModel.Instance.autoSmeltSwitch = !smelt_Open;

            if(smelt_Open)
            {
                SetApplyBtn(false, S_WhiteBtn.gameObject);
                SetApplyBtn(false, S_GreenBtn.gameObject);
                SetApplyBtn(false, S_BlueBtn.gameObject);
                SetApplyBtn(false, S_PurpleBtn.gameObject);

                // Clearing the model flags, not just the visuals, means re-enabling the master
                // later starts with no quality selected.
                SystemSettingModel.Instance.autoSmeltWhiteSwith = false;
                SystemSettingModel.Instance.autoSmeltGreenSwith = false;
                SystemSettingModel.Instance.autoSmeltBlueSwith = false;
                SystemSettingModel.Instance.autoSmeltPurpleSwith = false;
            }
        }

        /// <summary>
        /// Selecting a quality while the master is off first runs the master handler, which turns
        /// the master on and skips its reset branch because the old value was false; the quality is
        /// then toggled as usual. The green, blue and purple handlers repeat this.
        /// </summary>
        void ClickSmletWBtn()
        {
            bool smelt_op = SystemSettingModel.Instance.autoSmeltSwitch;
            if (!smelt_op)
                ClickSmletBtn();
            bool s_white_btn = SystemSettingModel.Instance.autoSmeltWhiteSwith;
            SetApplyBtn(!s_white_btn, S_WhiteBtn.gameObject);
            SystemSettingModel.Instance.autoSmeltWhiteSwith = !s_white_btn;
        }

        void ClickSmletGBtn()
        {
            bool smelt_op = SystemSettingModel.Instance.autoSmeltSwitch;
            if (!smelt_op)
                ClickSmletBtn();
            bool s_green_btn = SystemSettingModel.Instance.autoSmeltGreenSwith;
            SetApplyBtn(!s_green_btn, S_GreenBtn.gameObject);
            SystemSettingModel.Instance.autoSmeltGreenSwith = !s_green_btn;
        }

        void ClickSmletBBtn()
        {
            bool smelt_op = SystemSettingModel.Instance.autoSmeltSwitch;
            if (!smelt_op)
                ClickSmletBtn();
            bool s_blue_btn = SystemSettingModel.Instance.autoSmeltBlueSwith;
            SetApplyBtn(!s_blue_btn, S_BlueBtn.gameObject);
            SystemSettingModel.Instance.autoSmeltBlueSwith = !s_blue_btn;
        }

        void ClickSmletPBtn()
        {
            bool smelt_op = SystemSettingModel.Instance.autoSmeltSwitch;
            if (!smelt_op)
                ClickSmletBtn();
            bool s_purple_btn = SystemSettingModel.Instance.autoSmeltPurpleSwith;
            SetApplyBtn(!s_purple_btn, S_PurpleBtn.gameObject);
            SystemSettingModel.Instance.autoSmeltPurpleSwith = !s_purple_btn;
        }

        void ClickOKBtn()
        {
            WWWForm form = new WWWForm();
            // The master flag is sent as 1 or 0.
            form.AddField("is_auto_smelting", SystemSettingModel.Instance.autoSmeltSwitch ? 1 : 0);
            // The quality field is added only while the master flag is on.
            if(SystemSettingModel.Instance.autoSmeltSwitch)
            {
                // Builds an underscore-separated list of quality indices 0 to 3 in white, green,
                // blue, purple order. Example: white and blue on gives 0_2_, and the trailing
                // separator is then cut to give 0_2.
                string str = string.Empty;
                if (SystemSettingModel.Instance.autoSmeltWhiteSwith)
                    str += "0_";
                if (SystemSettingModel.Instance.autoSmeltGreenSwith)
                    str += "1_";
                if (SystemSettingModel.Instance.autoSmeltBlueSwith)
                    str += "2_";
                if (SystemSettingModel.Instance.autoSmeltPurpleSwith)
                    str += "3_";
                // With no quality selected str stays empty, the Substring is skipped and an empty
                // quality field is sent.
                if (str.Length > 0)
                    str = str.Substring(0, str.Length - 1);
                form.AddField("quality", str);
            }

            form.AddField("music", SystemSettingModel.Instance.musicSwitch ? 1 : 0);
            form.AddField("special_effect", SystemSettingModel.Instance.effectImgSwitch ? 1 : 0);
            form.AddField("sound_effect", SystemSettingModel.Instance.effectSwitch ? 1 : 0);

            // The dialog closes only from the response callback, right after a confirmation dialog
            // is shown, so it stays open until the request answers.
            HTTP.JsonAct("?act=User.isOpenAutoSmelting", form, (ret) =>
            {
                DialogSystem.Instance.ShowConfirmDialog("设置修改成功");
                close();
            }, true, false);
        }

        /// <summary>
        /// 设置 是开还是关
        /// </summary>
        /// <param name="Open">是开还是关</param>
        /// <param name="OpenBtn">所点击的按钮</param>
        /// <param name="ShowEffect">是否有动画特效</param>
        void SetApplyBtn(bool Open, GameObject OpenBtn, bool ShowEffect = true)
        {
            // The grey material is loaded from Resources on every call and assigned to whichever
            // side is inactive; the active side gets a null material, which makes the Image use
            // its default.
            Material mat = Resources.Load<Material>("Materials/Grey Material");

            // FindChild returns null for a missing child, so GetComponent would throw; every
            // switch needs Open, Close and Button children.
            Image imgOpen = OpenBtn.transform.FindChild("Open").GetComponent<Image>();
            Image imgClose = OpenBtn.transform.FindChild("Close").GetComponent<Image>();
            Image imgSlide = OpenBtn.transform.FindChild("Button").GetComponent<Image>();

            if(Open)
            {
                imgOpen.material = null;
                imgClose.material = mat;
                // With ShowEffect the knob tweens only its local X to the Open image over 0.3
                // seconds via DOTween; otherwise it is placed at the Open image's full local
                // position at once.
                if (ShowEffect)
                    imgSlide.transform.DOLocalMoveX(imgOpen.transform.localPosition.x, 0.3f);
                else
                    imgSlide.transform.localPosition = imgOpen.transform.localPosition;
            }
            else
            {
                imgOpen.material = mat;
                imgClose.material = null;
                if (ShowEffect)
                    imgSlide.transform.DOLocalMoveX(imgClose.transform.localPosition.x, 0.3f);
                else
                    imgSlide.transform.localPosition = imgClose.transform.localPosition;
            }
        }

        /// <summary>
        /// Runs before Init and replaces the label texts at fixed child paths with strings from the
        /// setting section of the language system.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            transform.FindChild("TopName/name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "title");
            transform.FindChild("Music/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "music");
            transform.FindChild("SFX/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "sfx");
            transform.FindChild("Effect/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "vfx");
            transform.FindChild("Smelt/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "smelt");
            transform.FindChild("S_White/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "white");
            transform.FindChild("S_Green/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "green");
            transform.FindChild("S_Blue/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "blue");
            transform.FindChild("S_Purple/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("setting", "purple");
        }

    }

}
