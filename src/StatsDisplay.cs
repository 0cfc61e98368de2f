/*
 * Counts frames per second of Time.time in Update. LateUpdate writes the last full second's count,
 * plus reserved and allocated memory, to a Text. Start keeps the grandparent object across scene
 * loads and hides the parent.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class StatsDisplay : MonoBehaviour {
    float _lastSecond;
    int _fps, _lastFPS;
    Text _text;

    void Start() {
        DontDestroyOnLoad(transform.parent.parent);
        _text = GetComponent<Text>();
        _lastSecond = Time.time;
        transform.parent.gameObject.SetActive(false);
    }
    void Update() {
        if (Time.time - _lastSecond <= 1)
            _fps++;
        else {
            _lastFPS = _fps;
            _lastSecond = Time.time;
            _fps = 0;
        }
    }

    void LateUpdate() {
        // Integer division by 1024 × 1024 reports memory in whole megabytes.
        _text.text = " FPS:" + _lastFPS + "\n MEM:" + UnityEngine.Profiler.GetTotalReservedMemory() / 1048576 +
                     "\n ALC:" + UnityEngine.Profiler.GetTotalAllocatedMemory() / 1048576;
    }
}
