/*
 * Sub-panel base that gives title sub-panels the TitlePanel fetched from GUIManagerEx.
 */
using UnityEngine;

public class TitleSubPanel : SubPanelBase
{
		protected TitlePanel titlePanel
		{
				get
				{
						return GUIManagerEx.Instance.GetPanel<TitlePanel> ();
				}
		}
}
