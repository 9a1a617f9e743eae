/// <summary>
/// Why the run was lost, shown on the lose screen.
/// </summary>
public enum CauseOfDeath
{
    Insane,
    Slender
}
