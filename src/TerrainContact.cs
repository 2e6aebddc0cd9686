using UnityEngine;

public class TerrainContact : MonoBehaviour {
	public bool alert;
	public static TerrainContact instance;
	// Use this for initialization
	void Start () 
	{
		instance = this;
		alert=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="shell")
		{
			print("shell colliding with tarrain");
			// alert stays true after the first shell hit; nothing shown here clears it.
			alert=true;
		}
	}
}
