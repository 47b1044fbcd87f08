/*
 * Spawns cars and other obstacles ahead of the player during play. Every SpawnInterval seconds it
 * picks distinct spawn points at random, using more of them as the score grows. It places pooled
 * prefabs there relative to the player's forward position. Ending Result returns everything to the
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleMgr : PoolMgrBase<ObstacleBase, ObstacleMgr>
{
    private const float ObstacleOffsetZ = 80f;
    private const float SpawnInterval = 3f;

    float nextSpawnTime;

    float lastLevel;

    [SerializeField]
    Transform obstaclePosParent;
    [SerializeField]
    Transform[] carSpawnPos;
    [SerializeField]
    Transform[] objSpawnPos;

    Vector3 playerOffset;
    Player player;
    /// <summary>
    /// Holds the indexes into prefabs of every prefab whose IsCar is false; spawnObs draws only
    /// from these, so cars come only from spawnCar.
    /// </summary>
    List<int> obsIndexList;

    [SerializeField]
    AnimationCurve obsFlyCurve;
    public AnimationCurve ObsFlyCurve
    {
        get { return obsFlyCurve; }
    }

    protected override void Awake()
    {
        base.Awake();
        // PlayerMgr.Instance is found by scene search and player is a serialized field, so this
        // does not depend on PlayerMgr's Awake having run first.
        player = PlayerMgr.Instance.player;
        playerOffset = obstaclePosParent.position - player.transform.position;
        obsIndexList = new List<int>();
        for (int i = 0; i < prefabs.Length; i++)
        {
            var p = prefabs[i];
            if (p.IsCar == false)
            {
                obsIndexList.Add(i);
            }
        }
    }

    protected override void InitInGame()
    {
        base.InitInGame();
        lastLevel = -1;
        // The first wave comes SpawnInterval seconds after play starts.
        nextSpawnTime = Time.time + SpawnInterval;
    }

    protected override void EndResult()
    {
        base.EndResult();
        RemoveAll();
    }

    protected override void Update()
    {
        base.Update();
        if (GameMgr.Instance.state != GameState.InGame)
        {
            return;
        }

        if (Time.time >= nextSpawnTime)
        {
            nextSpawnTime = Time.time + SpawnInterval;
            checkAndSpawn();
        }
    }

    void checkAndSpawn()
    {
        spawnCar();
        spawnObs();
    }

    void spawnCar()
    {
        int score = ScoreMgr.Instance.Score;
        // One car plus one more per 1000 points, so a score of 2500 gives 3 cars, limited by
        // getSpawnIndexes to the number of car spawn points.
        int spawnNum = score / 1000 + 1;

        var idxs = getSpawnIndexes(spawnNum, carSpawnPos.Length);
        foreach (var idx in idxs)
        {
            var t = carSpawnPos[idx];
            switch (Random.Range(0, 2))
            {
                case 0:
                    Set<Car1>(addOffset(t.localPosition), Quaternion.identity);
                    break;

                case 1:
                    Set<Car2>(addOffset(t.localPosition), Quaternion.identity);
                    break;
            }
        }
    }

    void spawnObs()
    {
        int score = ScoreMgr.Instance.Score;
        // One object plus one more per 500 points: a score of 2500 gives 6, or every object spawn
        // point if there are fewer.
        int spawnNum = score / 500 + 1;

        var idxs = getSpawnIndexes(spawnNum, objSpawnPos.Length);
        foreach (var idx in idxs)
        {
            var t = objSpawnPos[idx];
            Vector3 pos = addOffset(t.localPosition);
            // Picks a non-car prefab uniformly and passes its prefabs index to Set(int, ...).
            int rndIdx = obsIndexList[Random.Range(0, obsIndexList.Count)];
            Set(rndIdx, pos, Quaternion.identity);
        }
    }

    Vector3 addOffset(Vector3 localPos)
    {
        var playerPos = player.transform.position;
        // x is zeroed so spawn positions follow the player's forward progress but not its sideways
        // position.
        playerPos.x = 0;
        // For example, a player at (3,0,100), a parent at (0,0,80) and a local position of (2,0,0)
        // give (2,0,180).
        return playerPos + obstaclePosParent.transform.position + localPos;
    }

    /// <summary>
    /// Returns num distinct indexes in 0 to length-1, drawn without replacement; when num is at
    /// least length it returns all indexes in order. For example, num 2 with length 4 might give
    /// [3,0].
    /// </summary>
    List<int> getSpawnIndexes(int num, int length)
    {
        var indexList = new List<int>();
        var resultList = new List<int>();
        for (int i = 0; i < length; i++)
        {
            indexList.Add(i);
        }

        if (num >= length)
        {
            return indexList;
        }

        for (int i = 0; i < num; i++)
        {
            int searchIdx = Random.Range(0, indexList.Count);
            resultList.Add(indexList[searchIdx]);
            indexList.RemoveAt(searchIdx);
        }

        return resultList;
    }
}
