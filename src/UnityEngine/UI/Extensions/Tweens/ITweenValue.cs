/*
 * Internal contract for a tweened value: TweenValue takes a float percentage, alongside duration,
 * a time-scale flag, a target check and a Finished callback.
 */
using UnityEngine.Serialization;

namespace UnityEngine.UI.Extensions.Tweens
{
    interface ITweenValue
    {
        void TweenValue(float floatPercentage);

        bool ignoreTimeScale { get; }
        float duration { get; }

        bool ValidTarget();

        void Finished();
    }
}
