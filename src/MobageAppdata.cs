/*
 * Static entry points for reading, updating and deleting app data. A null argument is rejected
 * locally by passing onError a MobageError with code 400. Otherwise the arguments and both
 * callbacks go to MobageManager unchanged. Only null is checked, so an empty list or dictionary is
 * forwarded.
 */
using System.Collections;
using System.Collections.Generic;

public class MobageAppdata 
{
	public static void getEntries (List<string> keys, AppdataGetEntriesCallBackLib.OnSuccess onSuccess, AppdataGetEntriesCallBackLib.OnError  onError)
	{
		// On null keys, onError runs at once and returns before any forwarding, so onSuccess is
		// never called for this request.
		if (null == keys) {
			MobageError error = new MobageError ();
			error.description = "each entry in keys must be ArrayList";
			error.code = 400;
			onError (error);
			return;
		}	

		
		MobageManager.getEntries (keys, onSuccess, onError);
	}

	public static void updateEntries (Dictionary<string,string> entries, AppdataUpdateEntriesCallBackLib.OnSuccess onSuccess, AppdataUpdateEntriesCallBackLib.OnError onError)
	{
		// Same rejection as the key-list methods: code 400 with the same description text.
		if (null == entries) {
			MobageError error = new MobageError ();
			error.description = "each entry in keys must be ArrayList";
			error.code = 400;
			onError (error);
			return;
		}	

		
		MobageManager.updateEntries (entries, onSuccess, onError);
    }

    public static void deleteEntries (List<string> keys, AppdataDelEntriesCallBackLib.OnSuccess onSuccess, AppdataDelEntriesCallBackLib.OnError onError)
    {
        if (null == keys) {
            MobageError error = new MobageError ();
            error.description = "each entry in keys must be ArrayList";
            error.code = 400;
            onError (error);
            return;
        }

        MobageManager.deleteEntries (keys, onSuccess, onError);
    }




}
