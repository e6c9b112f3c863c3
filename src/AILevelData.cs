// The AI of the running level.
public static class AILevelData
{
	// Every AI robot the level makes, the defended robot included.
	public static int m_aiCount;
}
