/*
 * Plays a named particle effect when a car-tagged collider enters this trigger faster than
 * forceForActive. The effect appears either at posActive or at the closest point on the car's
 * bounds, rotated to point away from the car's center. The same car re-triggers only after 0.5 s
 * of real time; a different car triggers at once.
 */
using UnityEngine;

public class ColliderTriggerParticle : MonoBehaviour {

    float timeTrigger;
    Transform lastObjectTriggerPlay;
    public string nameParicle;
    public bool activeStaticPos;
    public Transform posActive;
    public float forceForActive = 5f;

    void OnTriggerEnter(Collider collision)
    {
        if (collision.transform.tag == "car")
        {
            
            // Speed comes from the Rigidbody on the collider's root object.
            if (collision.transform.root.GetComponent<Rigidbody>().velocity.magnitude > forceForActive)
            {
                // Real time is used, so the 0.5 s cooldown is unaffected by Time.timeScale.
                if (timeTrigger + 0.5f < Time.realtimeSinceStartup || lastObjectTriggerPlay != collision.transform.root)
                {
                    if (activeStaticPos)
                    {
                        lastObjectTriggerPlay = collision.transform.root;
                        timeTrigger = Time.realtimeSinceStartup;
                        EffectManager.Create(nameParicle, posActive.position, MapControl.getPosMainPlayer(), null, null);
                    }
                    else
                    {
                        lastObjectTriggerPlay = collision.transform.root;
                        timeTrigger = Time.realtimeSinceStartup;
                        // The closest point on the car's bounds to this trigger becomes the impact
                        // point, and its direction from the car's center sets the rotation.
                        Vector3 pos = collision.gameObject.GetComponent<Collider>().ClosestPointOnBounds(this.transform.position);

                        EffectManager.CreateWithRotation(nameParicle, pos, MapControl.getPosMainPlayer(), MyUtils.GetRotationByDir3D((pos - collision.transform.position).normalized));
                    }
                }
            }
        }
    }
}
