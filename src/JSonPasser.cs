/*
 * Parses a flat JSON object into a string-to-string dictionary with LitJson.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class JSonPasser
{
	public static Dictionary<string, string> Passing(string data)
	{
		return JsonMapper.ToObject<Dictionary<string,string>> (data);
	}
}
