using UnityEngine;

//-------------------------------------------
// 图案类
//-------------------------------------------

public class Pad : MonoBehaviour {

	/// <summary> 匹配值 </summary>
	public int value;
	/// <summary> 正面图案 </summary>
	public GameObject front;
}
