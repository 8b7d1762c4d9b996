using UnityEngine;
using UnityEngine.UI;

namespace Galletor.Hunter.View.Common
{
    /// <summary>
    /// Shows a number as one digit image a figure, each a child laid out from the pivot.
    /// </summary>
    public class ImgStrView : MonoBehaviour
    {
        public enum PivotType
        {
            Left,
            Center,
            Right
        }

        public string ImgPath = "ImgStr/Num/";
        public float DigitWidth = 20f;

        /// <summary>
        /// The tween flag has no use in this build.
        /// </summary>
        public void SetValue(int value, bool tween = false, PivotType pivotType = PivotType.Left)
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
                Destroy(transform.GetChild(i).gameObject);
            string digits = value.ToString();
            float start = -(digits.Length - 1) * DigitWidth * (int)pivotType / 2f;
            for (int i = 0; i < digits.Length; i++)
            {
                GameObject digit = new GameObject(digits[i].ToString());
                digit.AddComponent<Image>().overrideSprite = Resources.Load<Sprite>(ImgPath + digits[i]);
                digit.transform.parent = transform;
                digit.transform.localPosition = new Vector3(start + i * DigitWidth, 0);
            }
        }
    }
}
