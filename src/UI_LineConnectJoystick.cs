/*
 * Each frame, while the joystick base is active, stretches and rotates a 4-unit-thick image from
 * the base toward the knob; otherwise the image is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LineConnectJoystick : MonoBehaviour
{
	public RectTransform pad_base;
	public RectTransform pad_joystick;
	public RectTransform rectTransform;
	public Image imageRectTransform;

    // Update is called once per frame
    void Update()
    {
        if(pad_base.gameObject.activeInHierarchy){
        	imageRectTransform.enabled = true;
            Vector2 line = pad_joystick.anchoredPosition - pad_base.anchoredPosition;
            // A knob offset of (30, 40) gives length 50, width 46 and an angle of about 53
            // degrees.
            rectTransform.sizeDelta = new Vector2(line.magnitude - 4,4);
            rectTransform.anchoredPosition = pad_base.anchoredPosition;

            float ang = Mathf.Atan2(line.y,line.x) * Mathf.Rad2Deg;
            rectTransform.rotation = Quaternion.Euler(0,0,ang);
        }else{
        	imageRectTransform.enabled = false;
        }
    }
}
