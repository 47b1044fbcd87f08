using UnityEngine;

public class TitleSubPanel : SubPanelBase
{
		protected TitlePanel titlePanel
		{
				get
				{
						// Looked up on every access, not cached.
						return SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<TitlePanel> ();
				}
		}
}
