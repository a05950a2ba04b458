/*
 * DoAnimation plays the default clip of the object's Animation component.
 */
using UnityEngine;

public class BallManager : MonoBehaviour {
   
	public void DoAnimation() 
	{
		GetComponent<Animation>().Play();
	}

}
