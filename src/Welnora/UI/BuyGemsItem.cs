/*
 * Plain data for one gem pack: its price and the gems it grants.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    public class BuyGemsItem : MonoBehaviour
    {
        public int price;
        public int gemsCount;
    }
}
