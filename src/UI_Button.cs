using UnityEngine;

/// <summary>
/// Has no behaviour. Both Unity callbacks are empty.
/// </summary>
public class UI_Button : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
