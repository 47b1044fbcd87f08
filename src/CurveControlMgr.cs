/*
 * Bends the curved world sideways during play. Once the score reaches 1500, it picks Normal, Left
 * or Right at random every StateChangeInterval seconds. It then eases the Y bend toward 0,
 * -CurveBiasMax or +CurveBiasMax. Entering the title state snaps the bend back to 0.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class CurveControlMgr : ManagerBase<CurveControlMgr>
{
    private enum CurveState
    {
        Normal,
        Left,
        Right,
        MAX_STATE,
    }

    [SerializeField]
    CurvedWorld_Controller controller;

    const float StateChangeInterval = 10f;
    const float CurveBiasMax = 15f;

    float nextStateChangeTime;

    CurveState state = CurveState.Normal;

    protected override void Awake()
    {
        base.Awake();
        controller.enabled = true;
    }

    protected override void InitTitle()
    {
        base.InitTitle();
        controller._V_CW_Bend_Y = 0;
        state = CurveState.Normal;
    }

    protected override void Update()
    {
        base.Update();

        if (GameMgr.Instance.state != GameState.InGame)
        {
            return;
        }

        if (ScoreMgr.Instance.Score >= 1500)
        {
            updateState();
        }
    }

    void updateState()
    {
        // nextStateChangeTime starts at 0, so the first call past the score threshold picks a
        // state at once.
        if (nextStateChangeTime < Time.time)
        {
            nextStateChangeTime = Time.time + StateChangeInterval;
            // Integer Random.Range excludes its upper bound, so MAX_STATE itself is never picked.
            state = (CurveState)Random.Range(0, (int)CurveState.MAX_STATE);
        }

        float bias = 0;
        switch (state)
        {
            case CurveState.Left:
                bias = -CurveBiasMax;
                break;

            case CurveState.Right:
                bias = CurveBiasMax;
                break;
        }

        // The factor 0.1 * deltaTime moves only a small share of the remaining distance each
        // frame; at 60 fps that is about 0.17%, so the bend changes gradually.
        controller._V_CW_Bend_Y = Mathf.Lerp(controller._V_CW_Bend_Y, bias, 0.1f * Time.deltaTime);
    }
}
