/*
 * Title sub-panel that runs startAnim after the base OnOpen shows it.
 */
using UnityEngine;

public class TitleWarningPanel : TitleSubPanel
{
		public override void OnOpen ()
		{
				base.OnOpen ();
				startAnim ();
		}
		void startAnim ()
		{
		
		}
}
