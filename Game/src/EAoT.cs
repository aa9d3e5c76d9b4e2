/// <summary>
/// Kinds of timed or instant effects (AoT) that board objects and crystals apply to a game.
/// </summary>
public enum EAoT
{
	AddTime,
	AddTurns,
	ProgressiveScoreCount,
	ScoreMultiplier,
	MinSiteCount,
	Rebuild,
	Explode,
	Recolor,
	CopyColor,
	CollectGems,
	Tesselate,
}
