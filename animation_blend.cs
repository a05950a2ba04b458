using System;
using UnityEngine;

[Serializable]
public partial class animation_blend : MonoBehaviour
{
	public animation_blend()
	{
		BSvar = 0.5f;
	}

	public virtual void Update()
	{
		// A key counts only once Time.time is past lockedUntil. Each accepted key pushes it ahead, so
		// later branches in the same frame are blocked and the earliest key in this order wins.
		if (Input.GetKeyDown(KeyCode.Keypad0) && Time.time > lockedUntil)
		{
			// BSvar is both fade length and lockout: a press at 10.0s locks the keys until 10.5, so no
			// new switch starts until this fade ends.
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_backwalk", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad9) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_use", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad1) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_walk", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad2) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_Lsidewalk", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad3) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_Rsidewalk", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad4) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_sneak", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad5) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_run", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad6) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_jump", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad7) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_hoho", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.Keypad8) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_give", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.S) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_standstill", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.I) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_idle", BSvar);
		}
		if (Input.GetKeyDown(KeyCode.T) && Time.time > lockedUntil)
		{
			lockedUntil = Time.time + BSvar;
			GetComponent<Animation>().CrossFade("Santa_Tpose", BSvar);
		}
	}

	public virtual void Main()
	{
	}
}
