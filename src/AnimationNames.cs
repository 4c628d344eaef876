/// <summary>
/// The tutorial animations, in the order of Help.tutorialInfo; each name is a Spine animation.
/// </summary>
public enum AnimationNames
{
    three_connect,
    six_connect,
    two_power_connect,
    items,
    shovel,
    solid_blocks,
    bomb_power,
    collect,
    energy,
    blocks,
    cages,
    virus,
    bomb
}
