/// <summary>
/// Lists four regions, numbered 0 to 3 in declared order.
/// </summary>
internal enum MBG_REGION
{
	MBG_REGION_US,
	MBG_REGION_JP,
	MBG_REGION_CN,
	MBG_REGION_KR
}
