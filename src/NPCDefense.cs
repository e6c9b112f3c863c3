/// <summary>
/// Our robot that the Defense level guards: it stands where it is made, the enemies go for it, and
/// the level is lost when it is down.
/// </summary>
public class NPCDefense : AIControl
{
	protected override void Update()
	{
	}
}
