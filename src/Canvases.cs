/// <summary>
/// Names the canvas prefabs, loaded from Resources as Canvas/ plus the name.
/// </summary>
public enum Canvases
{
	MainCanvas,
	ResultCanvas,
	RankingCanvas,
	NameCanvas
}
