/// <summary>
/// Picks the server environment: sandbox is 0 and production is 1.
/// </summary>
internal enum MBG_SERVER_TYPE
{
	MBG_SANDBOX,
	MBG_PRODUCTION
}
