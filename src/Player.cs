/*
 * Runs the player bull. Each frame it moves forward and steers between leftMax and rightMax, and
 * each physics step it box-casts ahead. Hitting a car ends the run, plays the lie-down animation
 * and opens the result screen two seconds later. Hitting anything else breaks the obstacle, and
 * the score then shrinks currentFatSize, which speeds up movement.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
		const float moveSpeedZ = 32;
		const float moveSpeedX = 10;
		const float DefaultFatSize = 4.0f;

		[SerializeField]
		BullAnim anim;

		[SerializeField]
		Transform leftMax;

		[SerializeField]
		Transform rightMax;

		float currentFatSize;

		bool isAlive;

		public float DefaultFat{ get { return DefaultFatSize; } }

		/// <summary>
		/// Current size; ResultDirection reads it after a run as the final size.
		/// </summary>
		public float FinalFat{ get { return currentFatSize; } }

		void Start ()
		{
		}


		public void InitTitle ()
		{
				currentFatSize = DefaultFatSize;
				anim.SetFat (currentFatSize);

				anim.SetAnim (BullAnimType.Matticate);

		}

		public void InitInGame ()
		{
				anim.SetAnim (BullAnimType.Run);

				isAlive = true;
		}

		void initResult (GameObject endChecker)
		{
		}

		void Update ()
		{
				// isAlive is false until InitInGame and again after game over, so the bull neither
				// moves nor checks hits then.
				if (!isAlive) {
						return;
				}

				var pos = transform.position;
				pos.z += calcMoveSpeedZ () * Time.deltaTime;
				if (Input.GetKey (KeyCode.LeftArrow) || InputMgr.Instance.GetKey (InputKey.Left)) {
						pos.x -= calcMoveSpeedX () * Time.deltaTime;
				} else if (Input.GetKey (KeyCode.RightArrow) || InputMgr.Instance.GetKey (InputKey.Right)) {
						pos.x += calcMoveSpeedX () * Time.deltaTime;
				}

				pos.x = Mathf.Clamp (pos.x, leftMax.position.x, rightMax.position.x);

				transform.position = pos;


		}

		void FixedUpdate ()
		{
				if (isAlive) {
						checkGameOver ();
				}
		}

		void LateUpdate ()
		{
		}


		void checkGameOver ()
		{
				var hit = new RaycastHit ();

				// The box starts one unit behind the bull and sweeps 1.3 units forward. Its
				// half-extent is a third of the size, so at the default 4 each half-side is about
				// 1.33.
				bool isHit = Physics.BoxCast (transform.position - transform.forward, (Vector3.one * (currentFatSize / 3)), transform.forward, out hit , transform.rotation, 1.3f);

				if (isHit) {
						var obs = hit.collider.gameObject.GetComponent<ObstacleBase> ();

						if (obs.IsCar) {
								onGameOver ();
						} else {
								breakObstacle (obs);
						}
				}
		}

		void OnDrawGizmos ()
		{
				Gizmos.DrawWireSphere (transform.position, currentFatSize / 3);
		}


		void breakObstacle (ObstacleBase obs)
		{
				// OnBreaked disables the obstacle's collider, so the next cast does not hit it
				// again.
				obs.OnBreaked ();


				updateFat ();

				SoundEffectMgr.Instance.Set (SoundEffectMgr.SEType.Bom);
		}

		void onGameOver ()
		{
				isAlive = false;

				SoundEffectMgr.Instance.Set (SoundEffectMgr.SEType.Dead);

				anim.SetAnim (BullAnimType.LieDown, onEndLieDown);
		}

		void onEndLieDown ()
		{
				StartCoroutine (coroutineInitResultLater ());
		}

		IEnumerator coroutineInitResultLater ()
		{
				yield return new WaitForSeconds (2.0f);

				GameMgr.Instance.OnInitResult ();
		}

		float calcMoveSpeedX ()
		{
				// At default size SlimPercent is 0, giving sideways speed 4 and forward speed
				// 25.6. At the 0.3 floor these become 13.25 and 55.2.
				return moveSpeedX * (SlimPercent () + 0.4f);
		}

		float calcMoveSpeedZ ()
		{
				return moveSpeedZ * (SlimPercent () + 0.8f);
		}

		public	float SlimPercent ()
		{
				// 0 at the default size 4, rising to 0.925 at the 0.3 floor.
				return (DefaultFatSize - currentFatSize) / DefaultFatSize;
		}

		float fatPercent ()
		{
				return 1.0f - SlimPercent ();
		}

		void updateFat ()
		{
				float score = ScoreMgr.Instance.Score;

				// Each 1000 points removes one unit: a score of 2500 gives 1.5, and 3700 or more
				// reaches the 0.3 floor.
				currentFatSize = DefaultFatSize - score / 1000.0f;

				if (currentFatSize <= 0.3f) {
						currentFatSize = 0.3f;
				}

				this.anim.SetFat (currentFatSize);
				// RunAttack plays once, then onEndSmash returns to Run unless the bull died in the
				// meantime.
				anim.SetAnim (BullAnimType.RunAttack, onEndSmash);
		}

		void onEndSmash ()
		{
				if (isAlive) {
						anim.SetAnim (BullAnimType.Run);
				}
		}
}
