/*
 * Spawns the Effect01 prefab at each new left click or touch, and destroys each spawned copy after
 * 0.4 seconds.
 */
using UnityEngine;

public class toucheffect : MonoBehaviour 
{
	public GameObject Effect01;
  
	void Update () 
	{
		touchEffectFunc();
	}
	
	void touchEffectFunc()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 worldPos;
			// The screen position is projected 5 units in front of the main camera, so the effect
			// sits at that depth.
			worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5.0f));
			GameObject go;
			go = (GameObject)Instantiate(Effect01, worldPos, Quaternion.identity);
            Destroy(go, 0.4f);
		}
	}
}
