// The kind of a level: kill every enemy, defend our robot, snipe the transport, or down the boss.
public enum LevelMode { WipeOut, Defense, Snipe, Boss }
