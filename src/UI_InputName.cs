/*
 * Name entry panel: showing it focuses the input field. Continue accepts a name of four or more
 * characters, saves it locally and to the cloud, sends it to GameSparks, closes the panel and lets
 * GamePlay stop waiting.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_InputName : MonoUIMenu
{
    public InputField inputField;

    public override void Show(bool b)
    {
        if(isShow != b){
            if(b){
                this.gameObject.SetActive(true);
                inputField.Select();
                inputField.ActivateInputField();
            }else{
                SelfDestroy();
            }

            isShow = b;
        }
    }

    public void OnClick_continue()
    {
        // The length check on its own also rejects empty text.
        if(inputField.text == string.Empty || inputField.text.Length < 4){
            UI_Manager.Show_Notify("name must be at least 4 characters long".ToUpper());
        }else{
            GameData.userData.displayName = inputField.text;
            GameData.userData.isInputName = true;
            GameData.Save();
            GameData.SaveToCloud();

            GameSparksManager.Request_changename(inputField.text);
            Show(false);
            SingletonMono<GamePlay>.Instance.isWaitForInputName = false;
        }
    }
}
