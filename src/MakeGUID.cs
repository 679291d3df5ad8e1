/// <summary>
/// Wraps a fresh random GUID in its hyphenated text form.
/// </summary>
public class MakeGUID
{
	public string guid;

	public static MakeGUID Make(){
		return new MakeGUID { guid = System.Guid.NewGuid().ToString() };
	}
}
