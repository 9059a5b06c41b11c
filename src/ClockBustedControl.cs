/*
 * Drives a "busted" clock that follows the main character. While busting, timeCount rises: the
 * clock appears after 0.5 s, and busting ends on its own at 2.5 s. After that, timeCount falls
 * back and the clock hides when it reaches 0. The needle angle and the red state are both derived
 * from timeCount on every frame. The Z key flips the busting state.
 */
using UnityEngine;

public class ClockBustedControl : SingletonMono<ClockBustedControl>
{
    public GameObject content;
    public SpriteRenderer spr_base, spr_needle;

    float timeCount = 0;
    bool isShow = false;
    bool isBusting = false;
    bool isRed = false;

    float durationBusted = 2.5f;
    float durationSinceShowClock = 0.5f;
    float clockAngle = -360;

    void Start()
    {
        this.content.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            ToggleBusting(!isBusting);
        }

        if (isBusting)
        {
            timeCount += Time.deltaTime;
            // Calling this every frame is cheap, because ToggleShowClock only tweens on a change.
            if (timeCount > durationSinceShowClock)
            {
                ToggleShowClock(true);
            }
            if (timeCount >= durationBusted)
            {
                // Ending here makes timeCount drain back down, so the needle winds back and the
                // clock stays visible until it reaches zero.
                timeCount = durationBusted;
                ToggleBusting(false);
            }
        }
        else
        {
            timeCount -= Time.deltaTime;
			if (timeCount <= 0)
            {
                timeCount = 0;
                this.ToggleShowClock(false);
			}
        }

        //Update pos
        this.transform.position = SingletonMono<MapControl>.Instance.mainChar.transform.position;

        //Update angle
        spr_needle.transform.localEulerAngles = new Vector3(0, 0, timeCount / durationBusted * clockAngle);

        // The threshold is 2.5 × 2 / 3, about 1.67 s.
        if (timeCount > durationBusted * 2/ 3)
        {
            ToggleRed(true);
        }
        else{
            ToggleRed(false);
        }
    }

    #region Public Func

    public void ToggleBusting(bool b)
    {
        isBusting = b;
    }

    public void ToggleShowClock(bool b)
    {
        // Tweens play only on a real change, so repeated calls with the same value do nothing.
        if (isShow != b)
        {
            if (b)
            {
                content.SetActive(true);
                content.GetComponent<TweenScale>().PlayForward();
                content.GetComponent<TweenAlpha>().PlayForward();
            }
            else
            {
                content.GetComponent<TweenScale>().PlayReverse();
                content.GetComponent<TweenAlpha>().PlayReverse();
            }
        }

        isShow = b;
    }

    public void ToggleRed(bool b)
    {
        if (isRed != b)
        {
            if (b)
            {
                content.GetComponent<TweenColor>().PlayForward();
                this.GetComponent<TweenScale>().PlayForward();
            }else{
                content.GetComponent<TweenColor>().PlayReverse();
                // Turning red off reverses the color tween but disables the root scale tween,
                // leaving the scale wherever it stopped.
                this.GetComponent<TweenScale>().enabled = false;
            }
        }

        isRed = b;
    }
    #endregion
}
