/// <summary>
/// Plain data record pairing a level index with goal times and a weight.
/// </summary>
public class GoalData
{
    public int levelIndex;
    public float[] goalTimes;
    public float weight;
}
