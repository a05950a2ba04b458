/*
 * Destroys its own GameObject destroyTime seconds after Start; the delay is five unless set before
 * Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public partial class SM_destroyThisTimed : MonoBehaviour
{
	public SM_destroyThisTimed()
	{
		destroyTime = 5;
	}

	public virtual void Start()
	{
		UnityEngine.Object.Destroy(gameObject, destroyTime);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
