/*
 * Drives a circular round timer: a sprite whose fill drains from 1 to 0 over RUN_TIME seconds and
 * changes sprite as time passes. SetTimeRunInfo sets the duration and status text, and
 * RunTimeCicle or RunRemainingTimeCicle start the drain. Update stops and hides the timer once the
 * fill reaches zero.
 */
using UnityEngine;

public class RoundTimeScript : MonoBehaviour {
    private float mElapsedTime = 0f;

    public GameObject goTime;
    bool onRunTime = false;

    /// <summary>
    /// Round length in seconds; FILL_SPEED is its reciprocal, so a full circle drains in exactly
    /// one round, and SetTimeRunInfo updates both together.
    /// </summary>
    float RUN_TIME = 15;
    float FILL_SPEED = 1.0f / 15;
    // Use this for initialization
    void Start() {

    }
    void Update() {
        if (goTime.GetComponent<UISprite>() == null || !onRunTime) {
            return;
        }
        float delta = Time.deltaTime;

        mElapsedTime += delta;
        // The fill drops by deltaTime/RUN_TIME each frame; with a 15 s round, a 0.1 s frame
        // removes about 0.0067.
        goTime.GetComponent<UISprite>().fillAmount -= FILL_SPEED * delta;

        // Past 70% of the round the sprite switches to round_time_r, and past 40% to round_time_o,
        // which is 10.5 s and 6 s for a 15 s round. Comparing first avoids reassigning the name
        // every frame.
        if (mElapsedTime > 0.7f * RUN_TIME) {
            if (goTime.GetComponent<UISprite>().spriteName != "round_time_r") {
                goTime.GetComponent<UISprite>().spriteName = "round_time_r";
            }
        }
        else if (mElapsedTime > 0.4f * RUN_TIME) {
            if (goTime.GetComponent<UISprite>().spriteName != "round_time_o") {
                goTime.GetComponent<UISprite>().spriteName = "round_time_o";
            }
        }

        if (goTime.GetComponent<UISprite>().fillAmount <= 0) {
            StopTimeCircle();
            mElapsedTime = 0;
        }
    }

    public void RunTimeCicle() {
        goTime.SetActive(true);
        onRunTime = true;
        mElapsedTime = 0;
        goTime.GetComponent<UISprite>().fillAmount = 1;
        goTime.GetComponent<UISprite>().spriteName = "round_time_g";
    }

    /// <summary>
    /// The argument is used as elapsed milliseconds: 5000 with a 15 s round sets mElapsedTime to 5
    /// and the fill to (15-5)/15, about 0.67. The start sprite is set here, and Update switches it
    /// on the next frame if a threshold is already passed.
    /// </summary>
    public void RunRemainingTimeCicle(long remainingtime) {
        goTime.SetActive(true);
        onRunTime = true;
        mElapsedTime = remainingtime / 1000f;
        goTime.GetComponent<UISprite>().fillAmount = (RUN_TIME - mElapsedTime) / RUN_TIME;
        goTime.GetComponent<UISprite>().spriteName = "round_time_g";
    }

    public void StopTimeCircle() {
        onRunTime = false;
        goTime.SetActive(false);
    }

    /// <summary>
    /// Resets the fill to full so the next start begins from a full circle; the status text goes to
    /// the child named Label.
    /// </summary>
    public void SetTimeRunInfo(string status, float time) {
        RUN_TIME = time;
        FILL_SPEED = 1.0f / RUN_TIME;
        if (goTime.GetComponent<UISprite>() != null) {
            goTime.GetComponent<UISprite>().fillAmount = 1;
        }
        UILabel sLabelStatus = transform.Find("Label").GetComponent<UILabel>();
        sLabelStatus.text = status;
    }

    public void ShowObject(bool show) {
        gameObject.SetActive(show);
    }


}
