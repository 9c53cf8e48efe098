using UnityEngine;

/// <summary>
/// 负责消除滚动时出现的白色区域
/// </summary>
public class SkipMasking: MonoBehaviour {
	
}
