/*
 * Keeps two road segments ahead of the player. Awake measures the z gap between them. Whenever the
 * player reaches the second segment's z, both jump forward by that gap, so the first takes the
 * second's old place. Title restores their starting positions.
 */
using UnityEngine;

public class RoadMgr : ManagerBase<RoadMgr>
{
    [SerializeField]
    GameObject road1;
    [SerializeField]
    GameObject road2;

    float roadInterval;
    Vector3 orgPos1;
    Vector3 orgPos2;

    protected override void Awake()
    {
        base.Awake();

        roadInterval = road2.transform.position.z - road1.transform.position.z;

        orgPos1 = road1.transform.position;
        orgPos2 = road2.transform.position;
    }

    protected override void InitTitle()
    {
        base.InitTitle();

        road1.transform.position = orgPos1;
        road2.transform.position = orgPos2;
    }

    protected override void Update()
    {
        base.Update();

        moveRoad();
    }

    void moveRoad()
    {
        // For example, roads at z 0 and 100 move to 100 and 200 once the player reaches z 100.
        if (PlayerMgr.Instance.player.transform.position.z >= road2.transform.position.z)
        {
            road1.transform.position += Vector3.forward * roadInterval;
            road2.transform.position += Vector3.forward * roadInterval;
        }
    }
}
