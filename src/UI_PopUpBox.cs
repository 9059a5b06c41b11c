/*
 * A single reusable dialog that shows either YES/NO buttons, an OK button, or YES/NO with a
 * Facebook button, optionally with a list of items. Every Show_* call first clears old callbacks
 * and items, sets which buttons are visible, fills the texts and callbacks, and then shows the
 * box. The click handlers play a sound, run the stored callback if there is one, and hide the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PopUpBox : MonoUIMenu
{
    enum Type
    {
        YES_NO, OK
    }

    public Transform itemContainer;

    public Text text_title;
    public Text text_content;

    public Button btn_yes;
    public Button btn_no;
    public Button btn_ok;
    public Button btn_ok_FB;

    public Text text_yes;
    public Text text_no;
    public Text text_ok;

    /// <summary>
    /// These are set on each call and cleared by Reset; when a callback is null, its button just
    /// closes the box.
    /// </summary>
    Callback cb_yes;
    Callback cb_no;
    Callback cb_ok;

    public override void Init()
    {
        base.Init();
    }

    public override void Show(bool b)
    {
        if (isShow != b)
        {
            if (b)
            {
                gameObject.SetActive(true);
            }
            else
            {
                SelfDestroy();
            }
            isShow = b;
        }
    }

    public override void SelfDestroy()
    {
        base.SelfDestroy();
    }

    /// <summary>
    /// Clearing the stored callbacks stops a previous dialog's action from firing on the next
    /// dialog's buttons.
    /// </summary>
    void Reset()
    {
        cb_yes = cb_no = cb_ok = null;
        MyUtils.cleanChild(itemContainer);
        itemContainer.gameObject.SetActive(false);
    }

    void SetUp(Type typebox)
    {
        // The Facebook button is hidden for every type; only Show_Yes_No_FB turns it back on
        // afterwards.
        btn_ok_FB.gameObject.SetActive(false);

        switch (typebox)
        {
            case Type.YES_NO:
                btn_yes.gameObject.SetActive(true);
                btn_no.gameObject.SetActive(true);
                btn_ok.gameObject.SetActive(false);
                break;
            case Type.OK:
                btn_yes.gameObject.SetActive(false);
                btn_no.gameObject.SetActive(false);
                btn_ok.gameObject.SetActive(true);
                break;
            default: break;
        }
    }

    public void Show_Yes_No_FB(string title, string des, Callback callback_yes = null, Callback callback_no = null, string yes = "YES", string no = "NO")
    {
        Reset();
        SetUp(Type.YES_NO);

        // SetUp has already hidden OK, so the box shows YES, NO and the Facebook button.
        btn_ok_FB.gameObject.SetActive(true);
        btn_ok.gameObject.SetActive(false);

        text_title.text = title;
        text_content.text = des;
        text_yes.text = yes;
        text_no.text = no;
        this.cb_yes = callback_yes;
        this.cb_no = callback_no;
        // If the box is already showing, Show(true) does nothing, but the new texts and callbacks
        // still take effect.
        Show(true);
    }

    public void Show_Yes_No(string title, string des, Callback callback_yes = null, Callback callback_no = null, string yes = "YES", string no = "NO")
    {
        Reset();
        SetUp(Type.YES_NO);

        text_title.text = title;
        text_content.text = des;
        text_yes.text = yes;
        text_no.text = no;
        this.cb_yes = callback_yes;
        this.cb_no = callback_no;
        Show(true);
    }

    public void Show_OK(string title, string des, Callback callback_ok = null, string ok = "OK")
    {
        Reset();
        SetUp(Type.OK);

        text_title.text = title;
        text_content.text = des;
        text_ok.text = ok;
        cb_ok = callback_ok;
        Show(true);
    }

    public void Show_OK_With_Item_Amount(string title, Item_Amount[] list_item, Callback callback_ok = null, string ok = "OK")
    {
        Reset();
        SetUp(Type.OK);

        text_title.text = title;
        // The description text is blanked and the item list takes its place.
        text_content.text = string.Empty;
        text_ok.text = ok;
        cb_ok = callback_ok;

        itemContainer.gameObject.SetActive(true);
        // Creates one item widget per entry through ResourceManager; an empty array leaves the
        // container visible but empty.
        foreach (var item in list_item)
        {
            var o = SingletonMono<ResourceManager>.Instance.Create_Item_Amount(itemContainer);
            var uia = o.GetComponent<UI_An_Item>();
            uia.Init(item);
        }

        Show(true);
    }

    public void OnClick_Yes()
    {
        SoundManager.Play_Btn_Click();

        if (cb_yes != null)
        {
            // The callback runs before the box hides itself.
            cb_yes();
        }
        Show(false);
    }

    public void OnClick_No()
    {
        SoundManager.Play_Btn_Click();

        if (cb_no != null)
        {
            cb_no();
        }
        Show(false);
    }

    public void OnClick_OK()
    {
        SoundManager.Play_Btn_Click();

        if (cb_ok != null)
        {
            cb_ok();
        }
        Show(false);
    }
}
