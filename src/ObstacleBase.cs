/*
 * Pooled obstacle that returns to ObstacleMgr once it is 20 units behind the player. When the
 * player breaks it, it flies forward along ObstacleMgr's curve for three seconds and then returns
 * to the pool. Init clears the break state and re-enables the collider that OnBreaked turns off.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public	class ObstacleBase : PooledClassBase
{
		const float despawnOffsetZ = -20.0f;
		const float BreakDuration = 3.0f;
		const float FlyDistance = 100.0f;
		const float FlyHeight = 10.0f;

		bool cleared = false;

	
		public bool IsCar = false;
		bool isBreaked = false;
		float breakedTime;
		Vector3 flyStartPos;
		Vector3 flyRotVelocity;

		float extraFlyDistance;

		public override void Init ()
		{
				base.Init ();
				cleared = false;
				isBreaked = false;
				GetComponent<Collider> ().enabled = true;
		}


		protected override void Update ()
		{
				base.Update ();
				var playerZpos = PlayerMgr.Instance.player.transform.position.z;

				var pos = this.transform.position;

				float distance = pos.z - playerZpos;

				// distance is negative behind the player, so the obstacle is removed once it
				// trails by 20 or more.
				if (distance <= despawnOffsetZ) {
						RemoveSelf ();
				}


				if (isBreaked) {
						updateBreak ();
				}

		}

		public virtual void OnBreaked ()
		{
				ScoreMgr.Instance.SetScore (100);

				GetComponent<Collider> ().enabled = false;

				isBreaked = true;
				breakedTime = Time.time;
				flyStartPos = this.transform.position;

				// A slimmer player sends obstacles further: a SlimPercent of 0.5 adds 20 units to
				// the flight.
				extraFlyDistance = PlayerMgr.Instance.player.SlimPercent () * 40;


				// Random Euler spin rate, each axis under 60 degrees per second, applied every
				// frame of the flight.
				flyRotVelocity = Random.insideUnitSphere * 60.0f;

		}

		protected virtual	void updateBreak ()
		{
				var t = Time.time - breakedTime;
				// t is the fraction of the three-second flight: 1.5 seconds after breaking, t is
				// 0.5.
				t /= BreakDuration;

				if (t >= 1.0f) {
						RemoveSelf ();
						return;
				}

				var curve = ObstacleMgr.Instance.ObsFlyCurve;

				var heightf = curve.Evaluate (t);

				// t runs from 0 to 1, so forward travel is FlyDistance plus extraFlyDistance in
				// total; the height follows the curve scaled by 10.
				this.transform.position = flyStartPos + new Vector3 (0, FlyHeight * heightf, (t * FlyDistance) + (extraFlyDistance * t));
				this.transform.Rotate (flyRotVelocity * Time.deltaTime);
		}

		protected void RemoveSelf ()
		{
				// Only an active object is handed back, so repeated calls after deactivation do
				// nothing.
				if (gameObject.activeSelf) {
						ObstacleMgr.Instance.Remove (this);
				}
		}


}
