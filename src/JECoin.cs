/*
 * Credits coin value to the current level's statistics and to GlobalStatistics.AllaMynt. It can
 * also create a coin object from the pooled model. Each enabled coin is counted in
 * JECoinSpawn.totalCoins.
 */
using UnityEngine;
using Assets.Scripts.System.Common;

public class JECoin : MonoBehaviour
{
    public static float spawnProbability = 1.0f;
    public static float spawnProbabilityAmount = 1;
    public GameObject prefab;
    private static GameObject model;

    public static GameObject SpawnCoin(Vector3 position, float lifeTime, int value, bool createCoin)
    {
        if (GlobalStatistics.CurrentLevel != null)
        {
            GlobalStatistics.CurrentLevel.CoinsCollected += value;
        }

        GlobalStatistics.AllaMynt += value;

        if (createCoin)
        {
            // model comes from whichever JECoin ran Awake last, so one of them must have run Awake
            // before any coin is created here.
            return JERecyclePool.Create(model, position, Quaternion.Euler(0.0f, 0.0f, 0.0f), lifeTime);
        }
        return null;
    }
    private void Awake()
    {
        model = prefab;
    }

    private void OnEnable()
    { 
        // Every enable is matched by a decrement in OnDisable, so the count follows the number of
        // coins that are currently active.
        JECoinSpawn.totalCoins++;
    }

    private void OnDisable()
    {
        JECoinSpawn.totalCoins--;
    }
}
