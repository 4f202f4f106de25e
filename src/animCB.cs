/*
 * Runs cb once at Start, so cb must be set before the first frame.
 */
using UnityEngine;

/// <summary>
/// 动画播放完后回调 cb。这里没有动画片段，所以一开始就算播放完了。
/// </summary>
public class animCB : MonoBehaviour {
	public delegate void CallBack();
	public CallBack cb;

	void Start () {
		if(cb != null){
			cb();
		}
	}
}
