using UnityEngine;
using System;

namespace LanleRex
{
    /// <summary>
    /// Reward is a subclass of DailyRewards Core used to serialize rewards that consist of values: unit, reward, and sprite.
    /// </summary>
    [Serializable]
    public class Reward
    {
        public string unit;
        /// <summary>
        /// This is the amount IntegrationDailyRewards adds to its saved total; unit is only
        /// printed.
        /// </summary>
        public int reward;
        public Sprite sprite;
    }
}
