/// <summary>
/// Lists the two Korean document kinds, numbered from 1, not 0.
/// </summary>
internal enum MBG_DOCUMENT_TYPE_KR
{
	MBG_KR_AGREEMENT = 1,
	MBG_KR_CONTACT
}
