/*
 * Base for menu panels: Show acts only when visibility actually changes. Hiding destroys the
 * panel's GameObject instead of deactivating it, so a hidden menu must be created again before
 * reuse. ShowAnimation fades the content with TweenAlpha, over 1 s in and 0.3 s out.
 */
using UnityEngine;

public class MonoUIMenu : MonoObjectGame
{
    public UI UI_Type;
    
    [HideInInspector]
    public bool isShow;

    public TweenAlpha twa_content;

    public virtual void Show(bool b)
    {
        if(isShow != b){
            if(b){
                this.gameObject.SetActive(true);
            }else{
                SelfDestroy();
            }

            isShow = b;
        }
    }

    public virtual void ShowAnimation(bool b)
    {
        if(b){
            twa_content.duration = 1f;
            twa_content.PlayForward();
        }else{
            twa_content.duration = 0.3f;
            twa_content.PlayReverse();
        }
    }

    public virtual void SelfDestroy()
    {
        Destroy(this.gameObject);
    }
}
