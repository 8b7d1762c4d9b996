/*
 * Awake keeps the transform and, when there is a child named Mask, makes a click on its Button
 * close the dialog; isClickMaskClose is read at click time, so it can be set after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galletor.Hunter.Framework.Dialog
{
    public class DialogBase : MonoBehaviour
    {
        /// <summary>
        /// A click on the dialog's Mask closes it only while this is true.
        /// </summary>
        public bool isClickMaskClose;

        public Transform CachedTransform { get; private set; }

        protected virtual void Awake()
        {
            CachedTransform = transform;
            Transform mask = CachedTransform.Find("Mask");
            if (mask != null)
            {
                mask.GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (isClickMaskClose)
                        close();
                });
            }
        }

        public void close()
        {
            // Unity destroys the object at the end of the frame, not at once.
            Destroy(gameObject);
        }
    }
}
