/*
 * Moves this camera each frame to a point above and behind the player of GameScene (_mode 0) or
 * TownScene (_mode 1), then looks at a point one unit above the player, adding a stepped shake
 * while a timer runs. Start picks the scene by _mode, so _mode must be set before Start runs.
 */
using UnityEngine;

public class CameraWalk : MonoBehaviour
{
    public int _mode = 0;
    GameScene _gameScene;
    TownScene _townScene;
    float _shakeTime = 0;
    int _shakeCount = 0;
    float _shakeGap = 0;
    Vector3 _target;
    float _cameraGap = 3f;

    float[] _shake = { 0.05f, -0.1f, 0.05f, -0.05f, 0.1f, -0.1f };
    int _sensitivity = 2;

    // Use this for initialization
    void Start()
    {
        if(_mode == 0)
        {
            _gameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
        }
        else if(_mode == 1)
        {
            _cameraGap = 6f;
            _townScene = GameObject.Find("TownScene").GetComponent("TownScene") as TownScene;
        }
    }

    // Update is called once per frame
    void Update()
    {
        _shakeGap = 0;
        if (_shakeTime > 0)
        {
            _shakeTime -= Time.deltaTime;
            // Each shake entry holds for _sensitivity frames: with 2, counts 0 to 11 map to
            // entries 0,0,1,1 up to 5,5, each halved, and the count wraps to 0 at 12.
            _shakeGap = _shake[_shakeCount / _sensitivity] / 2;
            _shakeCount++;
            if (_shakeCount >= _shake.Length * _sensitivity)
            {
                _shakeCount = 0;
            }
        }

        if(_mode == 0)
        {
            _target = _gameScene.playerObject.transform.position;
        }
        else if (_mode == 1)
        {
            _target = _townScene.playerObject.transform.position;
        }

        // The same shake offset goes on all three axes; at the default gap of 3 the camera sits 3
        // above and 3 behind the player on z.
        Vector3 newPosition = new Vector3(_target.x + _shakeGap, _target.y + _cameraGap + _shakeGap, _target.z - _cameraGap + _shakeGap);
        this.transform.position = newPosition;
        _target.y += 1;
        this.transform.LookAt(_target);
    }

    /// <summary>
    /// 게임스크린 배율 수정 (0~100)
    /// </summary>
    public void SetCameraGap(float gap)
    {
        // Each unit of gap adds 0.01, clamped to 2 to 4; from 3, a gap of 150 gives 4.5, clamped
        // to 4, and the town gap of 6 drops to 4 on the first call.
        _cameraGap += gap * 0.01f;
        if (_cameraGap > 4)
        {
            _cameraGap = 4;
        }
        if (_cameraGap < 2)
        {
            _cameraGap = 2;
        }
    }
    
    /// <summary>
    /// 게임스크린 흔들림 길이
    /// </summary>
    public void SetCameraShake(float time)
    {
        _shakeTime = time;
    }

    public void SoundPlayOneShot(AudioClip clip)
    {
        //2012.08.09 사운드 정리
        if(PlayerPrefs.GetInt("effSound") == 1)
        {
            // Plays only when the effSound preference is 1; a missing key reads 0, so nothing
            // plays until it is set.
            this.audio.PlayOneShot(clip);
        }
    }
}
