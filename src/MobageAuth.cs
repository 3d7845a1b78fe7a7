/// <summary>
/// Forwards a token and both callbacks to MobageManager.authorizeToken. A null token is instead
/// reported to onError with code 400. An empty string is not rejected.
/// </summary>
public class MobageAuth 
{
	// Token 取得用メソッド
	public static void authorizeToken (string token, AuthCallBackLib.OnSuccess onSuccess, AuthCallBackLib.OnError  onError)
	{
		if (null == token) {
			MobageError error = new MobageError ();
			error.description = "token is empty";
			error.code = 400;
			onError (error);
			return;
		}	
		
		MobageManager.authorizeToken (token, onSuccess, onError);
	}
}
