/*
 * Enables the BmobEngine component on this object in both Awake and Start; without that component
 * the call throws.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using cn.bmob.api;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.http;
using cn.bmob.exception;

public class haha : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GetComponent<BmobEngine> ().enabled = true;
	}
	
	void Start () {
		GetComponent<BmobEngine> ().enabled = true;
	}

}
