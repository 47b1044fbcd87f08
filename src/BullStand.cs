/*
 * Drives a display bull: it chews on Start, passes width changes to BullAnim, and plays fat or
 * slim animations from fixed lists.
 */
using UnityEngine;

public class BullStand : MonoBehaviour
{
		[SerializeField]
		BullAnim anim;

		int ShowCnt = 0;

		void Start ()
		{
				anim.SetAnim (BullAnimType.Matticate);
		}

		public	void SetFat (float size)
		{
				anim.SetFat (size);
		}

		public	void SetFatAnim ()
		{
				BullAnimType[] anims = new BullAnimType[] {
						BullAnimType.LieDown,
						BullAnimType.Eating,
						BullAnimType.WalkBack,
						BullAnimType.Matticate,
						BullAnimType.Rest,
				};

				randAnim (anims);
		}

		public	void SetSlimAnim ()
		{
				BullAnimType[] anims = new BullAnimType[] {
						BullAnimType.Attack,
						BullAnimType.Run,
				};

				randAnim (anims);
		}

		void randAnim (BullAnimType[] anims)
		{
				// The pick cycles rather than randomizes, and ShowCnt is shared by both lists:
				// with ShowCnt at 3, the fat list gives Matticate and the slim list gives Run.
				anim.SetAnim (anims [ShowCnt % anims.Length]);
				++ShowCnt;
		}
}
