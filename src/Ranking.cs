/// <summary>
/// A ranking line's name and score; ConnectManager2 keys it by rank.
/// </summary>
public class Ranking
{
	public string Name;

	public float Score;
}
