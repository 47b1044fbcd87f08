/*
 * Base for sub-panels that track open state. OnOpen and OnClose set IsOpen and toggle the object
 * active, and OnOpenParentPanel resets it to closed at the local origin.
 */
using UnityEngine;

public  class SubPanelBase : MonoBehaviour
{
		public bool IsOpen{ get; private set; }


		public virtual void OnOpenParentPanel ()
		{
				IsOpen = false;
				gameObject.SetActive (false);
				transform.localPosition = Vector3.zero;
		}

		public virtual void OnCloseParentPanel ()
		{
		}

		public virtual void OnOpen ()
		{
				IsOpen = true;
				gameObject.SetActive (true);
		}

		public virtual void OnClose ()
		{
				IsOpen = false;
				gameObject.SetActive (false);
		}

		protected void OnClickSound ()
		{
		}
}
