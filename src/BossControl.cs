/// <summary>
/// The boss of the Boss level: an enemy robot whose fall wins the level.
/// </summary>
public class BossControl : AIControl
{
}
