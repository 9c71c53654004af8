/*
 * Runs a stopwatch that counts up with frame time and shows it as minutes:seconds:milliseconds in
 * the Text Timer label. StartTimer clears the stop flag, and a coroutine then rewrites the label
 * each frame until StopTimer or ResetTimer sets it again. The text is found in Start, so Start has
 * to run before the timer is started.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Countdown : MonoBehaviour {

    public float time;
    float minutes;
    float seconds;
    float milliseconds;
    public Text text;
    public bool stop = true;

    public void StartTimer() {
        stop = false;
        // Calling Update here works out the fields at once, so the first label shows current
        // values rather than stale ones.
        Update();
        StartCoroutine(updateCoroutine());
    }

    public void StopTimer() {
        stop = true;
    }

    public void ResetTimer() {
        time = 0;
        minutes = 0;
        seconds = 0;
        milliseconds = 0;
        StopTimer();
    }

    // Use this for initialization
    void Start() {
        text = GameObject.Find("Text Timer").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        if (stop) {
            return;
        }

        time += Time.deltaTime;
        minutes = Mathf.Floor(time / 60);
        seconds = Mathf.Floor(time % 60);
        // For example, time 75.4321 gives minutes 1, seconds 15 and milliseconds floor(75432.1 %
        // 1000) = 432, shown as 1:15:432.
        milliseconds = time * 1000;
        milliseconds = Mathf.Floor(milliseconds % 1000);

        // Whole seconds and milliseconds, so the format never rounds up to the next second.
        if (seconds > 59) {
            seconds = 59;
        }

        if (minutes < 0) {
            stop = true;
            minutes = 0;
            seconds = 0;
            milliseconds = 0;
        }
    }

    IEnumerator updateCoroutine() {
        while (!stop) {
            text.text = GetTime();
            // A zero wait resumes on the next frame, so the label refreshes about once per frame.
            yield return new WaitForSeconds(0f);
        }
    }

    public string GetTime() {
        return string.Format("{0:0}:{1:00}:{2:000}", minutes, seconds, milliseconds);
    }

    /// <summary>
    /// Formats any time in seconds the same way as GetTime, without touching the running timer's
    /// fields.
    /// </summary>
    public string GetTimeFromTime(float t) {
        float _minutes = Mathf.Floor(t / 60);
        float _seconds = Mathf.Floor(t % 60);
        float _milliseconds = t * 1000;
        _milliseconds = Mathf.Floor(_milliseconds % 1000);

        if (_seconds > 59) {
            _seconds = 59;
        }

        return string.Format("{0:0}:{1:00}:{2:000}", _minutes, _seconds, _milliseconds);
    }

}
