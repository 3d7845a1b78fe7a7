/*
 * Tracks tutorial progress in PlayerPrefs and shows a balloon prefab for the current step. Start
 * seeds the current step and master flag, then shows the first balloon. Other scripts call
 * SetTutorialComplete with a step ID, which advances only when it matches the stored step. The
 * MISSION_TIME step completes itself after about 7 seconds, and reaching MAX_TUTORIAL_ID sets the
 * master flag and loads the Character scene.
 */
using UnityEngine;

[System.Serializable]
public class TutorialBalloon {
	public string		name;
	public GameObject	prefab;	
	public int			id;
	public string		description;
}

public class TutorialManager : MonoBehaviour {
	
	public TutorialBalloon[] _tutorialBalloon;
	private	GameObject _tutorialObject;
	private	float _acumTime;

	public enum eTutorialID {
		SELECT_CLASS = 0,
		CHARACTER_NAME,
		COMFIRM,
		GAME_START,
		SELECT_STAGE,
		CHARACTER_MOVE,
		ATTACK,
		MISSION_TIME,
		GO_SHOP,
	};
	
	/// <summary>
	/// The enum lists steps 0 to 8, so steps from 9 up show a balloon only if a matching
	/// _tutorialBalloon entry exists.
	/// </summary>
	private int MAX_TUTORIAL_ID = 12 ;

	void Start () {
		if(!PlayerPrefs.HasKey("current_tutorial_id")) 
		{
			PlayerPrefs.SetInt("current_tutorial_id", 0);
			PlayerPrefs.Save();
		}

		if(!PlayerPrefs.HasKey("tutorial_master")) 
		{
			PlayerPrefs.SetInt("tutorial_master", 0);
			PlayerPrefs.Save();
		}
		SetNextTutorial();
	}

	void Update () {
		int currentTutorialId = PlayerPrefs.GetInt("current_tutorial_id");
		if(currentTutorialId == (int)eTutorialID.MISSION_TIME) {
			_acumTime += Time.deltaTime;
			// Time accumulates only while MISSION_TIME is current; after 7 seconds it resets and
			// completes that step.
			if(_acumTime > 7f) {
				_acumTime = 0;
				SetTutorialComplete((int)eTutorialID.MISSION_TIME);

			}

			
		}
	}

	/// <summary>
	/// Linear search returning the first entry with a matching id, or null if none matches.
	/// </summary>
	private GameObject SearchTutorialPrefab(int id) {
		for(int i = 0; i < _tutorialBalloon.Length; i++) {
			if(_tutorialBalloon[i].id == id) {
				return _tutorialBalloon[i].prefab;
			}
		}
		return null;
	}

	public void SetTutorialComplete(int id) {
		// IDs that do not match the stored step are ignored, so repeated calls for an earlier step
		// have no effect.
		if(PlayerPrefs.GetInt("current_tutorial_id") == id) {
			
			//master 以外.
			if(PlayerPrefs.GetInt("tutorial_master") != 1) {
				Destroy(_tutorialObject);
				PlayerPrefs.SetInt("current_tutorial_id", id + 1);
				
				SetNextTutorial();
			}
			
		}
	}
	

	public void SetNextTutorial() {

		//master 以外.
		if(PlayerPrefs.GetInt("tutorial_master") != 1) {
			int currentTutorialId = PlayerPrefs.GetInt("current_tutorial_id");
			if (currentTutorialId >= MAX_TUTORIAL_ID) {
				
				//tutorial_masterにしてあげる
				PlayerPrefs.SetInt("tutorial_master", 1);
				Application.LoadLevel("Character");
				
			}else {
				CheckCondition(currentTutorialId);
				GameObject prefab = SearchTutorialPrefab(currentTutorialId);
				if(prefab != null) {
					// Spawned at the viewport center; only one balloon reference is kept, and it
					// is destroyed when the step completes.
					_tutorialObject = (GameObject)Instantiate(prefab, new Vector3(0.5f, 0.5f, 4f), Quaternion.identity);
				}
			}
			
		}
	}
	
	private void CheckCondition(int id) {
	}
}
