// Stand-in for the ads SDK: one shared instance; no ad is ever shown.
public class PGAdvertise
{
	public static PGAdvertise sharedInstance = new PGAdvertise();

	public bool IsShowing() { return false; }

	public void ComputeRect() { }
}
