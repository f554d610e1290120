// Stand-in for the DashyCube asset's managers: a sound manager with nothing to do, and the coin bank.
using UnityEngine;

namespace DashyCube
{
    public class SoundManager : MonoBehaviour
    {
    }

    public class CoinManager : MonoBehaviour
    {
        public static CoinManager Instance;

        public int Coins;

        void Awake()
        {
            Instance = this;
        }

        public void AddCoins(int n)
        {
            Coins += n;
        }
    }
}
