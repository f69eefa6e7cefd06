/*
 * Draws a small green sphere at the object's position during the editor's gizmo pass.
 */
using UnityEngine;
using com.game.utils;
using com.game;
using com.game.manager;

public class ShowGizmos : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }



    void OnDrawGizmos()
    {
		
		Gizmos.color = Color.green;
        Gizmos.DrawSphere(this.transform.position, 0.05f);
    }

}
