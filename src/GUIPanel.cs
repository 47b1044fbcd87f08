/*
 * Panel base that adds CloseSelf, which asks GUIManagerEx to close this panel.
 */
using UnityEngine;
using System;

[Serializable]
public class GUIPanel : GUIPanelBase
{
		protected	void CloseSelf ()
		{
				GUIManagerEx.Instance.Close (this);
		}
}
