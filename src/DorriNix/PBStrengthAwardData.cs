/*
 * Holds an award type and a coin count, which can only be set through the constructor; coins
 * default to zero.
 */
using UnityEngine;

namespace DorriNix
{
    public class PBStrengthAwardData
    {
        public PBStrengthAwardData(PBStrengthAwardType t, int coins = 0)
        {
            Type = t;
            CoinCount = coins;
        }

        public PBStrengthAwardType Type { get; private set; }
        public int CoinCount { get; private set; }
    }
}
