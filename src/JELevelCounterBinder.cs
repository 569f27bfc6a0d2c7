/*
 * Groups the labels for a progress counter, its kind and its reward.
 */
using UnityEngine;

public class JELevelCounterBinder : MonoBehaviour {
    public UILabel labelProgress;
    public UILabel labelTypeOfProgress;
    public UILabel rewardLabel;
}
