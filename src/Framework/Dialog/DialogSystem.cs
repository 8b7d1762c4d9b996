/*
 * Opens dialogs by type. OpenDialog reads the dialog class's RequirePrefab path, loads that prefab
 * from Resources, instantiates it and returns its component of that type. The Show methods each
 * open one kind of dialog and call its Init.
 */
using System;
using UnityEngine;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.View.Dialog;

namespace Galletor.Hunter.Framework.Dialog
{
    public class DialogSystem : Singleton<DialogSystem>
    {
        /// <summary>
        /// Builds the dialog from the prefab that its RequirePrefab attribute names.
        /// </summary>
        public T OpenDialog<T>() where T : DialogBase
        {
            // Indexing at 0 throws IndexOutOfRangeException when the type has no RequirePrefab
            // attribute; passing true also finds one declared on a base class.
            RequirePrefabAttribute prefab = (RequirePrefabAttribute)typeof(T).GetCustomAttributes(typeof(RequirePrefabAttribute), true)[0];
            return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab.Path)).GetComponent<T>();
        }

        public void ShowConfirmDialog(string text)
        {
            OpenDialog<ConfirmDialog>().Init(text);
        }

        public void ShowSettingDialog()
        {
            OpenDialog<GameSettingDialog>().Init();
        }

        public void ShowSocietyMemberBtnList(Vector3 position, object member, Action<MemberBtnListDialog.ButtonName> onClick, bool[] shown)
        {
            OpenDialog<MemberBtnListDialog>().Init(position, onClick, shown);
        }
    }
}
