using System;
using UnityEngine;
using Galletor.Hunter.Framework;
using Galletor.Hunter.Framework.Dialog;
using UnityEngine.UI;

namespace Galletor.Hunter.View.Dialog
{
    /// <summary>
    /// The menu of a society member or chat sender: one button a ButtonName, each child named after it.
    /// </summary>
    [RequirePrefab("GUI/Dialog/MemberBtnListDialog")]
    public class MemberBtnListDialog : DialogBase
    {
        public enum ButtonName
        {
            ViewInfo,
            PrivateChat,
            Appoint,
            Expel,
            AddFriend
        }

        /// <summary>
        /// Stands at the position and shows the buttons whose flag is true, in ButtonName order. A
        /// click calls back with the button's name and closes the menu.
        /// </summary>
        public void Init(Vector3 position, Action<ButtonName> onClick, bool[] shown)
        {
            isClickMaskClose = true;
            CachedTransform.position = position;
            for (int i = 0; i < shown.Length; i++)
            {
                ButtonName buttonName = (ButtonName)i;
                Transform button = CachedTransform.Find(buttonName.ToString());
                button.gameObject.SetActive(shown[i]);
                button.GetComponent<Button>().onClick.AddListener(() =>
                {
                    onClick(buttonName);
                    close();
                });
            }
        }
    }
}
