/*
 * Garage screen that browses 11 cars by id and shows a copy of the chosen car model with its name,
 * weapon and stat bars. It offers one action per car: drive when the car is owned or free,
 * otherwise an unlock route picked from its price data (Facebook invites, a Facebook like when the
 * price is 1, or cash). idCar, curCarInfo and cur_car are shared by all handlers. Each change of
 * car or ownership runs UpdateVisibleCar and then UpdateInfomationCar to rebuild the model and the
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_GarageControl : MonoUIMenu
{
    /// <summary>
    /// The car being viewed; Init starts it at the user's current car, and the arrows wrap it over
    /// 0 to total_Car - 1.
    /// </summary>
    public int idCar;
    int total_Car;

    GameObject cur_car;

    public GameObject car_container;

    public GameObject go_lock;

    public Text text_name_car;
    public Text text_price;
    public Text text_price_invite;
    public Text text_weapon;

    public Image img_bar_speed;
    public Image img_bar_hp;
    public Image img_bar_att;
    public Image img_lock_FB;
    
    public Button btn_buy;
    public Button btn_drive;
    public Button btn_left;
    public Button btn_right;
    public Button btn_likeFB;
    public Button btn_InviteFB;

    CarInfo curCarInfo;

    public override void Init()
    {
        base.Init();
        total_Car = 11;
        idCar = GameData.userData.curIDCar;
        UpdateVisibleCar();

        UpdateInfomationCar();
    }


    public override void Show(bool b)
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
    public override void SelfDestroy()
    {
        base.SelfDestroy();
    }

    public void OnClick_Arrow_left()
    {
        SoundManager.Play_Btn_Click();
        idCar--;
        if(idCar < 0){
            idCar = total_Car - 1;
        }
        UpdateVisibleCar();

        UpdateInfomationCar();
    }

    public void OnClick_Arrow_right()
    {
        SoundManager.Play_Btn_Click();
        idCar++;
        if(idCar == total_Car){
            idCar = 0;
        }
        UpdateVisibleCar();

        UpdateInfomationCar();
    }

    void UpdateVisibleCar()
    {
        if(cur_car){
            // The old copy is destroyed first so copies do not pile up in the container.
            Destroy(cur_car);
        }

        cur_car = ResourceManager.GetCopyOfMainCar(idCar);
        // Passing false for worldPositionStays keeps the local values, which are then reset so the
        // copy sits at the container's origin with unit scale.
        cur_car.transform.SetParent(car_container.transform,false);
        cur_car.transform.localPosition = Vector3.zero;
        cur_car.transform.localRotation = Quaternion.identity;
        cur_car.transform.localScale = Vector3.one;
    }

    void UpdateInfomationCar()
    {
        curCarInfo = ResourceManager.Instance.GetCar(idCar);

        text_name_car.text = curCarInfo.name;
        text_weapon.text = curCarInfo.gunInfo.name;
        // Stats are divided by fixed maximums (speed 40, hp 2500, DPS 250), so a DPS of 125 fills
        // half the bar; Image clamps the fill to 0..1, so higher values just show full.
        img_bar_speed.fillAmount = curCarInfo.speed / 40;
        img_bar_hp.fillAmount = curCarInfo.hp / 2500;
        img_bar_att.fillAmount = curCarInfo.gunInfo.getDPS() / 250;
        Debug.Log(curCarInfo.name + " DPS: " + curCarInfo.gunInfo.getDPS());

        if(GameData.CheckOwnCar(idCar)){
            // Ownership saved in GameData is copied into the shared CarInfo flag before the
            // buttons are chosen.
            curCarInfo.isown = true;
        }

        if(curCarInfo.isown || curCarInfo.price == 0){
            text_price.text = string.Empty;
            btn_buy.gameObject.SetActive(false);
            go_lock.gameObject.SetActive(false);
            btn_likeFB.gameObject.SetActive(false);
            btn_InviteFB.gameObject.SetActive(false);
            img_lock_FB.enabled = false;

            btn_drive.gameObject.SetActive(true);
            // Driving the car that is already selected is disabled.
            if(GameData.userData.curIDCar == curCarInfo.id){
                btn_drive.interactable = false;
            }else{
                btn_drive.interactable = true;
            }
        }else{
            text_price.text = "$" + MyUtils.convertNumberToStringWithCommas(curCarInfo.price);
            // All unlock controls are hidden first, then exactly one route is turned on below.
            btn_drive.gameObject.SetActive(false);
            btn_buy.gameObject.SetActive(false);
            btn_likeFB.gameObject.SetActive(false);
            btn_InviteFB.gameObject.SetActive(false);
            img_lock_FB.enabled = false;
            go_lock.gameObject.SetActive(false);
            if(curCarInfo.isInvitePrice){
                btn_InviteFB.gameObject.SetActive(true);
                img_lock_FB.enabled = true;

                // Shows the invites so far against the price, for example 3/5.
                text_price_invite.text = GameData.userData.Get_Invite_Amount() + "/" + curCarInfo.price;
            }else if(curCarInfo.price == 1){
                btn_likeFB.gameObject.SetActive(true);
                img_lock_FB.enabled = true;
            }else{
                btn_buy.gameObject.SetActive(true);
                go_lock.gameObject.SetActive(true);
            } 
        }
    }

    public void OnClick_Back()
    {
        SoundManager.Play_Btn_Click();
        // Shows the main menu and calls ChangeMainCarBody before destroying the garage.
        SingletonMono<GamePlay>.Instance.ui_manager.Show_MainMenu(true);

        SingletonMono<MapControl>.Instance.ChangeMainCarBody();
        SelfDestroy();
    }

    public void OnClick_buy()
    {   
        SoundManager.Play_Btn_Click();
        if(curCarInfo.isInvitePrice){
            
            // Invite cars use the price as the required invitation count; when the user is short,
            // the Facebook invite opens with CheckEnoughInvitation as its callback.
            if(GameData.userData.Get_Invite_Amount() >= curCarInfo.price){
                CallBack_Yes();
            }else{

                SingletonPersistent<FacebookController>.Instance.Invite(CheckEnoughInvitation);
                
            }
        }else if(curCarInfo.price == 1){
            // Buy by like
            SingletonMono<UI_Manager>.Instance.Show_PopUp_YESNO_FB("LIKE OUR FACEBOOK?","GET <color=#FF5D39>" + curCarInfo.name + "</color>\nFOR <color=#FF5D39>FREE</color>",OnClick_YesFB);
        }else{
            // Buy by cash

            if(GameData.userData.cash < curCarInfo.price){
                UI_Manager.Show_Notify("NOT ENOUGH MONEY");
            }else{
                // Cash buys need a confirmation popup, whose BUY choice calls CallBack_Yes.
                SingletonMono<UI_Manager>.Instance.Show_PopUp_YESNO("ARE YOU SURE?","BUY <color=#FF5D39>" + curCarInfo.name + "</color>\nPRICE <color=#FF5D39>$" + MyUtils.convertNumberToStringWithCommas(curCarInfo.price) + "</color>",CallBack_Yes,null,"BUY","NO");
            }
        }

    }

    void CheckEnoughInvitation()
    {
        text_price_invite.text = GameData.userData.Get_Invite_Amount() + "/" + curCarInfo.price;
        // Unlocks the car as soon as the refreshed count reaches the price.
        if(GameData.userData.Get_Invite_Amount() >= curCarInfo.price){
            CallBack_Yes();
        }
    }

    void CallBack_Yes()// UnLock Car by Curency
    {
        StartCoroutine(Handle_CallBack_Yes());
    }

    /// <summary>
    /// Marks the car owned and makes it the current car, deducts cash except for invite unlocks,
    /// saves locally and to the cloud, then rebuilds the view. The 0.1 s wait puts the
    /// congratulation popup after that refresh.
    /// </summary>
    IEnumerator Handle_CallBack_Yes()// UnLock Car by Curency
    {
        curCarInfo.isown = true;
        GameData.userData.curIDCar = curCarInfo.id;
        if(!curCarInfo.isInvitePrice){
            GameData.Cash(-curCarInfo.price);
        }
        GameData.UnlockCar(curCarInfo.id);
        GameData.Save();
        GameData.SaveToCloud();
        UI_Manager.Refresh_Cash();
        UpdateVisibleCar();
        UpdateInfomationCar();
        yield return new WaitForSeconds(0.1f);
        UI_Manager.Show_PopUp_OK("CONGRATULATION","YOU UNLOCKED <color=#FF5D39>" + curCarInfo.name + "</color>");
    }

    public void OnClick_Drive()
    {
        SoundManager.Play_Btn_Click();
        // Saves the selection; the rebuild that follows disables the drive button for this car.
        GameData.userData.curIDCar = curCarInfo.id;
        GameData.Save();
        GameData.SaveToCloud();

        UpdateVisibleCar();
        UpdateInfomationCar();
    }

    public void OnClick_YesFB()
    {
        StartCoroutine(Handle_GetFBCar());
    }

    IEnumerator Handle_GetFBCar()
    {
        UI_Manager.Show_WaitScreen();
        yield return new WaitForSeconds(1f);
        // Checked after a one-second wait screen; without internet, the wait screen closes and
        // nothing is unlocked.
        if(!MyUtils.CheckInternet()){
            UI_Manager.Close_WaitScreen();
            UI_Manager.Show_PopUp_OK("NO INTERNET","PLEASE CHECK YOUR CONNECTION");
            yield break;
        }
        
        Application.OpenURL("https://www.facebook.com/SybeDor/");
        // The car is granted after the page opens and two seconds pass, with no cash deducted.
        yield return new WaitForSeconds(2f);
        curCarInfo.isown = true;
        GameData.userData.curIDCar = curCarInfo.id;
        GameData.UnlockCar(curCarInfo.id);
        GameData.Save();
        GameData.SaveToCloud();
        UI_Manager.Refresh_Cash();
        UpdateVisibleCar();
        UpdateInfomationCar();

        UI_Manager.Close_WaitScreen();
        UI_Manager.Show_PopUp_OK("CONGRATULATION","YOU UNLOCKED <color=#FF5D39>" + curCarInfo.name + "</color>");
    }
}
