/*
 * Fetches an integer setting from a URL that a subclass supplies. The first manager to awake
 * starts the request. The load state is static, so all instances of the same closed generic type
 * share it. GetInt queues callbacks until the request finishes and answers at once afterwards. A
 * failed or timed-out request resolves to the default of 1.
 */
using UnityEngine;


/// <summary>
/// WebにあるsettingファイルからInt値を取得
/// </summary>
public abstract class SettingFromWebMgrBase<T> : ManagerBase<T> where T : MonoBehaviour
{

	private NKWWW nkwww;


	public static WebSettingLoadState state { get; private set; }
	static string resultStr;
	LoadCompCallBack compCallBack;

	protected abstract string settingFileURL { get; }

	string defaultStr = "1";

	protected override void Awake()
	{
		base.Awake();

		Debug.Log("SettingFromWebMgr request start : " + settingFileURL);
		if (state == WebSettingLoadState.NotRequest)
		{
			nkwww = new NKWWW(settingFileURL, this);

			nkwww.Request(onLoadSuccess, onLoadFailed, onLoadTimeout);

			state = WebSettingLoadState.Loading;
		}
	}

	protected virtual void onLoadSuccess(WWW www)
	{
		state = WebSettingLoadState.Complete;
		resultStr = www.text;
		Debug.Log("Setting From Web Sccess: " + resultStr);

		// Every callback queued by GetInt before completion receives the parsed value here.
		if (compCallBack != null)
		{
			compCallBack(resolveResult());
		}
	}

	protected virtual void onLoadFailed(string error)
	{
		state = WebSettingLoadState.Error;
		Debug.Log("Setting From Web Failed: " + error);    

		if (compCallBack != null)
		{
			compCallBack(resolveResult());
		}
	}

	protected virtual void onLoadTimeout()
	{
		onLoadFailed("time out " + settingFileURL);
	}

	public delegate void LoadCompCallBack(int num);
	public virtual void GetInt(LoadCompCallBack callback)
	{
		switch (state)
		{
		//リクエスト完了前なら、リクエスト完了時に呼ぶリストに入れる。
		case WebSettingLoadState.NotRequest:
		case WebSettingLoadState.Loading:
			compCallBack += callback;
			break;
		//完了もしくはエラーだったら、すぐに呼ぶ
		case WebSettingLoadState.Complete:
		case WebSettingLoadState.Error:
			callback(resolveResult());
			break;
		}
	}

	/// <summary>
	/// Error gives the default and Complete parses the downloaded text, so text "3" gives 3; any
	/// other state logs an error and also returns the default.
	/// </summary>
	public virtual int resolveResult()
	{
		if (state == WebSettingLoadState.Error)
		{
			return int.Parse(defaultStr);
		}
		else if (state == WebSettingLoadState.Complete)
		{
			return int.Parse(resultStr);
		}
		else
		{
			Debug.LogError("Cannot Resolve result - state : " + state);
			return int.Parse(defaultStr);
		}
	}
}
