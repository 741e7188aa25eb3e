/// <summary>
/// Four members pinned explicitly to 0–3, so reordering keeps each number.
/// </summary>
public enum GoogleTrackType
{
	GALevel = 0,
	GAEvent = 1,
	GAPurchaseItem = 2,
	GATiming = 3,
}
