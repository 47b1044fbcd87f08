/*
 * Pools and spawns EffectBase objects using PoolMgrBase's behaviour unchanged.
 */
using UnityEngine;

public class EffectMgr : PoolMgrBase<EffectBase, EffectMgr>
{
}
