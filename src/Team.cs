/// <summary>
/// None means no team; Red and Blue get spawns and score displays.
/// </summary>
public enum Team
{
    None,
    Red,
    Blue
}
