/*
 * Logs "Not Perfect" whenever an object named Ball3D collides with this one.
 */
using UnityEngine;

public class DetectSpringEffect : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision Obj)
    {
        // Ordinal, case-sensitive match against the other collider's GameObject name.
        if (Obj.collider.name.Equals("Ball3D"))
        {
            Debug.Log("Not Perfect");
        }
    }
}
