/// <summary>
/// The state of the level. PrepareGame holds until the field's intro has ended.
/// </summary>
public enum GameState
{
    Map,
    PrepareGame,
    PrepareBoosts,
    Playing,
    PreFailedBomb,
    PreWinAnimations,
    Win,
    GameOver
}
