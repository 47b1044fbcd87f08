/*
 * Effect whose lifetime is its particle system's duration. Init clears and restarts the particles,
 * and cleanup clears and stops them before the pool return.
 */
using UnityEngine;

public class ParticleSystemEffect : EffectBase
{
		public override void Init ()
		{
				GetComponent<ParticleSystem> ().Clear ();
				GetComponent<ParticleSystem> ().Play ();
				// lifeTime must be set before base.Init, which starts the timer with it.
				lifeTime = GetComponent<ParticleSystem> ().duration;
				base.Init ();
		}

		protected	override void OnDestroyEffect ()
		{
				GetComponent<ParticleSystem> ().Clear ();
				GetComponent<ParticleSystem> ().Stop ();
				base.OnDestroyEffect ();
		}
}
