/// <summary>
/// Counts time from start and says true each time the count reaches Elapse, then counts again from 0.
/// </summary>
public class IntervalSystem
{
	public float Count;

	public float Elapse;

	public IntervalSystem(float start, float elapse){
		Count = start;
		Elapse = elapse;
	}

	public bool Increment(float deltaTime){
		Count += deltaTime;
		if(Count >= Elapse){
			Count = 0;
			return true;
		}
		return false;
	}
}
