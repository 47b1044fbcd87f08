/*
 * Panel that collects its child sub-panels of one base type in Awake and stores them by their
 * exact runtime type. It moves them to the local origin and hides them. Callers then open, close
 * or fetch one by that type.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[Serializable]
public class GUIPanelSubPanelContainer<SubPanelType> : GUIPanel where SubPanelType : SubPanelBase
{
		SubPanelType[] subPanels;

		Dictionary<Type, SubPanelType> subPanelDic;

		protected virtual void Awake ()
		{
				// GetComponentsInChildren skips inactive children by default, so sub-panels must
				// be active when Awake runs.
				subPanels = GetComponentsInChildren<SubPanelType> ();
				initSubPanels ();
		}

		void initSubPanels ()
		{
				subPanelDic = new Dictionary<Type, SubPanelType> ();

				foreach (var v in subPanels) {
						// Add throws on a repeated key, so each sub-panel class may appear only
						// once under the panel.
						subPanelDic.Add (v.GetType (), v);
				}

				foreach (var v in subPanels) {
						v.transform.localPosition = Vector3.zero;
						v.gameObject.SetActive (false);
				}
		}

		public T OpenSubPanel<T> () where T : SubPanelType
		{
				// The lookup matches typeof(T) exactly, not by inheritance. A T with no child of
				// that exact class throws KeyNotFoundException.
				SubPanelType sp = subPanelDic [typeof(T)];
				sp.OnOpen ();
				return (T)sp;
		}

		public T CloseSubPanel<T> () where T : SubPanelType
		{
				SubPanelType sp = subPanelDic [typeof(T)];
				sp.OnClose ();
				return (T)sp;
		}

		public T GetSubPanel<T> () where T : SubPanelType
		{
				SubPanelType sp = subPanelDic [typeof(T)];
				return (T)sp;
		}

		public void CloseAllSubPanel ()
		{
				foreach (var v in subPanelDic) {
						v.Value.OnClose ();
				}
		}
}
