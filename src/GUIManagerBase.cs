/*
 * Manages every GUIPanel found in the scene, keyed by its concrete type. Awake collects the
 * panels, moves each one to the local origin and hides it, then builds the type dictionary. Open
 * and Close toggle a panel's active state, call its OnOpen or OnClose hook, and add it to or
 * remove it from an open-panel list. GetPanel and IsOpen look panels up by type and log an error
 * when no panel of that type exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIManagerBase<TYPE> : ManagerBase<TYPE> where TYPE : MonoBehaviour
{
		private GUIPanel[] panels;
		/// <summary>
		/// Keyed by runtime type, so two scene panels of the same class make InitDic throw on Add.
		/// </summary>
		private Dictionary<System.Type,GUIPanel> panelDic;
		/// <summary>
		/// Kept in opening order; OnBackKeyDown forwards to the last element, the most recently
		/// opened panel that has not been closed.
		/// </summary>
		private List<GUIPanelBase> OpenGUIPanelStack = new List<GUIPanelBase>();


	protected override void Awake()
   	{
   			base.Awake();
   			GetPanels();
   			InitPanels();
   			InitDic();
   	}

   	private void GetPanels()
   	{
		panels = FindObjectsOfType<GUIPanel>();
   	}

   	private void InitPanels()
   	{
   		foreach (GUIPanel panel in panels)
   		{
   			panel.gameObject.transform.localPosition = Vector3.zero;

   			panel.gameObject.SetActive(false);
   		}
   	}

   	private void InitDic()
   	{
   		panelDic = new Dictionary<System.Type,GUIPanel>();

   		foreach (var panel in panels)
   		{
   			// The key is the panel's concrete class, so Open<T> and the other lookups must name
   			// that exact class, not a base class.
   			panelDic.Add(panel.GetType(),panel);
	    }
   	}

   	public void Open<T>() where T : GUIPanel
   	{
   		if (panelDic.ContainsKey(typeof(T)))
   		{
   			var panel = panelDic[typeof(T)];
   			panel.gameObject.SetActive(true);
   			panel.OnOpen();
   			OpenGUIPanelStack.Add(panel);
   		}
   		else
   		{
   			Debug.LogError("Panel Not Found : "+typeof(T).Name);
	   	}
	}



   	public void Close(GUIPanel _panel)
   	{
   		if (panelDic.ContainsKey(_panel.GetType()))
   		{
   			var panel = panelDic[_panel.GetType()];
   			// Closing an inactive panel only logs; OnClose still runs and removing it from the
   			// list does nothing.
   			if (panel.gameObject.activeSelf == false)
   			{
   				Debug.LogError("オープンしていないパネルをクローズしています :"+_panel.name);
   			}
   			panel.OnClose();
   			panel.gameObject.SetActive(false);
   			OpenGUIPanelStack.Remove(panel);
   		}
   		else
   		{
   			Debug.LogError("Panel Not Found : "+_panel.name);
	   	}
   	}

    public void Close<T>() where T : GUIPanel
    {
		if (panelDic.ContainsKey(typeof(T)))
   		{
   			var panel = panelDic[typeof(T)];
   			if (panel.gameObject.activeSelf == false)
   			{
   				Debug.LogError("オープンしていないパネルをクローズしています :"+panel.name);
   			}
   			panel.OnClose();
   			panel.gameObject.SetActive(false);
   			OpenGUIPanelStack.Remove(panel);
   		}
   		else
   		{
   			Debug.LogError("Panel Not Found : "+typeof(T).Name);
	   	}
   	}



		public T GetPanel<T>() where T : GUIPanel
   	    {
	   			if (panelDic.ContainsKey(typeof(T)))
	   			{
   					var panel = panelDic[typeof(T)];
   					return (T)panel;
	   			}
	   			else
	   			{
	   				Debug.LogError("Panel Not Found : "+typeof(T).Name);
   					return default(T);
   				}
   		}

   		public bool IsOpen<T>() where T : GUIPanel
   		{
   		    if (panelDic.ContainsKey(typeof(T)))
   			{
   				var panel = panelDic[typeof(T)];
   				return panel.gameObject.activeSelf;
   			}
   			else
   			{
   				Debug.LogError("Panel Not Found : "+typeof(T).Name);
   				return false;
   			}
   		}


    private void OnBackKeyDown()
    {
        OpenGUIPanelStack[OpenGUIPanelStack.Count -1].OnBackKeyDown();
    }
}
