/*
 * Reward kinds in the PELSARA namespace, numbered implicitly from 0 in the order they are
 * declared.
 */
namespace PELSARA
{
    public enum BoxRewardType
    {
        Diamond,
        Life
    }
}
