/*
 * Base for GUI panels, with empty virtual hooks for open, close, back key and click sound.
 */
using UnityEngine;

public class GUIPanelBase : MonoBehaviour
{
		public virtual void OnOpen ()
		{
		}

		public virtual void OnClose ()
		{
		}

		public virtual void OnBackKeyDown ()
		{
		}

		protected virtual	void OnClickSound ()
		{
		}
}
