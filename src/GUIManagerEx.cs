/*
 * Ties panels to game states: each state's init opens its panel and each state's end closes it, so
 * Title, InGame and Result show TitlePanel, GamePanel and ResultPanel in turn.
 */
using UnityEngine;

public class GUIManagerEx : GUIManagerBase<GUIManagerEx>
{
	protected override void InitTitle()
	{
	    base.InitTitle();
	    Open<TitlePanel>();
	}

	protected override void EndTitle()
	{
	    base.EndTitle();
	    Close<TitlePanel>();
	}

	protected override void InitInGame()
	{
		base.InitInGame();
	    Open<GamePanel>();
	}

	protected override void EndInGame()
	{
		base.EndInGame();
	    Close<GamePanel>();
	}

	protected override void InitResult()
	{
		base.InitResult();
	    Open<ResultPanel>();
	}

	protected override void EndResult()
	{
		base.EndResult();
		Close<ResultPanel>();
	}
}
