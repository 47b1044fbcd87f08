/*
 * Shows this object when the title starts and hides it when the title ends, through ManagerBase
 * hooks.
 */
using UnityEngine;

public	class TitleDirection : ManagerBase<TitleDirection>
{
		protected	override void InitTitle ()
		{
				base.InitTitle ();
				gameObject.SetActive (true);

		}

		protected override void EndTitle ()
		{
				base.EndTitle ();
				gameObject.SetActive (false);

		}
}
