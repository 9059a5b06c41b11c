using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward line: the amount and the item type, e.g. "5,000 CASH".
/// </summary>
public class UI_An_Item : MonoBehaviour
{
    public Text txt_amount;

    public void Init(Item_Amount item)
    {
        txt_amount.text = MyUtils.convertNumberToStringWithCommas(item.amount) + " " + item.type;
    }
}
