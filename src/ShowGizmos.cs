using UnityEngine;
using com.game.module.map;
using com.game.scene2d;
using com.game.module.scene2d;
using com.game.cutscene;
using com.game.data;
using com.game.vo;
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
