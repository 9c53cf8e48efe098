/*
 * Extends InteractiveObject into a container that keeps an ordered list of child display objects
 * and mirrors it in the Unity Transform hierarchy. addChild detaches a child from any former
 * parent and links its parent, root and stage. It then reparents the child's Transform and syncs
 * its cached scale and position. removeChild unlinks a child and can dispose it. The mouseChildren
 * flag is pushed down when it changes and given to each added child, and Dispose disposes every
 * child before the container itself.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Utils;
namespace Welrotec.Core.Display
{
public class DisplayObjectContainer : InteractiveObject
{
    public DisplayObjectContainer()
    {


    }
    private bool container_mouseChildren = true;
    /// <summary>
    /// 表示该显示对象的子项是否均可触发鼠标或其他用户输入事件。
    /// </summary>
    /// <value><c>true</c> if mouse children; otherwise, <c>false</c>.</value>
    public bool mouseChildren
    {
        set 
        {
            // Propagates only on a change. Nested containers receive both flags and pass them
            // further down through their own setter; plain interactive children get mouseEnabled,
            // and other children are untouched.
            if (value != container_mouseChildren)
            {
                container_mouseChildren = value;
                for (int i = 0; i < container_childsList.Count; i++)
                {
                    if (container_childsList[i] is DisplayObjectContainer)
                    {
                        (container_childsList[i] as DisplayObjectContainer).mouseChildren = container_mouseChildren;
                        (container_childsList[i] as DisplayObjectContainer).mouseEnabled = container_mouseChildren;
                    }
                    else if (container_childsList[i] is InteractiveObject)
                    {
                        (container_childsList[i] as InteractiveObject).mouseEnabled = container_mouseChildren;
                    }
                }
            }
        }
        get
        {
            return container_mouseChildren;
        }
    }
    System.Collections.ArrayList container_childsList = new System.Collections.ArrayList();
    /// <summary>
    /// 获取数组元素长度。
    /// </summary>
    /// <value>The length.</value>
    public int numChildren
    {
        get
        {
            return container_childsList.Count;
        }
    }
    /// <summary>
    /// 判断某一个点是否被这个显示对象的范围包含进来。
    ///  特点是：能点击到任意位置，前提是有碰撞器
    /// </summary>
    /// <param name="point">Point.</param>
    public bool hitTest(Point point)
    {
        // Checks this object's own collider first, then each child depth-first in list order,
        // stopping at the first hit.
        if(base.hitTest(point))
        {
            return true;
        }
        for (int i = 0; i < container_childsList.Count; i++)
        {
            if (container_childsList[i] is DisplayObjectContainer)
            {
                if ((container_childsList[i] as DisplayObjectContainer).hitTest(point))
                {
                    return true;
                }
            }
            else if ((container_childsList[i] as DisplayObject).hitTest(point))
            {
                return true;
            }                             
        }
        return false;

    }
	/// <summary>
	/// 将 子显示对象添加到显示列表中。
	/// 如果您添加一个子对象，该子对象已经有一个不同的对象容器作为父对象，
	/// 则该对象将会从其原来的父容器的子级列表中删除。
	/// </summary>
	/// <param name="child">Child.</param>
	public DisplayObject addChild(DisplayObject child, bool isParentPostion = true)
	{
        // Adding a child already in this list prints a message and returns null without any
        // change.
        if (contains(child))
        {
            print("child had be add");
            return null;
        }
		// A new id and GameObject name are assigned on every add, so a moved child gets a new id.
		child.objectId = ++OBJECT_ID;
        child.name = "obejct" + child.objectId;

        if (child is DisplayObjectContainer)
        {
            (child as DisplayObjectContainer).mouseChildren = mouseChildren;
            
        }
        else  if (child is InteractiveObject)
        {
            (child as InteractiveObject).mouseEnabled = mouseChildren;
        }

        if (child.parent != null)
        {
            // Detaching with remove false keeps the child alive. It is hidden and dispatches
            // REMOVED_FROM_STAGE before SetParent below shows it again and dispatches
            // ADDED_TO_STAGE.
            child.parent.removeChild(child, false);//先从自己的父类对象中移除
        }
        child.SetParent(this);//               
        // The root comes from this page, else this container's root, else the grandparent's root;
        // if none is found, the child keeps its old root.
        if (this is PageInterface)
        {
            child.SetRoot(this as PageInterface);
        }
        else if (root != null)
        {
            child.SetRoot(root);
        }
        else if (parent != null)
        {
            if (parent.root != null)
            {
                child.SetRoot(parent.root);
            }
        }
        if (this is Stage)
        {
            child.stage = (Stage)this;
        }
        // Setting transform.parent keeps the world position, so the local position is now relative
        // to this container. The scale caches are refreshed first, then the position. With
        // isParentPostion true the cached Flash position is re-applied here; otherwise the kept
        // world position is read back into Flash coordinates.
        child.transform.parent = transform;
        child.ReSetScaleX();
        child.ReSetScaleY();
        child.ReSetPostion(isParentPostion);
        if (!container_childsList.Contains(child))
        {
            container_childsList.Add(child);
        }
        return child;
	}
    public DisplayObject addChildSort(DisplayObject child, string sortName, int sortId = 0, bool isParentPostion = true)
    {
        addChild(child,isParentPostion);
        // An empty sortName leaves the sorting layer as it is, but the order is always set; the
        // child must have a renderer.
        if (sortName != string.Empty)
        {
            child.renderer.sortingLayerName = sortName;
        }
        child.renderer.sortingOrder = sortId;
        return child;
    }
    public DisplayObject addChildAdapte(DisplayObject child, bool isParentPostion = true)
    {
        addChild(child, isParentPostion);
        child.Adapte();
        return child;
    }
	/// <summary>
	/// 显示列表中是否存在子显示对象。
	/// </summary>
	/// <returns><c>true</c> if this instance contains the specified child; otherwise, <c>false</c>.</returns>
	/// <param name="child">Child.</param>
	public bool contains(DisplayObject child)
	{
        if (container_childsList.Contains(child))
        {
            return true;
        }
        return false;
	}
    /// <summary>
    ///     获取指定对象名称 在此对象快的子级元素
    /// </summary>
    /// <param name="Name">Name.</param>
    public DisplayObject getChildByName(string Name)
    {

        for (int i = 0; i < container_childsList.Count; i++)
        {

            if ((container_childsList[i] as DisplayObject).name == Name)
            {
                return container_childsList[i] as DisplayObject;
            }
        }
        return null;
    }
    /// <summary>
    ///     返回位于指定的索引处的子级显示对象实例。
    /// </summary>
    /// <param name="Id">Index.</param>
    public DisplayObject getChildAt(int Id)
    {

        // There is no bounds check here, unlike removeChildAt; an index outside the list throws
        // from the ArrayList.
        return container_childsList[Id] as DisplayObject;
    }
	/// <summary>
	/// 从子显示对象列表中移除一个子显示对象，然后将该子显示对象放到垃圾回收站中。
	///  默认为false
	/// </summary>
	/// <param name="child">Child.</param>
	/// <param name="remove">If set to <c>true</c> remove.</param>
    public DisplayObject removeChild(DisplayObject child, bool remove = false)
	{
        // Nothing is done on an already deleted container.
        if (deleted)
            return null;

        if (container_childsList.Contains(child))
        {
            container_childsList.Remove(child);//从自己的子类列表中移除
            if (child != null)
            {
                child.SetParent(null);
            }
        }

        // With remove true the child is disposed even if it was not in this list.
        // DisplayObject.Dispose is not virtual, so the casts call the Dispose declared on the
        // first matching type in this order.
        if (remove && child != null)
        {
            if (child is MovieClip)
            {
                (child as MovieClip).Dispose();
            }
            else if (child is Sprite)
            {
                (child as Sprite).Dispose();
            }
            else if (child is DisplayObjectContainer)
            {
                (child as DisplayObjectContainer).Dispose();
            }
            else if (child is InteractiveObject)
            {
                (child as InteractiveObject).Dispose();
            }
            else
            {
                child.Dispose();
            }

            
            return null;
        }
        return child;
	}
    /// <summary>
    /// 从指定的索引位置处的子级显示对象容器中删除子级显示对象。
    /// </summary>
    /// <param name="Index">Index.</param>
    /// <param name="remove">If set to <c>true</c> remove.</param>
    public DisplayObject removeChildAt(int Index, bool remove = false)
    {
        if (Index >= 0 && Index < numChildren)
        {
            DisplayObject tmp = container_childsList[Index] as DisplayObject;
            removeChild(tmp, remove);
            // A disposed child is not returned.
            if (!remove)
            {
                return tmp;
            }
        }
        return null;
    }
    /// <summary>
    /// 移除自己下面及子类所有真实显示对象
    /// </summary>
    /// <param name="remove">If set to <c>true</c> remove.</param>
    public void removeAllChild(bool remove = false)
    {
        // Always removes index 0 until the list is empty.
        while (numChildren>0)
        {
            removeChildAt(0, remove);
        }
    }
    #region discreation remove  delete
    public virtual void Dispose()
    {
        if (!deleted)
        {
            // Runs before base.Dispose, while deleted is still false, so removeChild accepts the
            // calls. Iterating backwards matches the list shrinking on each removal. Each child's
            // parent link is cleared before its own Dispose runs, so it does not call back into
            // this list.
            for (int i = container_childsList.Count - 1; i >= 0; i--)
            {
                if (container_childsList[i] != null)
                {
                    removeChild(container_childsList[i] as DisplayObject, true);
                }
            }
            container_childsList = null;
            base.Dispose();//这里也会删除自己            
            Destroy(gameObject);
        }
    }
    #endregion


    /// <summary>
    /// Runs Dispose when Unity destroys the GameObject directly.
    /// </summary>
    void OnDestroy()
    {
        if (!deleted)
        {
            Dispose();
        }

    }
}
}
