/*
 * Watches the ball's physics collisions and checks whether the other collider is named Net.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

    void Start() {

    }

    void Update() {

    }

    void OnCollisionEnter(Collision Obj) {
        if(Obj.collider.name.Equals("Net")){
        }
    }
}
