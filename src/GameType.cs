/// <summary>
/// Game modes; Scenes names each GameType menu button after one.
/// </summary>
public enum GameType
{
    FFA,
    Deathmatch
}
