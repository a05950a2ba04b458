/*
 * Scrolls the renderer's main texture offset with game time, by scrollSpeed_X and scrollSpeed_Y
 * units per second.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ScrollUV : MonoBehaviour
{
	public ScrollUV()
	{
		scrollSpeed_X = 0.5f;
		scrollSpeed_Y = 0.5f;
	}

	public virtual void Update()
	{
		// The offset comes from total time rather than adding up each frame, so at 0.5 four
		// seconds gives (2, 2).
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * scrollSpeed_X, Time.time * scrollSpeed_Y);
	}

	public virtual void Main()
	{
	}
}
