/// <summary>
/// Two movement states: standing idle or walking.
/// </summary>
public enum WalkState
{
    Idle,
    Walking
}
