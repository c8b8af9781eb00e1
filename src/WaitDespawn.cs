/*
 * Despawns its object once time seconds have passed, through FxManager when fx is set or UIControl
 * otherwise.
 */
using UnityEngine;

public class WaitDespawn : MonoBehaviour
{
    public bool parentnull = false;
    public bool fx = false;
    public float time;
    float timecounting=0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timecounting += Time.deltaTime;
        if (timecounting >= time)
        {
            if(fx==false)
            {
                UIControl.GetInstance().Despawn(transform);
            }
            else
            {
                FxManager.GetInstance().Despawn(transform);
            }
            // The counter restarts from zero, so the object waits a full time again if it stays
            // active.
            timecounting = 0f;
        }
    }
}
