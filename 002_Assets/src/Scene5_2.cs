using UnityEngine;
using System;
using Ixvorio;
using Ixvorio.Core;
using Ixvorio.GProject;
using Ixvorio.GProject.Client.Messages;

public class Scene5_2 : Scene {

	public FriendAcceptController ac;
	// Use this for initialization
	public override void Start () {
		// ChangeParam is a '*'-separated string; the pieces go to InitAccept in order.
		var param =  SceneManager.sceneManager.ChangeParam.Split('*');
		ac.InitAccept (param);
	}
	
	// Update is called once per frame
	public override void Update () {
	 
	}
    public override void Reset()
    {
        // Null is passed in place of the split scene parameters.
        ac.InitAccept (null);
    }
}
