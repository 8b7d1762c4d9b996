using UnityEngine;
using UnityEngine.UI;

namespace Galletor.Hunter.View.Package
{
    /// <summary>
    /// Sets its Image's frame for an item quality: none for 0, then green, blue, purple, yellow.
    /// </summary>
    public class ItemQualityFrame : MonoBehaviour
    {
        private static readonly string[] _frames = { null, "Green", "Blue", "Purple", "Yellow" };
        private int _quality;

        public int Quality
        {
            get { return _quality; }
            set
            {
                _quality = value;
                GetComponent<Image>().overrideSprite = value == 0 ? null : Resources.Load<Sprite>("icon/" + _frames[value]);
            }
        }
    }
}
