/*
 * Any collider entering moves this object 15 along its local z and moves CleanBed 30 back.
 */
using UnityEngine;

public class SwitchFurniture: MonoBehaviour
{
	void Start()
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		this.transform.Translate(0, 0, 15);
		GameObject.Find("MessyBed/CleanBed").transform.Translate(0, 0, -30);
	}
	
	void Update()
	{
		
	}
	
}
