/*
 * Owns the current GameState and drives transitions. Start caps the frame rate, records the
 * default fixed step and enters Title. SetState fires the old state's end events before the new
 * state's init events.
 */
using UnityEngine;

public class GameMgr : SingletonMonoBehaviour<GameMgr>
{
	public GameState state { get; private set; }
	private float defaultFixedDeltaTime;

	// Use this for initialization
	void Start()
	{
		Application.targetFrameRate = 60;

		initTime();

		OnInitTitle();
	}

	public void OnInitTitle()
	{
		SetTimeScale(1);
		SetState(GameState.Title);
	}

	public void OnInitGame()
	{
		SetState(GameState.InGame);
	}

	public void OnInitResult()
	{
		SetState(GameState.Result);
	}

	/// <summary>
	/// Requesting the current state again fires nothing.
	/// </summary>
	void SetState(GameState nextState)
	{
		if (state != nextState)
		{
			// 前に全片付け
			GameEventSender.Instance.OnGameStateEnd(state);

			GameEventSender.Instance.OnGameStateInit(nextState);

			// Updated only after the handlers run, so during them GameMgr.state still reports the
			// previous state.
			state = nextState;
		}
	}

	private void initTime()
	{
		defaultFixedDeltaTime = Time.fixedDeltaTime;
	}

	public void SetTimeScale(float scale)
	{
		Time.timeScale = scale;
		// Scaling the fixed step with timeScale keeps physics steps per frame constant; for
		// example, scale 0.5 with a 0.02 default gives 0.01.
		Time.fixedDeltaTime = defaultFixedDeltaTime * scale;
	}
}
