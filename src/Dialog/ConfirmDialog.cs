/*
 * Puts the given text in the dialog and makes OK call DialogBase.close, which destroys it;
 * DialogSystem.ShowConfirmDialog opens the dialog and calls Init.
 */
using UnityEngine.UI;
using Galletor.Hunter.Framework;
using Galletor.Hunter.Framework.Dialog;

namespace Galletor.Hunter.View.Dialog
{
    /// <summary>
    /// Shows a text; OK closes it.
    /// </summary>
    [RequirePrefab("GUI/Dialog/ConfirmDialog")]
    public class ConfirmDialog : DialogBase
    {
        public Text ContentText;
        public Button OkBtn;

        public void Init(string text)
        {
            ContentText.text = text;
            OkBtn.onClick.AddListener(close);
        }
    }
}
