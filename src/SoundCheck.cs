/*
 * Keeps two on/off sound preferences stored as 1 or 0 and defaulting to 1: "Sound" enables this
 * object's AudioSource, and "effSound" gates the effect sounds AIShooter plays.
 */
using UnityEngine;


public class SoundCheck : MonoBehaviour 
{
	public SoundCheck()
	{
		
	}

	// Use this for initialization
	void Awake() 
	{
		// Awake writes the defaults before any Start reads them; without this PlayerPrefs.GetInt
		// would return 0 and sound would start off.
		if(!PlayerPrefs.HasKey("effSound"))
		{
			PlayerPrefs.SetInt("effSound", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.Save();
		}
	}
	
	void Start()
	{
		int sound = PlayerPrefs.GetInt("Sound");
		
		if(sound != 1)
		{
			audio.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

			
	}
	
	public void SetSoundOption()
	{
		int sound = PlayerPrefs.GetInt("Sound");
		
		if(sound == 1)
		{
			audio.enabled = false;

			PlayerPrefs.SetInt("Sound", 0);
		}
		else
		{
			audio.enabled = true;
			
			PlayerPrefs.SetInt("Sound", 1);
			
		}
		
		PlayerPrefs.Save();
	}
	
	public bool IsSoundOn()
	{
		int sound = PlayerPrefs.GetInt("Sound");
		
		if(sound == 1)
		{
			return true;
		}
		
		return false;
	}
	
	public void SetEffSoundOption()
	{
		int effSound = PlayerPrefs.GetInt("effSound");
		
		if(effSound == 1)
		{
			PlayerPrefs.SetInt("effSound", 0);
		}
		else
		{
			PlayerPrefs.SetInt("effSound", 1);
		}
		PlayerPrefs.Save();
	}
}
