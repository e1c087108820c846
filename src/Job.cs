/// <summary>
/// One routine of the day: its type, how often it must be done today and how often it was.
/// </summary>
public class Job
{
	public string Type;
	public int RequiredCount;
	public int CompletedCount;
	public string Description;

	public Job(string type, int requiredCount, string description)
	{
		Type = type;
		RequiredCount = requiredCount;
		Description = description;
	}
}
