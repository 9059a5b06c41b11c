/*
 * Keeps its GameObject across scene loads and, once at start, sends a GameSparks authentication
 * request with a fixed user name and password, then logs the response JSON, error flag and user
 * id.
 */
using UnityEngine;
using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class TestAPI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
        new GameSparks.Api.Requests.AuthenticationRequest().SetUserName("test_user").SetPassword("YOUR_PASSWORD").Send((response) => {
            Debug.Log("DeviceAuthenticationRequest.JSON:" + response.JSONString);
            Debug.Log("DeviceAuthenticationRequest.HasErrors:" + response.HasErrors);
            Debug.Log("DeviceAuthenticationRequest.UserId:" + response.UserId);
        });
    }
}
