/*
 * Gives infinite lifes until an end time on the unscaled clock; endTime is static, so a new
 * instance's Awake picks up a running period.
 */
using UnityEngine;

/// <summary>
/// Infinite lifes for a number of minutes of play time.
/// </summary>
public class InfiniteLifeTimer : MonoBehaviour
{
    public static InfiniteLifeTimer Instance;
    public bool isInfinite_Life;
    private static float endTime;

    void Awake()
    {
        Instance = this;
        isInfinite_Life = Time.unscaledTime < endTime;
    }

    void Update()
    {
        if (isInfinite_Life && Time.unscaledTime >= endTime)
        {
            isInfinite_Life = false;
        }
    }

    public void OnInfiniteLife(int minutes)
    {
        // With 30 minutes at unscaledTime 100, endTime becomes 1900 seconds.
        endTime = Time.unscaledTime + minutes * 60;
        isInfinite_Life = true;
    }
}
