/*
 * Defines three gem pack sizes: Small, Medium and Large.
 */
using Welnora.Rush;
using Soomla.Store;

namespace Assets.Scripts.Soomla
{
    public enum GemPackTypes
    {
        Small,
        Medium,
        Large
    }
}
