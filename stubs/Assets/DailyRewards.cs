// Stand-in for the LanleRex daily rewards package: the rewards by day, counted from 1, and the claim
// that raises onClaimPrize.
using System.Collections.Generic;
using UnityEngine;

namespace LanleRex
{
    public class DailyRewardsCore<T> : MonoBehaviour where T : DailyRewardsCore<T>
    {
        public delegate void OnClaimPrize(int day);

        public static T instance;

        public event OnClaimPrize onClaimPrize;

        void Awake()
        {
            instance = (T)this;
        }

        public void ClaimPrize(int day)
        {
            if (onClaimPrize != null)
                onClaimPrize(day);
        }
    }

    public class DailyRewards : DailyRewardsCore<DailyRewards>
    {
        public List<Reward> rewards = new List<Reward>();

        public Reward GetReward(int day)
        {
            return rewards[day - 1];
        }
    }
}
