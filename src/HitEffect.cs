/*
 * Effect that uses EffectBase's timed return to the pool unchanged.
 */
using UnityEngine;

public class HitEffect : EffectBase
{
}
