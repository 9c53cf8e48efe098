/*
 * Sprite subclass that holds an Adapted flag and offers helpers to shift a Transform; when
 * destroyed it calls Dispose unless the sprite is already marked deleted.
 */
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

public class AdapteInterface : Sprite
{
	private bool _Adapted = false;
	public bool Adapted{
		set{
			_Adapted = value;	
		}
		get{
			return _Adapted;
		}
	}
	
	
	public void Adaptation(){
		
	}
	
	/// <summary>
	/// Subtracts bxNum from x and adds byNum to y, so a Transform at (5,5,0) moved by (2,3) ends at
	/// (3,8,0); MoveLocalBy does the same in local space.
	/// </summary>
	public void MoveBy(Transform Obj,float bxNum,float byNum)
	{
		Obj.position = new Vector3(Obj.position.x - bxNum,Obj.position.y + byNum,Obj.position.z);
	}
	
	public void MoveLocalBy(Transform Obj,float bxNum,float byNum)
	{
		Obj.localPosition = new Vector3(Obj.localPosition.x - bxNum,Obj.localPosition.y+ byNum,Obj.localPosition.z);		
	}
	
	public new void Dispose(){
		base.Dispose();
	}
	
	void OnDestroy(){
		if( ! deleted){
			Dispose();
		}
	}
}
