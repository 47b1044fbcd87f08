/*
 * Plays a bull model's animation clips by BullAnimType and sets the model's width. Awake caches
 * clip names, and both SetAnim overloads look clips up by the enum's integer value. The callback
 * overload calls back after one clip length.
 */
using UnityEngine;
using System.Collections;
using System;

public class BullAnim : MonoBehaviour
{
		[SerializeField]
		Animation anim;

		string[] animNames;

		void Awake ()
		{
				// Names are stored in the Animation's enumeration order, so each BullAnimType
				// value must equal the index of its clip in that order.
				animNames = new string[anim.GetClipCount ()];

				int i = 0;
				foreach (AnimationState state in anim) {
						animNames [i] = state.name;
						++i;
				}
		}

		public void SetAnim (BullAnimType type)
		{
				anim.Play (animNames [(int)type]);
		}

		public void SetFat (float scale)
		{
				var s = transform.localScale;
				s.x = scale;
				transform.localScale = s;
		}

		public void SetAnim (BullAnimType type, Action callback)
		{
				SetAnim (type);
				StartCoroutine (coroutineWaitEndAnim (type, callback));
		}

		IEnumerator coroutineWaitEndAnim (BullAnimType type, Action callBack)
		{
				yield return new WaitForSeconds (anim [animNames [(int)type]].length);

				callBack ();
		}
}
