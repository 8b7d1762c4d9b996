/*
 * Shows one equipment slot on the attribute screen. The slot's GameObject name is looked up in
 * EquipmentPartEntity.Entitys to find its part. SetData stores the worn item (or null) and redraws
 * the slot. An empty slot shows a blinking plus sign when a recommended item exists for the part.
 * A filled slot shows the quality frame, icon, enhancement marker, item level and a "new" badge
 * when the recommendation differs from the worn item. Neither the plus sign nor the badge appears
 * while another user's equipment is being viewed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Galletor.Hunter.Framework.Language;
using Galletor.Hunter.Framework.Dialog;
using Galletor.Hunter.Framework.Net;
using Galletor.Hunter.Util;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Config;
using Galletor.Hunter.Model.Equipment;
using Galletor.Hunter.Model.Package;
using Galletor.Hunter.Controller.Equipment;
using Galletor.Hunter.View.Package;
using Galletor.Hunter.Model.VO.Common;
using Galletor.Hunter.Platform.VO;
using Galletor.Hunter.Platform;


namespace Galletor.Hunter.View.Attribute
{
    /// <summary>
    /// Awake caches the Bg, Add, Item and newIcon children, so it must run before SetData is
    /// called.
    /// </summary>
    public class AttrEquipItem : MonoBehaviour
    {
        #region   private 属性
        /// <summary>
        /// Null means the slot is empty, which UpdateView handles as its own branch.
        /// </summary>
        private PackageInfoVO _attrEquipVO;		//推荐装备信息
        private Image _img_Bg;
        private Image _img_Add;
        private Image _imge_Item;
        private Image _img_N;
        private ItemQualityFrame _iqf_Frame;
        /// <summary>
        /// While true, HidePlus and ShowPlus keep calling each other to blink the plus sign.
        /// Setting it false ends the loop at the next fade's completion.
        /// </summary>
        private bool DoTweenOn = false;
        #endregion

        #region  public 方法
        //获取装备数据
        public PackageInfoVO GetData()
        {
            return _attrEquipVO;
        }

        public void SetData(PackageInfoVO attrEquipVO)
        {
            _attrEquipVO = attrEquipVO;
            UpdateView();
        }
        #endregion

        #region  private 方法
        /// <summary>
        /// 更新视图
        /// </summary>
        private void UpdateView()
        {
            // Recommendation hints are shown only when the current mode is not ShowOtherUser.
            bool isShowRListEquip = MpassportController.Instance().CurGameStatusMode != GameStatusMode.ShowOtherUser;//不是查看别人装备
            if (_attrEquipVO == null)//没装备的情况
            {
                bool playShowRListEffect = false;
                // For an empty slot, a name missing from the part table simply leaves the slot
                // without a plus sign.
                if (EquipmentPartEntity.Entitys.ContainsKey(gameObject.name))
                {
                    var part  = EquipmentPartEntity.Entitys[gameObject.name].Part;
                    _img_Add.gameObject.SetActive(EquipmentModel.Instance.CommendEquipmentsByPart(part) != null);
                    _img_Bg.overrideSprite = _imge_Item.overrideSprite = null;
                    // Quality 0 clears the frame for an empty slot.
                    _iqf_Frame.Quality = 0;
                    transform.FindChild("EquipInfo").gameObject.SetActive(false);

                    if (isShowRListEquip && EquipmentModel.Instance.CommendEquipmentsByPart(part) != null)
                    {   //找到有合适装备
                        playShowRListEffect = true;
                    }
                }
                //显示
                if (playShowRListEffect)
                {   //可以装备
                    // DoTweenOn is set before HidePlus because HidePlus and ShowPlus keep chaining
                    // each other through OnComplete only while the flag is true. A fade still
                    // running from an earlier call is killed first, so only one loop blinks.
                    _img_Add.gameObject.SetActive(true);
                    DoTweenOn = true;
                    _img_Add.DOKill();
                    HidePlus();
                    RefreshAdd(); 
                }
                else
                {
                    _img_Add.gameObject.SetActive(false);
                }
                //New
                _img_N.gameObject.SetActive(false);
            }
            else
            {
                // Stops any running blink loop, because a filled slot never shows the plus sign.
                DoTweenOn = false;
                _iqf_Frame.Quality = _attrEquipVO.ItemVO.quality;
                _img_Add.gameObject.SetActive(false);
                _imge_Item.overrideSprite = Resources.Load<Sprite>("icon/" + _attrEquipVO.ItemVO.icon);
                transform.FindChild("EquipInfo").gameObject.SetActive(true);

                //是否满级
                if (_attrEquipVO.level >= 10)
                {
                    // Enhancement level 10 or higher shows the diamond icon in place of a "+N"
                    // text, level 0 shows neither, and level 3 shows "+3".
                    transform.FindChild("EquipInfo/PlusText").gameObject.SetActive(false);
                    transform.FindChild("EquipInfo/diamondIcon").gameObject.SetActive(true);
                }
                //等级 0级不显示强化等级
                else if (_attrEquipVO.level == 0)
                {
                    transform.FindChild("EquipInfo/PlusText").gameObject.SetActive(false);
                    transform.FindChild("EquipInfo/diamondIcon").gameObject.SetActive(false); 
                }
                else
                {
                    transform.FindChild("EquipInfo/PlusText").gameObject.SetActive(true);
                    transform.FindChild("EquipInfo/diamondIcon").gameObject.SetActive(false);
                    transform.FindChild("EquipInfo/PlusText").GetComponent<Text>().text = string.Format("+{0}", _attrEquipVO.level);
                }


                //更新装备推荐气泡
                var part  = EquipmentPartEntity.Entitys[gameObject.name].Part;
                // The filled branch reads the part table without a key check, so a filled slot's
                // name must be a key there. The badge shows only when a recommended item exists
                // and has a different item id from the worn one.
                if (isShowRListEquip && EquipmentModel.Instance.CommendEquipmentsByPart(part) != null 
                    && EquipmentModel.Instance.CommendEquipmentsByPart(part).ItemId != _attrEquipVO.itemId)//推荐装备存在且与穿戴装备不相同
                {
                    _img_N.gameObject.SetActive(true);
                }
                else
                {
                    _img_N.gameObject.SetActive(false);
                }
                //等级
                transform.FindChild("EquipInfo/LevelText").GetComponent<Text>().text = string.Format("Lv.{0}",_attrEquipVO.ItemVO.level);
                // The item level text is always drawn in a fixed green.
                transform.FindChild("EquipInfo/LevelText").GetComponent<Text>().color = new Color(0.34f,0.95f,0.04f);
            }
        }

        //显示加号
        private void ShowPlus()
        {
            if (DoTweenOn)
            {
                // A one-second fade to full opacity that hands over to HidePlus when it completes.
                _img_Add.DOFade(1f, 1f).OnComplete(HidePlus);
            }
            else
            {
                // With blinking off, the plus sign is set to full opacity at once and no further
                // fade is chained.
                _img_Add.DOFade(1f, 0f);
            }
        }
        //隐藏加号
        private void HidePlus()
        {
            if (DoTweenOn)
            {
                // A one-second fade out that hands back to ShowPlus, so one on-off cycle takes two
                // seconds.
                _img_Add.DOFade(0f, 1f).OnComplete(ShowPlus);                
            }
            else
            {
                // Also restores full opacity rather than hiding, so a stopped loop leaves the sign
                // visible.
                _img_Add.DOFade(1f, 0f);   
            }
        }
        public void RefreshAdd()
        {
            // Restarts the tweens on the plus sign, which UpdateView calls right after starting a
            // new blink loop.
            _img_Add.DORestart();   
        }

        private void Awake()
        {
            Transform tranform = transform;
            _img_Bg = tranform.Find("Bg").GetComponent<Image>();
            _img_Add = tranform.Find("Add").GetComponent<Image>();
            _imge_Item = tranform.Find("Item").GetComponent<Image>();
            _iqf_Frame = _img_Bg.GetComponent<ItemQualityFrame>();
            _img_N = tranform.FindChild("newIcon").GetComponent<Image>();

        }
        #endregion
    }
}
