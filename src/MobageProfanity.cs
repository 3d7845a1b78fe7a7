/// <summary>
/// Forwards the text and both callbacks unchanged to MobageManager.checkProfanity, with no local
/// null check.
/// </summary>
public class MobageProfanity 
{
    public static void checkProfanity (string text, ProfanityCallBackLib.OnSuccess onSuccess, ProfanityCallBackLib.OnError onError)
    {
        MobageManager.checkProfanity (text, onSuccess, onError);
    }
}
