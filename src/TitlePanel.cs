/*
 * Title panel that opens its TitleMain sub-panel on open and starts the game when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitlePanel : GUIPanelSubPanelContainer<TitleSubPanel>
{
		public override void OnOpen ()
		{
				base.OnOpen ();
				OpenSubPanel <TitleMain> ();
		}
		public void OnTapTitlePanel ()
		{
				GameMgr.Instance.OnInitGame ();
		}
}
