/*
 * Result-screen staging: hidden on the title and shown on the result screen. There it alternates
 * every five seconds between a fat bull at the default size and a slim bull at the player's final
 * size. Each switch sets a facing, an animation and the BGM, and shows the logo only with the slim
 * bull.
 */
using UnityEngine;

public	class ResultDirection : ManagerBase<ResultDirection>
{

		const float ChangeInterval = 5.0f;
		const float rotSpeed = 10.0f;

		float nextChangeTime;
		int changeCnt = 0;

		[SerializeField]
		BullStand fat;

		[SerializeField]
		BullStand slim;

		bool isFat;

		[SerializeField]
		SpriteRenderer logoSP;

		protected	override void InitTitle ()
		{
				base.InitTitle ();
				gameObject.SetActive (false);
		}

		protected override void InitResult ()
		{
				base.InitResult ();
				gameObject.SetActive (true);

				Init ();
		}

		public void Init ()
		{
				changeCnt = 0;
				nextChangeTime = Time.time + ChangeInterval;

				var player = PlayerMgr.Instance.player;

				fat.SetFat (player.DefaultFat);
				slim.SetFat (player.FinalFat);

				// With changeCnt at 0, the first Switch shows the fat bull.
				Switch ();
		}

		protected override void Update ()
		{
				base.Update ();

				if (isFat) {
						fat.transform.eulerAngles = new Vector3 (0, fat.transform.eulerAngles.y - rotSpeed * Time.deltaTime, 0);
				} else {
						// The slim bull turns at 200/60, about 3.3 degrees per second, opposite to
						// the fat bull's 10.
						slim.transform.eulerAngles = new Vector3 (0, slim.transform.eulerAngles.y + 200 / 60.0f * Time.deltaTime, 0);

						// nowPrg is the elapsed fraction of the interval. At 4 seconds in, 0.8
						// minus 0.3 gives 0.5 and an alpha of 0.3, and the alpha never exceeds
						// 0.42.
						float nowPrg = (ChangeInterval - (nextChangeTime - Time.time)) / ChangeInterval;

						nowPrg = nowPrg - 0.3f;
						nowPrg = Mathf.Clamp01 (nowPrg);
						updateLogoColor (nowPrg * 0.6f);
				}



				if (nextChangeTime <= Time.time) {
						nextChangeTime = Time.time + ChangeInterval;
						Switch ();
				}
		}

		void Switch ()
		{
				isFat = changeCnt % 2 == 0;

				++changeCnt;

				fat.gameObject.SetActive (isFat);
				slim.gameObject.SetActive (!isFat);

				if (isFat) {
						fat.transform.eulerAngles = new Vector3 (0, Random.Range (200, 270), 0);
						fat.SetFatAnim ();
						BGMMgr.Instance.Set (BGMMgr.BGMType.FatSingle);
						logoSP.gameObject.SetActive (false);
				} else {
						slim.transform.eulerAngles = new Vector3 (0, Random.Range (175, 185), 0);
						slim.SetSlimAnim ();
						BGMMgr.Instance.Set (BGMMgr.BGMType.SlimSingle);
						logoSP.gameObject.SetActive (true);
						updateLogoColor (0);
				}
		}

		void updateLogoColor (float p)
		{
				logoSP.color = new Color (1, 1, 1, p);
		}
}
