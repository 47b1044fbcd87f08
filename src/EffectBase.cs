/*
 * Pooled effect that hands itself back to EffectMgr lifeTime seconds after Init; subclasses may
 * change the timer or the cleanup.
 */
using UnityEngine;
using System.Collections;

public	class EffectBase : PooledClassBase
{
		[SerializeField]
		protected float lifeTime = 1;

		public override void Init ()
		{
				base.Init ();
				// The coroutine runs on this component, so deactivating the object first stops it
				// and skips OnDestroyEffect.
				StartCoroutine (DestroyAtEndOfLife ());
		}

		protected virtual IEnumerator DestroyAtEndOfLife ()
		{
				yield return new WaitForSeconds (lifeTime);

				OnDestroyEffect ();
		}

		protected virtual	void OnDestroyEffect ()
		{
				if (gameObject.activeSelf) {
						EffectMgr.Instance.Remove (this);
				}
		}
}
