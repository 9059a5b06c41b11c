/*
 * Pools notice items under this object. Init builds three clones of an inactive template, and each
 * Notify reuses the first inactive item, or adds a new one to the pool, before showing the text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Notify : MonoUIMenu
{
    public GameObject pf_textNotify;

    public List<UI_NotifyItem> listItem;

    public override void Init()
    {
        base.Init();
        listItem = new List<UI_NotifyItem>();
        // The template is deactivated before cloning, so each pooled copy starts inactive and
        // counts as free.
        pf_textNotify.gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            var item = CreateNotifyItem();
            listItem.Add(item);
        }
    }

    UI_NotifyItem CreateNotifyItem()
    {
        var go = Instantiate(pf_textNotify, transform);
        return go.GetComponent<UI_NotifyItem>();
    }

    /// <summary>
    /// Reuses the first inactive item. When all are showing, a new item is instantiated and pooled.
    /// </summary>
    UI_NotifyItem GetNotifyItem()
    {
        UI_NotifyItem res = null;
        foreach (var item in listItem)
        {
            if (item.gameObject.activeInHierarchy == false)
            {
                res = item;
                return res;
            }
        }

        if (res == null)
        {
            res = CreateNotifyItem();
            listItem.Add(res);
        }
        return res;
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
                // Hiding goes through SelfDestroy rather than SetActive(false).
                SelfDestroy();
            }
            isShow = b;
        }
    }

    public override void SelfDestroy()
    {
        base.SelfDestroy();
    }

    public void Notify(string content)
    {
        var o = GetNotifyItem();
        // The item is activated before Show so that its animation plays on an active object and
        // the item stops counting as free.
        o.gameObject.SetActive(true);
        o.Show(content);
    }

    public void Notify(string content, Color color)
    {
        var o = GetNotifyItem();
        o.gameObject.SetActive(true);
        o.Show(content, color);
    }
}
