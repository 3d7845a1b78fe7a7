/*
 * Keeps a regenerating point count that is capped at a maximum and refills one point per recharge
 * interval, and stores it in PlayerPrefs with a seconds timestamp and the partial recharge
 * progress. Init must run first: it restores the saved state and credits points for the time that
 * passed while the game was closed. UpdateActivePoint is then called each frame to advance the
 * timer, grant points and build a countdown string. UsePoint and SetFullPoint change the count,
 * and every change goes through SaveActivePoint so the stored values stay in step with the static
 * fields.
 */
using UnityEngine;
using System;

public class ActivePoint : MonoBehaviour 
{
	public static int	_MAX_ACTIVE_POINT = 40;
	public static int	_RECHARGE_TIME_SEC = 600;
	

	public static int       currentActivePoint;
	/// <summary>
	/// Seconds accumulated toward the next point, persisted as SavedRestTime.
	/// </summary>
	public static float		_restTimeSec;
	private static float	_accumTime;
	public static long 		_elapsedSec;

	public static string _outputString = string.Empty;
	public static void Init ()
	{
		// On first run no key exists, so the count starts full and a timestamp is written.
		if (PlayerPrefs.HasKey("ActivePoint") == false)
		{
			SaveActivePoint(_MAX_ACTIVE_POINT);
		}
		else
		{
			int point = PlayerPrefs.GetInt("ActivePoint");
			currentActivePoint = point;
			Int64 savedTime = Int64.Parse(PlayerPrefs.GetString("SavedTime"));
			_restTimeSec = PlayerPrefs.GetFloat("SavedRestTime");
			
			// 현재시각
			Int64 currentTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;		
			_elapsedSec = currentTime - savedTime;
			if (_elapsedSec > 0)
			{
				_restTimeSec += _elapsedSec;
				// Whole intervals become points and the remainder carries over. With 200 s saved
				// and 1500 s elapsed, 1700 / 600 gives 2 points and 1700 % 600 leaves 500 s.
				Int64 chargePoint = (Int64)(_restTimeSec/_RECHARGE_TIME_SEC);
				Int64 newPoint = point + chargePoint;
				if (newPoint > _MAX_ACTIVE_POINT)
				{
					newPoint = _MAX_ACTIVE_POINT;
				}
				_restTimeSec %= _RECHARGE_TIME_SEC;
				SaveActivePoint((int)newPoint);
			}
		}
	}


	public static void UpdateActivePoint ()
	{
		float rechargeTime = (float)_RECHARGE_TIME_SEC;
		string output = string.Empty;
		if (currentActivePoint < _MAX_ACTIVE_POINT)
		{
			_accumTime += 	Time.deltaTime;
			// Writes the timestamp and progress about every 10 seconds, so quitting loses at most
			// that much recharge time.
			if (_accumTime > 10)
			{
				SaveTime();
				_accumTime = 0;
			}

			_restTimeSec += Time.deltaTime;
			float remain = rechargeTime - _restTimeSec;
			if (remain <= 0)
			{
				remain = 0;
				_restTimeSec = 0;
				if (currentActivePoint < _MAX_ACTIVE_POINT)
				{
					currentActivePoint++;
					SaveActivePoint(currentActivePoint);
				}
			}

			// A remain of 125.4 gives minute 2 and second 5, which shows as "2:05". At full
			// points, output stays empty and only the count over the maximum is shown.
			int minute = (int)(remain / 60);
			float second = (int)(remain % 60);
			string sep = ":";
			if (second < 10)
			{
				sep = ":0";
			}
			output = minute.ToString() + sep + second.ToString();

		}
		
		_outputString = output + " " + currentActivePoint.ToString() + "/" + _MAX_ACTIVE_POINT;
	}

	/// <summary>
	/// Spends the amount passed when that many points are left, and resets the partial recharge.
	/// </summary>
	public static void UsePoint(int amount = 1)
	{
		if (currentActivePoint >= amount)
		{
			currentActivePoint -= amount;
			_restTimeSec = 0;
			SaveActivePoint(currentActivePoint);
		}
	}
	public static void SetFullPoint()
	{
		SaveActivePoint(_MAX_ACTIVE_POINT);
	}
	
	public static int CurrentPoint()
	{
		return currentActivePoint;
	}
	public static float CurrentRestTime()
	{
		return _restTimeSec;
	}
	private static void SaveActivePoint(int point)
	{
		PlayerPrefs.SetInt("ActivePoint", point);
		PlayerPrefs.Save();
		// The timestamp and rest time are saved with every point change, so Init measures elapsed
		// time from the last change.
		SaveTime();
		currentActivePoint = point;
	}
	
	public static void SaveTime()
	{
		Int64 currentTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
		PlayerPrefs.SetString("SavedTime", currentTime.ToString());
		PlayerPrefs.SetFloat("SavedRestTime", _restTimeSec);
		PlayerPrefs.Save();
	}
	

	private static int GetTime(string type)
	{
		DateTime koreaTime = DateTime.UtcNow.AddHours(9.0);
		return int.Parse(koreaTime.ToString(type));
	}

}
