/*
 * A purchase dialog for one item paid in diamonds. Init looks up the item and its shop entry by
 * id, then fills the icon, quality frame and texts. It wires the quantity and buy buttons, and
 * wires three shortcut buttons that close the dialog and open other screens. _buyNum is the shared
 * quantity: the add and reduce buttons and typing in IFNum all change it, and every change goes
 * through RefreshAllPrice, which clamps it and shows the total. BuyBtnClick checks the total
 * against the user's diamonds, posts the purchase, applies the returned package change and then
 * runs the caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Galletor.Hunter.Controller.Adventure;
using Galletor.Hunter.Controller.Attribute;
using Galletor.Hunter.Controller.Recharge;
using Galletor.Hunter.Controller.Shop;
using Galletor.Hunter.Controller.Smelt;
using Galletor.Hunter.Framework;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.Framework.Language;
using Galletor.Hunter.Framework.Net;
using Galletor.Hunter.Config;
using Galletor.Hunter.Manager;
using Galletor.Hunter.Model.Package;
using Galletor.Hunter.Model.User;
using Galletor.Hunter.Model.VO.Common;
using Galletor.Hunter.Util;

namespace Galletor.Hunter.View.Attribute
{
    /// <summary>
    /// The dialog's layout comes from the prefab path given here, and Awake expects its named
    /// children (TopName, TopInfo, MiddleInfo, BottomInfo/WayGrid) to exist.
    /// </summary>
    [RequirePrefab("GUI/Attribute/AttriBuyItemView")]
    public class AttrBuyItemView : DialogBase
    {
        #region   public 属性
        public GameObject ItemIcon;
        public Text ItemNameText;
        public Text ItemPriceText;
        public Text ItemMaxNumText;
        public InputField IFNum;
        public Button ReduceBtn;
        public Button AddBtn;
        public Text ItemBuyPriceText;
        public Button RechargeBtn;
        public Button BuyBtn;
        public GameObject WayGrid;
        #endregion

        #region  private 属性
        private ItemVO _itemInfo;   //道具表
        private ExcShopVO _shopItem;   //商店道具表
        /// <summary>
        /// Kept between 0 and the item's max_lapnum by the buttons and RefreshAllPrice, and
        /// multiplied by _shopItem.price both for the shown total and for the diamond check at
        /// purchase.
        /// </summary>
        private int _buyNum;   //购买数量
        #endregion

        /// <summary>
        /// Runs only after a purchase whose response contains a packageChange, and not when the
        /// dialog closes any other way.
        /// </summary>
        private System.Action _callback;
        #region public 方法

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ItemId">道具id</param>

        public void Init(int ItemId, int defaultValue, System.Action callback)
        {
            _callback = callback;
            _itemInfo = Singleton<StaticHttpData>.Instance.GetItem(ItemId);
            // The shop entry supplies the unit price and the goods id sent to the server, so both
            // lookups must find the item before the setup calls that follow.
            _shopItem = Singleton<StaticHttpData>.Instance.GetExcShopType1ByItem(ItemId);
            SetItemInfo();
            SetPriceBtn();
            SetOtherWayBtn();
            // Set last, after SetPriceBtn has hooked RefreshAllPrice to the field, so that writing
            // the default quantity also sets _buyNum and the total price.
            IFNum.text = defaultValue.ToString();
        }

        #endregion

        #region  private 方法

        /// <summary>
        /// 设置道具信息
        /// </summary>
        private void SetItemInfo()
        {
            //获取道具信息
            Image iconImg = ItemIcon.transform.FindChild("Image").GetComponent<Image>();
            // An icon value of "0" means the item has no icon of its own, so the generic item_1
            // sprite is shown instead.
            if (_itemInfo.icon == "0")
            {
                iconImg.overrideSprite = Resources.Load("icon/item_1", typeof(Sprite)) as Sprite;
            }
            else
            {
                iconImg.overrideSprite = Resources.Load("icon/" + _itemInfo.icon, typeof(Sprite)) as Sprite;
            }
            iconImg.SetNativeSize();
            UIUVEffectItem uvEffectItem = ItemIcon.GetComponent<UIUVEffectItem>();
            // The frame is first reset to the base sprite, so a quality outside 1 to 4 keeps this
            // plain frame.
            ItemIcon.GetComponent<Image>().overrideSprite = Resources.Load("icon/0", typeof(Sprite)) as Sprite;
            if (uvEffectItem != null)
            {
                // Any effect from an earlier Init is removed first, so reopening the dialog for a
                // lower-quality item does not keep the old animation.
                uvEffectItem.DestoryEffect();
            }
            // Quality 1 to 4 picks a green, blue, purple or yellow frame, and only 3 and 4 also
            // get an animated effect, where the icon has the effect component.
            switch (_itemInfo.quality)
            {
                case 1:
                    ItemIcon.GetComponent<Image>().overrideSprite = Resources.Load("icon/Green", typeof(Sprite)) as Sprite;
                    break;
                case 2:
                    ItemIcon.GetComponent<Image>().overrideSprite = Resources.Load("icon/Blue", typeof(Sprite)) as Sprite;
                    break;
                case 3:
                    ItemIcon.GetComponent<Image>().overrideSprite = Resources.Load("icon/Purple", typeof(Sprite)) as Sprite;
                    if (uvEffectItem != null)
                    {
                        uvEffectItem.SetConfig(Resources.Load<Texture2D>("VFX/Textures/zsfix"), 4, 4, new Vector3(1.2f, 1.2f, 1.2f), 16, 14, true, false);
                    }
                    break;
                case 4:
                    ItemIcon.GetComponent<Image>().overrideSprite = Resources.Load("icon/Yellow", typeof(Sprite)) as Sprite;
                    if (uvEffectItem != null)
                    {
                        uvEffectItem.SetConfig(Resources.Load<Texture2D>("VFX/Textures/csfix"), 4, 4, new Vector3(1.2f, 1.2f, 1.2f), 16, 14, true, false);
                    }
                    break;
                default:
                    break;
            }
            ItemNameText.text = _itemInfo.name;
            // This shows the unit price; the total for the chosen quantity goes into
            // ItemBuyPriceText.
            ItemPriceText.text = _shopItem.price.ToString();
            ItemMaxNumText.text = _itemInfo.max_lapnum;
        }

        /// <summary>
        /// 初始化加减价格按钮
        /// </summary>
        private void SetPriceBtn()
        {
            //更改购买价格
            InputField.OnChangeEvent changeEvent = new InputField.OnChangeEvent();
            changeEvent.AddListener(RefreshAllPrice);
            // The event object is replaced rather than added to, so calling Init again leaves
            // exactly one change handler on the field.
            IFNum.onValueChange = changeEvent;
            // Each button is cleared before its handler is added, so repeated Init calls do not
            // stack handlers and buy twice on one click.
            ReduceBtn.onClick.RemoveAllListeners();
            ReduceBtn.onClick.AddListener(ReduceBtnClick);
            AddBtn.onClick.RemoveAllListeners();
            AddBtn.onClick.AddListener(AddBtnClick);
            BuyBtn.onClick.RemoveAllListeners();
            BuyBtn.onClick.AddListener(BuyBtnClick);
            RechargeBtn.onClick.RemoveAllListeners();
            // Recharging opens the recharge screen and closes this dialog instead of stacking
            // both.
            RechargeBtn.onClick.AddListener(() =>
            {
                RechargeController.Instance.Init();
                this.close();
            });
        }

        /// <summary>
        /// 添加按钮处理事件
        /// </summary>
        private void AddBtnClick()
        {
            // max_lapnum is stored as text and parsed here, so it must hold a whole number. At the
            // cap the click does nothing.
            if (_buyNum >= int.Parse(_itemInfo.max_lapnum))
            {
                return;
            }
            _buyNum += 1;
            // Writing the field fires RefreshAllPrice, which recomputes the total; the button only
            // changes the quantity.
            IFNum.text = _buyNum.ToString();
        }

        /// <summary>
        /// 减少按钮处理事件
        /// </summary>
        private void ReduceBtnClick()
        {
            // The quantity never goes below zero through this button.
            if (_buyNum <= 0)
            {
                return;
            }
            _buyNum -= 1;
            IFNum.text = _buyNum.ToString();
        }

        /// <summary>
        /// 刷新价格
        /// </summary>
        private void RefreshAllPrice(string value)
        {
            int typedNum;
            bool isNumber = int.TryParse(value, out typedNum);
            // Typing over the cap rewrites the field with the cap. That write fires this handler
            // again, and the second call sets the total. With a cap of 99, typing 150 shows 99.
            if (isNumber && typedNum > int.Parse(_itemInfo.max_lapnum))
            {
                IFNum.text = _itemInfo.max_lapnum;
                _buyNum = int.Parse(_itemInfo.max_lapnum);
                return;

            }
            // An empty field, or one that is not yet a number such as a lone minus sign, counts as
            // zero, so clearing it shows a total of 0.
            if (!isNumber)
            {
                _buyNum = 0;
            }
            else
            {
                _buyNum = typedNum;
            }
            // For example, 3 items at a price of 20 show a total of 60.
            int buyPrice = _buyNum * _shopItem.price;
            ItemBuyPriceText.text = buyPrice.ToString();
        }

        /// <summary>
        /// 设置其他购买途径
        /// </summary>
        private void SetOtherWayBtn()
        {
            //其他途径购买
            WayGrid.transform.FindChild("WayDetail1/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            // Leads to the smelt screen and closes this dialog.
            WayGrid.transform.FindChild("WayDetail1/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                SmeltController.Instance.Show();
                this.close();
            });
            WayGrid.transform.FindChild("WayDetail2/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            WayGrid.transform.FindChild("WayDetail2/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                UnlockSystemVO module = Singleton<StaticHttpData>.Instance.GetUnlockSystem(ModuleEnum.WorldBoss);
                // The world boss route is gated by the user's level. Below unlock_lv, a notice
                // with the system name and required level is shown and the dialog closes without
                // opening the adventure screen.
                if (Singleton<UserModel>.Instance.Level < module.unlock_lv)
                {
                    DialogSystem.Instance.ShowConfirmDialog(Singleton<LanguageSystem>.Instance.getReplaceTxt("common", "lock system tips", module.system, module.unlock_lv));
                    this.close();
                    return;
                }
                AdventureController.Instance.Show(ModuleEnum.WorldBoss);
                this.close();
            });
            WayGrid.transform.FindChild("WayDetail3/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            // Leads to the treasure tab of the normal shop.
            WayGrid.transform.FindChild("WayDetail3/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                ShopController.Instance.InitShop(ShopController.ShopType.Shop, ShopController.SubNormalShopType.Treasure);
                this.close();
            });
        }

        /// <summary>
        /// 购买按钮点击
        /// </summary>
        private void BuyBtnClick()
        {
            // A quantity of zero sends no request.
            if (_buyNum == 0)
            {
                return;
            }
            int diamondNum = _buyNum * _shopItem.price;
            // The diamond check runs on the client before posting. A shortfall shows a notice and
            // keeps the dialog open so the quantity can be lowered.
            if (diamondNum > Singleton<UserModel>.Instance.Diamond)
            {
                DialogSystem.Instance.ShowConfirmDialog(Singleton<LanguageSystem>.Instance.getText("common", "no diamond"));
                return;
            }
            WWWForm postForm = new WWWForm();
            // The server gets the shop entry id, not the item id, together with the quantity.
            postForm.AddField("goodsId", _shopItem.id);
            postForm.AddField("num", _buyNum);
            HTTP.JsonAct("?act=ExcShop.directBuyItem", postForm, (ret) =>
            {
                // The package, artifact view and callback are updated only when the response
                // carries a packageChange, but the dialog closes in either case.
                if (ret.data["packageChange"] != null)
                {
                    PackageChangeVO packageChange = ret.data["packageChange"].GetType<PackageChangeVO>();
                    Singleton<PackageModel>.Instance.ModifyPackage(packageChange);
                    ArtifactController.Instance.View.UpdateArtifact(false);
                    if (_callback != null)
                    {
                        _callback();
                    }
                }
                this.close();
            });
        }
        #endregion
        protected override void Awake()
        {
            base.Awake();
            // Turns on isClickMaskClose from DialogBase for this dialog.
            isClickMaskClose = true;
            // Quantity and total start at "0" before Init runs, matching the initial _buyNum of
            // zero.
            IFNum.text = ItemBuyPriceText.text = "0";
            //文字多语言
            CachedTransform.FindChild("TopName/name").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "attri buy name");
            CachedTransform.FindChild("TopInfo/ItemPriceText").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "item price");
            CachedTransform.FindChild("TopInfo/ItemNumText").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "item max num");
            CachedTransform.FindChild("MiddleInfo/BuyNumGO/BuyNumName").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "buy num");
            CachedTransform.FindChild("MiddleInfo/PriceGo/PriceName").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "buy price");
            CachedTransform.FindChild("BottomInfo/wayTopName").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "other way name");
            WayGrid.transform.FindChild("WayDetail1/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "way1");
            WayGrid.transform.FindChild("WayDetail2/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "way2");
            WayGrid.transform.FindChild("WayDetail3/Text").GetComponent<Text>().text = Singleton<LanguageSystem>.Instance.getText("attribute", "way3");
            //图片
            string path = ResourceManager.GetPath(false, true, "Attribute/buyItemDialog/zi-chongzhi");
            CachedTransform.Find("MiddleInfo/RechargeBtn/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
            path = ResourceManager.GetPath(false, true, "Common/WenZi/zi-goumai");
            CachedTransform.Find("MiddleInfo/BuyBtn/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
            path = ResourceManager.GetPath(false, true, "Attribute/buyItemDialog/zi-qianwang");
            // Runs for 1, 2 and 3, giving the same "go" sprite to the button of each WayDetail
            // entry.
            for (int i = 1; i < 4; i++)
            {
                CachedTransform.Find(string.Format("BottomInfo/WayGrid/WayDetail{0}/Button/Image",i)).GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
            }
        }

    }
}
