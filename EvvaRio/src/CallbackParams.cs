/// <summary>
/// Plain data holder with three public string fields and no behavior.
/// </summary>
public class CallbackParams
{
	public string id;
	public string message;
	public string extra;
}
