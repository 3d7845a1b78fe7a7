/// <summary>
/// Lists the three document kinds, numbered 0 to 2 by default.
/// </summary>
internal enum MBG_DOCUMENT_TYPE
{
	MBG_LEGAL,
	MBG_AGREEMENT,
	MBG_CONTACT
}
