using UnityEngine;

namespace Galletor.Hunter.Util
{
    /// <summary>
    /// A frame animation cut from a sprite sheet, played by a child object over the icon. Playing
    /// the frames is the renderer's part.
    /// </summary>
    public class UIUVEffectItem : MonoBehaviour
    {
        private GameObject _effect;

        public void SetConfig(Texture2D sheet, int columns, int rows, Vector3 scale, int frameCount, int fps, bool loop, bool ignoreTimeScale)
        {
            DestoryEffect();
            _effect = new GameObject(sheet.name);
            _effect.transform.parent = transform;
            _effect.transform.localScale = scale;
        }

        public void DestoryEffect()
        {
            if (_effect != null)
                Destroy(_effect);
        }
    }
}
