/// <summary>
/// Forwards the document type as its decimal string, along with the dismiss callback, to
/// MobageManager.openDocument.
/// </summary>
public class MobageJPService
{
	public static void openDocument (int documentType, DialogCompleteCallBackLib.onDismiss onDismiss)
	{
		MobageManager.openDocument(documentType.ToString(), onDismiss);
	}
}
