// Replacement for DOTween (no registry serves it): the DG.Tweening members this project calls.
// Nothing moves until the host calls DOTween.ManualUpdate; each update moves every running tween
// towards its end value and calls OnComplete when it ends. Tweens on destroyed targets are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal readonly Component target;
        private readonly float _from, _to, _duration;
        private readonly Action<float> _setter;
        private float _elapsed;
        private TweenCallback _onComplete;

        internal Tween(Component target, float from, float to, float duration, Action<float> setter)
        {
            this.target = target;
            _from = from;
            _to = to;
            _duration = duration;
            _setter = setter;
            DOTween._running.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        internal void Restart()
        {
            _elapsed = 0;
            _setter(_from);
        }

        internal void Step(float deltaTime)
        {
            _elapsed += deltaTime;
            float t = _duration <= 0 ? 1 : Math.Min(_elapsed / _duration, 1);
            _setter(_from + (_to - _from) * t);
            if (t < 1)
                return;
            DOTween._running.Remove(this);
            if (_onComplete != null)
                _onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return new Tween(target, target.color.a, endValue, duration, v => target.color.a = v);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, target.localPosition.x, endValue, duration, v => target.localPosition.x = v);
        }

        /// <summary>
        /// Rewinds the target's running tweens to their start and plays them again.
        /// </summary>
        public static int DORestart(this Component target)
        {
            List<Tween> tweens = DOTween._running.FindAll(t => ReferenceEquals(t.target, target));
            tweens.ForEach(t => t.Restart());
            return tweens.Count;
        }

        /// <summary>
        /// Stops the target's running tweens where they are, without calling OnComplete.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return DOTween._running.RemoveAll(t => ReferenceEquals(t.target, target));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> _running = new List<Tween>();

        /// <summary>
        /// Advances every running tween; tweens started during this update move from the next one.
        /// </summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in _running.ToArray())
            {
                if (tween.target == null)
                    _running.Remove(tween);
                else
                    tween.Step(deltaTime);
            }
        }
    }
}
