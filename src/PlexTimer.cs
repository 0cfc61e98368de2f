/*
 * Component timer that raises Elapsed from Update once more than Duration seconds have passed
 * since StartTimer. Create builds a new named GameObject that carries it.
 */
using UnityEngine;

public class PlexTimer : MonoBehaviour
{
    public bool isRepeatable;

    private bool _isStarted;

    private float _startTime;

    /// <summary>
    /// The empty default handler lets Update invoke Elapsed without a null check.
    /// </summary>
    public event System.Action Elapsed = () => { return; };

	public float Duration { get; set; } 

	void Awake() 
    {

	}

	// Use this for initialization
	void Start() 
    {

	}
	
	// Update is called once per frame
	void Update() 
    {
        if ( _isStarted && Time.time - _startTime > Duration)
        {
            Elapsed();
            // When not repeatable, _isStarted stays true and the check keeps passing on every
            // later frame until StopTimer is called.
            if ( isRepeatable )
            {
                _startTime = Time.time;
            }
        }
	}

    public static PlexTimer Create(string timerName, float timerDuration)
    {
        var gameObject = new GameObject(timerName);
        var timer = gameObject.AddComponent<PlexTimer>();
        timer.Duration = timerDuration;
        return timer;
    }

    public void StartTimer() {
        _isStarted = true;
        _startTime = Time.time;
    }

    public void StopTimer() {
        _isStarted = false;
    }

}
