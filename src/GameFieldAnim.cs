/*
 * Switches LevelManager into GameState.PrepareBoosts when EndAnimGamField is invoked.
 */
using UnityEngine;

public class GameFieldAnim : MonoBehaviour
{
    void EndAnimGamField()
    {
        LevelManager.Instance.gameStatus = GameState.PrepareBoosts;
    }
}
