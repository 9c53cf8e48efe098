/*
 * Adds mouse input to a display object by turning Unity's collider-based OnMouseDown, OnMouseUp
 * and OnMouseDrag callbacks into MOUSE_DOWN, MOUSE_UP, MOUSE_MOVE and DOUBLE_CLICK dispatches.
 * Mouse-move handling allows a single listener, tracked by a flag that the add, remove and clear
 * methods share and the drag callback reads. InteractiveRect reads or creates the BoxCollider2D
 * that these callbacks depend on.
 */
using System;
using UnityEngine;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// 可以交互的displayobject
	/// </summary>
	public class InteractiveObject : DisplayObject
	{
		/// <summary>
		/// True while a MOUSE_MOVE listener is registered; drag events are dispatched only then.
		/// </summary>
		private bool interactive_moving = false;
		private bool interactive_mouseEnabled = true;
		public InteractiveObject ()
		{
		}	
		/// <summary>
		/// 启用碰撞检测
		/// </summary>
		public Boolean mouseEnabled {
			// Reports true only when both this flag and colliderEnable are set; the setter writes
			// both.
			get
			{return interactive_mouseEnabled && colliderEnable;}
			set
			{
				colliderEnable = interactive_mouseEnabled = value;
			}
		}
		// 设置与获取flash coll
		public Rect InteractiveRect {
			get {
				// The rect's x and y hold the box's local centre, not a corner, as the setter takes
				// them; with no collider an empty Rect is returned.
				if (this.gameObject.collider2D==null) return new Rect();
				else return new Rect(this.gameObject.GetComponent<BoxCollider2D>().center.x, this.gameObject.GetComponent<BoxCollider2D>().center.y, 
				                     this.gameObject.GetComponent<BoxCollider2D>().size.x, this.gameObject.GetComponent<BoxCollider2D>().size.y);
			}
			set {
				// Adds a BoxCollider2D when none exists; x and y set its centre and width and
				// height its size.
				if (this.gameObject.collider2D == null) {
					this.gameObject.AddComponent<BoxCollider2D>();
					this.gameObject.GetComponent<BoxCollider2D>().center = new Vector2(value.x, value.y);
					this.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(value.width, value.height);
				} else {
					this.gameObject.GetComponent<BoxCollider2D>().center = new Vector2(value.x, value.y);
					this.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(value.width, value.height);
				}
			}
		}
		//添加事件监听
		public new void addEventListener (string eventName, EventHandlerFunction handler)
		{
			// Only the first MOUSE_MOVE handler is registered; later ones are ignored until that
			// one is removed.
			if (eventName == Events.MouseEvent.MOUSE_MOVE) {
				if (!this.interactive_moving) {
					this.interactive_moving = true;
					base.addEventListener (eventName, handler);
				}
			} else {
				base.addEventListener (eventName, handler);
			}
		}
		//添加携带参数的事件监听
		public new void addEventListener (string eventName, DataEventHandlerFunction handler)
		{
			if (eventName == Events.MouseEvent.MOUSE_MOVE) {
				if (!this.interactive_moving) {
					this.interactive_moving = true;
					base.addEventListener (eventName, handler);
				}
			} else {
				base.addEventListener (eventName, handler);
			}
		}
		//移除事件
		public new void removeEventListener (string eventName, EventHandlerFunction handler)
		{
			// Removing the registered MOUSE_MOVE handler clears the flag, which lets a new handler be added.
			base.removeEventListener (eventName, handler);
			if (eventName == Events.MouseEvent.MOUSE_MOVE) {
				this.interactive_moving = hasEventListener (eventName);
			}
		}
		public new void removeEventListener (string eventName, DataEventHandlerFunction handler)
		{
			base.removeEventListener (eventName, handler);
			if (eventName == Events.MouseEvent.MOUSE_MOVE) {
				this.interactive_moving = hasEventListener (eventName);
			}
		}
		//清除事件
		public new void clearEvents ()
		{
			interactive_moving = false;
			base.clearEvents ();
		}
		/// <summary>
		/// Time of the last unmatched press; 0 means none is pending.
		/// </summary>
		private float downLastTime = 0;
		//鼠标点击
		protected void OnMouseDown()
		{
			dispatch (Events.MouseEvent.MOUSE_DOWN);
			//双击事件
			if (downLastTime == 0) {
				downLastTime = Time.time;

			} else {
				float now = Time.time;
				if (now - downLastTime < 0.5f) {
					downLastTime = 0;
					dispatch (Events.MouseEvent.DOUBLE_CLICK);
				} else {
					downLastTime = now;
				}
			}
		}
		//鼠标起来
		protected void OnMouseUp()
		{
			dispatch (Events.MouseEvent.MOUSE_UP);
		}
		//鼠标拖动
		protected void OnMouseDrag()
		{
			if(interactive_moving)
				dispatch (Events.MouseEvent.MOUSE_MOVE);
		}
		//释放资源
		public new void Dispose ()
		{
			base.Dispose ();
			UnityEngine.Object.Destroy (this.gameObject);
		}
		//释放资源 这里存在问题如果在被继承的子类里面是没有调用这个德而文件
		private void OnDestroy ()
		{
			if (!this.deleted)
				Dispose ();
		}
	}	
}
