/// <summary>
/// Quality names start at 1, so qualityLevel is none of them until set.
/// </summary>
public enum Quality { Low = 1, Medium, High }

public static class GlobalData
{
	public static Quality qualityLevel;
}
