// Stand-in for the Facebook SDK's call result: Error is null when the call succeeded.
public class FBResult
{
    public string Error;
}
