/*
 * Wraps a Unity GameObject as a Flash-style display object. x, y, rotation, alpha and scale are
 * kept in cached fields in Flash units and pushed to the Transform and renderers through
 * CoordinateSystem, which converts relative to the parent container. Positions flow from the x, y
 * and Postion setters into SetFlashPostion and then SetPostion. The scale setters rebuild
 * localScale from both cached factors, so the caches must match the Transform, which ReSetScaleX
 * and ReSetScaleY restore. The container fills the parent, root and stage links through SetParent
 * and SetRoot. An ENTER_FRAME listener starts a timer in Update that dispatches at the framerate
 * interval, and Dispose tears the object down once, even when Unity destroys it first.
 */
using UnityEngine;
using Welrotec.Core.Utils;
using Welrotec.Core.Events;
using FlashEvent = Welrotec.Core.Events.Event;
namespace Welrotec.Core.Display
{
/// <summary>
///     显示对象
/// </summary>
public class DisplayObject : EventDispatcher, IAdapte
{
    public DisplayObject()
    {


    }
	/// <summary>
	/// String-keyed bag of extra values, created lazily on the first read or write. ContainsKey
	/// reports -1 when the key is absent, so reading an unknown key returns null and writing one
	/// adds it. clearHasObjects drops the whole bag, and the next access starts an empty one.
	/// </summary>
	public object this[string key]
	{
		get
		{
			if (display_has_objects == null)
			{
				display_has_objects = new DynamicObject();
			}
			if (display_has_objects.ContainsKey(key) != -1)
			{
				return display_has_objects[key, "object"];
			}
			return null;
		}
		set
		{
			if (display_has_objects == null)
			{
				display_has_objects = new DynamicObject();
			}
			if (display_has_objects.ContainsKey(key) != -1)
			{
				display_has_objects[key, "object"] = value;
			}
			else
			{
				display_has_objects.Add(key, value);
			}
		}
	}
    public void clearHasObjects()
	{
        display_has_objects = null;
	}
    /// <summary>
    /// Counter shared by all display objects. DisplayObjectContainer.addChild pre-increments it to
    /// give each added child a new objectId, so the first id handed out is 1.
    /// </summary>
    public static int OBJECT_ID = 0;
    private int display_mc_id = 0;
    /// <summary>
    /// 获取或设置当前对象的自身Id
    /// </summary>
    public int objectId
    {
        set
        {
            display_mc_id = value;
        }

        get
        {
            return display_mc_id;
        }
    }
    /// <summary>
    /// Shifts the object to fit the screen clip. In portrait only y moves, up by clip_flash_height.
    /// In landscape x moves left by clip_flash_width, or by twice that when x minus the clip width
    /// still lies past half of Flash_Clip_width. For example, with a clip width of 40 and
    /// Flash_Clip_width of 960, x = 600 gives 560 &gt; 480 and becomes 520, while x = 300 becomes
    /// 260. The writes go through the x and y setters, so the Transform moves too.
    /// </summary>
    public void Adapte()
    {
        if (GameData.getInstance().ScreenMode == Constant.PORTRAIT)
        {
            y -= ScreenAdaptation.clip_flash_height;
        }
        else
        {
            if( (x-ScreenAdaptation.clip_flash_width)> (CoordinateSystem.Flash_Clip_width/2f))
            {
                x -= ScreenAdaptation.clip_flash_width * 2;
            }
            else 
            {
                x -= ScreenAdaptation.clip_flash_width;
            }
            
        }
       
    }
    /// <summary>
    ///     遮罩
    /// </summary>
    public SpriteMask mask
    {
        get
        {
            // The SpriteMask component is added on first access and reused afterwards.
            if (display_mc_mask == null)
            {
                display_mc_mask = gameObject.AddComponent<SpriteMask>();
            }
            return display_mc_mask;
        }
    }
    private bool display_mc_deleted = false;
    /// <summary>
    ///     获取或设置当前对象的x坐标
    /// </summary>
    public float x
    {
        set
        {
            display_mc_x = value;
            // Both axes are re-sent because SetFlashPostion converts the pair together relative to
            // the parent.
            SetFlashPostion(display_mc_x, display_mc_y);
        }

        get
        {
            return display_mc_x;
        }
    }
    /// <summary>
    ///     获取或设置当前对象的Y坐标
    /// </summary>
    public float y
    {
        set
        {
            display_mc_y = value;
            SetFlashPostion(display_mc_x, display_mc_y);
        }

        get
        {
            return display_mc_y;
        }
    }
    /// <summary>
    ///     获取或设置当前对象的Z坐标
    /// </summary>
    public float z
    {
        set
        {
            display_mc_z = value;
            // z bypasses the Flash conversion: it is written straight to the local Transform z and
            // keeps the current local x and y.
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                 transform.localPosition.y, display_mc_z);
        }

        get
        {
            return display_mc_z;
        }
    }
    /// <summary>
    ///     获取或设置当前对象的坐标
    /// </summary>
    /// <value>The postion.</value>
    public Point Postion
    {
        set
        {
            SetFlashPostion(value.x, value.y);
        }

        get
        {
            // A new Point is built on each call, so changing the returned point does not move the
            // object; assign Postion instead.
            return new Point(x, y);
        }
    }
    /// <summary>
    /// 当前显示对象在全局坐标中的X位置。
    /// </summary>
    public float worldX
    {
        get
        {
            // Reads the world Transform position and multiplies it by 100 before converting to
            // Flash stage x. hitTest divides by the same factor of 100.
            return CoordinateSystem.UnityXToFlashX(transform.position.x * 100);

        }
    }
    /// <summary>
    /// 当前显示对象在全局坐标中的Y位置。
    /// </summary>
    public float worldY
    {
        get
        {
            return CoordinateSystem.UnityYToFlashY(transform.position.y * 100);
        }
    }
	/// <summary>
	/// 当前显示对象的本地坐标在全局坐标中的位置。
	/// </summary>
	public void localToGlobal(Point point)
	{
        // Translates the point in place by this object's world offset only; rotation and scale are
        // not applied.
        point.x += worldX;
        point.y += worldY;

	}
	/// <summary>
	/// 返回某一个点在local位置x中的全局位置。
	/// </summary>
	public float localXToGlobalX(float localX)
	{
        return localX + worldX;
	}
	/// <summary>
	/// 返回某一个点在local位置y中的全局位置。
	/// </summary>
	public float localYToGlobalY(float localY)
	{
        return localY + worldY;
	}
	/// <summary>
	/// 当前显示对象的全局坐标在本地坐标中的位置。
	/// </summary>
	public void globalToLocal(Point point)
	{
        point.x -= worldX;
        point.y -= worldY;
	}
	/// <summary>
	/// 返回某一个点在全局位置x中的local位置。
	/// </summary>
	public float globalXToLocalX(float global_x)
	{
        return global_x - worldX;
	}
	/// <summary>
	/// 返回某一个点在全局位置y中的local位置。
	/// </summary>
	public float globalYToLocalY(float global_y)
	{
        return global_y - worldY;
	}
	/// <summary>
	/// 判断某一个点是否被这个显示对象的范围包含进来，只支持in组件的对象，不适用于其他组件
	/// </summary>
	public bool hitTest(Point point)
	{
        // Without a 2D collider on this GameObject nothing can be hit, so false is returned at
        // once.
        if (gameObject.collider2D == null)
            return false;

        Vector2 tmp_pos = new Vector2(point.x, point.y);
        // The Flash point is turned into Unity coordinates and divided by 100 to reach world
        // units, the inverse of the scaling in worldX and worldY.
        tmp_pos = CoordinateSystem.FlashVecToUnity(tmp_pos);
        tmp_pos = tmp_pos / 100;

       return hitPointTest(tmp_pos);
	}

    private bool hitPointTest(Vector2 v)
    {
        // A zero-direction raycast reports a collider under the point. The test passes only when
        // that reported collider is this object's own, so a different collider reported at the
        // same point makes it fail.
        RaycastHit2D rh  = Physics2D.Raycast(v, Vector2.zero);
        if (rh.collider == gameObject.collider2D)
            return true;

        return false;
    }

    /// <summary>
    ///     获取或设置当前对象的透明度,范围[0,1]
    /// </summary>
    public float alpha
    {
        set
        {
            // The getter returns the cached value; alphaTo pushes it to this object and all its
            // descendants.
            display_mc_alpha = value;
            alphaTo(gameObject, display_mc_alpha);
        }

        get
        {
            return display_mc_alpha;
        }
    }

    /// <summary>
    ///     获取或设置当前对象的颜色
    /// </summary>
    public Color color
    {
        set
        {
            // There is no getter. ColorTo also overwrites alpha without updating the cached value,
            // so alpha may then report an older number.
            ColorTo(gameObject, value);
        }
    }
    /// <summary>
    /// 获取对象的宽度(scaleX*mc的宽度)
    /// </summary>
    /// <value></value>
    public float width
    {
        get
        {
           
            // The source width must be given through SetSourceWidth first; while it is 0 the
            // getter prints an error and returns 0.
            if (display_mc_width == 0)
            {
                print("error========not set mc source width");
				return 0f;
            }
            return display_mc_width * scaleX;
        }
        set
        {
            if (display_mc_width == 0)
            {
                print("error========not set mc source width");
                return;
            }
          
            // Width is applied as a scale factor: a source width of 200 and width = 100 sets
            // scaleX to 0.5.
            scaleX = value / display_mc_width;
        }
    }

    /// <summary>
    ///     横向缩放
    /// </summary>
    /// <value>The scale x.</value>
    public float scaleX
    {
        set
        {
            display_mc_scalex = value;
            // localScale is rebuilt from both cached factors with z fixed at 1, so a cached Y that
            // differs from the Transform would overwrite the real Y scale.
            transform.localScale = new Vector3(display_mc_scalex, display_mc_scaley, 1);
        }

        get
        {
            // The getter reads the Transform, not the cache.
            return transform.localScale.x;
        }
    }

    /// <summary>
    /// 获取对象的高度(scaleY*mc的高度)
	/// </summary>
	/// <value></value>
	public float height
    {
        get
        {
            if (display_mc_height == 0)
            {
                print("error========not set mc source height");
                return 0;
            }
            return display_mc_height * scaleY;
        }
        set
        {
            if (display_mc_height == 0)
            {
                print("error========not set mc source height");
                return;
            }
            // Same rule as width: a source height of 50 and height = 100 gives scaleY 2.
            scaleY = value / display_mc_height;
        }
    }

	/// <summary>
	/// 获取或设置对象的缩放比例(scaleX=scaleY)(当赋值时，赋值的数不能为NaN)
	/// </summary>
	/// <value></value>
	public float scale
	{
		get
		{
			// When the X and Y scales differ an error is printed, but X is still returned.
			if (transform.localScale.x == transform.localScale.y)
			{
                return transform.localScale.x;
			}

			print("error========transform.localScale.x!=transform.localScale.y");
            return transform.localScale.x;
		}
		set
		{
            display_mc_scalex = display_mc_scaley = value;
            // Unlike scaleX and scaleY, this also sets the z scale to the value.
            transform.localScale = new Vector3(value,value,value);
		}
	}

	/// <summary>
	/// 纵向缩放 (当赋值时，赋值的数不能为NaN)
	/// </summary>
	/// <value>The scale y.</value>
	public float scaleY
    {
        set
        {
            display_mc_scaley = value;
            transform.localScale = new Vector3(display_mc_scalex, display_mc_scaley, 1);
        }
        get
        {
            return transform.localScale.y;
        }
    }
    /// <summary>
    /// 当前显示对象的x全局坐标中去除选项后的鼠标坐标。
    /// </summary>
    public float mouseX
    {
        get
        {
            // World mouse x minus worldX, so the result is relative to this object's world
            // position.
            return globalXToLocalX(worldMouseX);
        }
    }
    /// <summary>
    /// 当前显示对象的y全局坐标中去除选项后的鼠标坐标。
    /// </summary>
    public float mouseY
    {
        get
        {
            return globalYToLocalY(worldMouseY);
        }
    }
    /// <summary>
    /// 全局坐标中的x鼠标位置(只在系统第一帧开始后有效)
    /// </summary>
    public float worldMouseX
    {
        get
        {
            //将鼠标点击位置的屏幕坐标转成世界坐标 
            //unity 坐标 转换到 画面坐标
            return CoordinateSystem.UnityXToFlashX(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 0)));
        }
    }
    /// <summary>
    /// 全局坐标中的y鼠标位置(只在系统第一帧开始后有效)
    /// </summary>
    public float worldMouseY
    {
        get
        {
            //鼠标有周 只读y
            //将鼠标点击位置的屏幕坐标转成世界坐标 
            //unity 坐标 转换到 画面坐标
            return CoordinateSystem.UnityYToFlashY(Camera.main.ScreenToWorldPoint(new Vector3(0, Input.mousePosition.y, 0)));
        }
    }

	private DisplayObjectContainer display_mc_parent=null;
	/// <summary>
	/// 显示对象的父级对象(SetParent设置更新)
	/// </summary>
	/// <value>The parent.</value>
	public DisplayObjectContainer parent
	{
		get
		{
			return display_mc_parent;
		}
	}
	/// <summary>
	/// 显示对象场景的根节点(SetRoot设置更新)
	/// </summary>
	/// <value>The root.</value>
	public PageInterface root
	{
        set
        {
            display_mc_root = value;
        }
		get
		{
			return display_mc_root;
		}
	}
    /// <summary>
    /// 显示舞台
    /// </summary>
    /// <value>The stage.</value>
    public Stage stage
    {
        get
        {
            // A stage assigned directly wins; otherwise the root's stage is used, so a root must
            // be set when no stage was assigned.
            if (display_mc_stage != null)
                return display_mc_stage;
            return display_mc_root.stage;
        }
        set
        {
            display_mc_stage = value;
        }
    }

    /// <summary>
    /// 音效管理器
    /// </summary>
    public SoundManage Sound
    {
        get
        {
            // Sound and Music both resolve through stage and share its requirement.
            return stage.Sound;
        }
    }
    /// <summary>
    /// 音乐管理器
    /// </summary>
    public MusicManage Music
    {
        get
        {
            return stage.Music;
        }
    }

    private float display_mc_rotation = 0;
	/// <summary>
	/// 表示显示对象的旋转角度。(set support is limit)
	/// </summary>
	/// <value></value>
	public float rotation
	{
		get
		{
			return display_mc_rotation;
		}
		set
		{
            display_mc_rotation = value;
            SetFlashRotationZ();
        }
	}
	/// <summary>
	/// 当前可见性
	/// </summary>
	/// <value></value>
	private bool Enable
	{
		get
		{
			return gameObject.activeSelf;	
		}
		
		set
		{
			// Deactivating the GameObject also stops Unity calling Update, so a hidden object
			// stops dispatching ENTER_FRAME.
			gameObject.SetActive(value);
		}
	}

	/// <summary>
	///     是否显示对象
	/// </summary>
	public bool visible
	{
		set 
        {
			// The active state and the collider are switched together, and only when the active
			// state actually changes. A collider disabled separately on a visible object is left
			// alone by visible = true.
			if (value)  
            {
				if (Enable == false) 
                {
					Enable = true;
					colliderEnable = true;
				}


			}
            else  
            {
				if (Enable == true) 
                {
					Enable = false;
					colliderEnable = false;
				}
			}
		}
		
		get
		{
			return Enable;
		}
	}
    /// <summary>
    /// 对象是否已经删除
    /// </summary>
    /// <value><c>true</c> if this instance is removed; otherwise, <c>false</c>.</value>
    public bool deleted
    {
        get
        {
            return display_mc_deleted;
        }
    }

    private bool display_mc_runing = false;
    /// <summary>
	/// 是否进入EnterFrame
    /// </summary>
    /// <value><c>true</c> if this instance is frame runing; otherwise, <c>false</c>.</value>
    public bool isFrameRunning
    {
        get
        {
            return display_mc_runing;
        }
    }

    /// <summary>
    /// Seconds between ENTER_FRAME dispatches; 1/50 = 0.02 s matches the default framerate of 50.
    /// </summary>
    private float display_mc_speed = 1f / 50;
    private float display_mc_alpha = 1f;
    private float display_mc_scalex = 1f;
    private float display_mc_scaley = 1f;
    private int display_mc_framerate = 50;
    
	/// <summary>
	///     zhen lv 
	/// </summary>
	/// <value>The framerate.</value>
	public int framerate
	{
		set
		{
			// Setting framerate recomputes the interval, e.g. 25 gives 0.04 s. framespeed sets the
			// interval directly without updating framerate, so the two can disagree.
			if (display_mc_framerate != value)
			{
				display_mc_framerate = value;
                display_mc_speed = 1f / display_mc_framerate;
			}
		}

		get
		{
            return display_mc_framerate;
		}
	}
	public float framespeed
	{
		set
		{
            display_mc_speed = value;
		}

		get
		{
            return display_mc_speed;
		}
	}
	private void Update()
	{
		// The timer runs only while an ENTER_FRAME listener is registered.
		if (display_mc_runing)
		{
			DoMcEnterEvent();
		}
	}
    private float display_mc_lastTime = 0;
	private void DoMcEnterEvent()
	{
        // A last time of 0 marks the timer as not started. The first call only records the current
        // time, so the first dispatch comes one interval later.
        if (display_mc_lastTime == 0)
        {
            display_mc_lastTime = Time.time;
        }
        float tmp_time = Time.time;
        if ((tmp_time - display_mc_lastTime) >= display_mc_speed)
        {
            // The last time jumps to the current time instead of advancing by the interval, so at
            // most one event goes out per Unity frame and lag is not made up. With a 0.04 s
            // interval and Updates about 0.0167 s apart, an event goes out roughly every third
            // frame.
            display_mc_lastTime = tmp_time;
            dispatch(FlashEvent.ENTER_FRAME);
        }
	}

    /// <summary>
    ///     添加事件侦听器
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="handler">Handler.</param>
    public void addEventListener(string eventName, EventHandlerFunction handler)
    {
        // Adding an ENTER_FRAME listener starts the timer and resets its start time; both branches
        // register the handler with the base dispatcher.
        if (eventName == FlashEvent.ENTER_FRAME)
        {
            if (display_mc_runing == false)
            {
                display_mc_lastTime = 0;
                display_mc_runing = true;
            }
            base.addEventListener(eventName, handler);
        }
        else
        {
            base.addEventListener(eventName, handler);
        }

    }
    /// <summary>
    ///     添加事件侦听器
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="handler">Handler.</param>
    public void addEventListener(string eventName, DataEventHandlerFunction handler)
    {

        // Same timer start as the overload above, for data handlers.
        if (eventName == FlashEvent.ENTER_FRAME)
        {
            if (display_mc_runing == false)
            {
                display_mc_lastTime = 0;
                display_mc_runing = true;
            }
            base.addEventListener(eventName, handler);
        }
        else
        {
            base.addEventListener(eventName, handler);
        }

    }

    /// <summary>
    ///     移除事件监听器。
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="handler">Handler.</param>
    public void removeEventListener(string eventName, EventHandlerFunction handler)
    {
        base.removeEventListener(eventName, handler);
        if (eventName == FlashEvent.ENTER_FRAME)
        {
            // The timer stays on only while some ENTER_FRAME listener remains after the removal.
            display_mc_runing = hasEventListener(eventName);
        }

    }
    /// <summary>
    ///     移除事件监听器。
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="handler">Handler.</param>
    public void removeEventListener(string eventName, DataEventHandlerFunction handler)
    {
        base.removeEventListener(eventName, handler);
        if (eventName == FlashEvent.ENTER_FRAME)
        {
            display_mc_runing = hasEventListener(eventName);
        }
    }

    /// <summary>
    /// 清空所有时间侦听
    /// </summary>
    public void clearEvents()
    {
        // Stops the timer before the base class drops every listener.
        display_mc_runing = false;
        base.clearEvents();
    }

   

    /// <summary>
    /// 更新父对象容器 GameObject 坐标系是以Transform的一个点为住点 Flash是以当前对象左上角的点为主点 GameObject使用修改FlashPostion
    /// </summary>
    public void ReSetPostion(bool reset = true)
	{
        // With reset, the cached Flash position is re-applied under the current parent, so the
        // Flash coordinates are kept. Without it, the current Unity local position is read,
        // multiplied by 100 and converted back into Flash coordinates relative to the parent, so
        // the Transform position is kept instead.
        if (reset)
        {
            SetFlashPostion(display_mc_x, display_mc_y);
        }
        else
        {
            display_mc_x = CoordinateSystem.UnityXToFlashX(parent, transform.localPosition.x * 100);
            display_mc_y = CoordinateSystem.UnityYToFlashY(parent, transform.localPosition.y * 100);

        }
	}
	/// <summary>
	/// 更新X缩放
	/// </summary>
	public void ReSetScaleX()
	{
        // Copies the Transform scale into the cache used by the scale setters; needed after the
        // Transform was changed outside those setters.
        display_mc_scalex = transform.localScale.x;

	}
	/// <summary>
	/// 更新Y缩放
	/// </summary>
	public void ReSetScaleY()
	{
        display_mc_scaley = transform.localScale.y;
	}
    /// <summary>
    /// 设置flash 坐标 并且将换算成unity坐标
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public void SetFlashPostion(float x, float y)
    {
        display_mc_x = x;
        display_mc_y = y;
        // The conversion is relative to parent, so the parent must be linked first; addChild calls
        // SetParent before ReSetPostion.
        SetPostion(CoordinateSystem.FlashXToUnityX(parent, x), CoordinateSystem.FlashYToUnityY(parent, y));
    }
    /// <summary>
    /// 直接设置unity坐标值
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public void SetPostion(float x, float y)
    {
        // Writes Unity local coordinates after passing them through getRealPos, keeping the
        // current local z.
        transform.localPosition = new Vector3(CoordinateSystem.getRealPos(x), CoordinateSystem.getRealPos(y), transform.localPosition.z);
    }

    /// <summary>
    /// 设置资源宽度
    /// </summary>
    /// <param name="tmp_width">Tmp width.</param>
    public void SetSourceWidth(float tmp_width)
    {
        display_mc_width = tmp_width;
    }
    /// <summary>
    /// 设置资源高度
    /// </summary>
    /// <param name="tmp_height">Tmp height.</param>
    public void SetSourceHeight(float tmp_height)
    {
        display_mc_height = tmp_height;
    }
    /// <summary>
    /// 碰撞器可用性
    /// </summary>
    /// <value><c>true</c> if collider2D enable; otherwise, <c>false</c>.</value>
    internal bool colliderEnable
    {
        get
        {
            // A 2D collider takes precedence over a 3D one. With no collider the getter reports
            // true and the setter does nothing.
            if (gameObject.collider2D != null)
                return gameObject.collider2D.enabled;
            else if (gameObject.collider != null)
                return gameObject.collider.enabled;
            return true;

        }
        set
        {
            if (gameObject.collider2D != null)
                gameObject.collider2D.enabled = value;
            else if (gameObject.collider != null)
                gameObject.collider.enabled = value;

        }
    }
    /// <summary>
    /// 渲染层排序
    /// </summary>
    /// <param name="layerName">Layer name.</param>
    public void rendererLayer(string layerName, int layerId = 0)
    {
        // Nothing happens on an object without a renderer; layerId becomes the sorting order
        // within the layer.
        if (gameObject.renderer)
        {
            gameObject.renderer.sortingLayerName = layerName;
            gameObject.renderer.sortingOrder = layerId;

        }


    }
    internal void SetParent(DisplayObjectContainer Parent)
    {
        // The parent link is set before the event is dispatched, so listeners see the new parent.
        // Removal (null) hides the object and disables its collider; attaching shows it again.
        display_mc_parent = Parent;
        if (Parent == null)
        {
            visible = false;
            dispatchEvent(FlashEvent.REMOVED_FROM_STAGE);
        } 
        else 
        {
            if (!visible)
                visible = true;
            dispatchEvent(FlashEvent.ADDED_TO_STAGE);
        }
    }
    internal void SetRoot(PageInterface Root)
    {
        display_mc_root = Root;
        // The root's stage is adopted only when no stage is set yet and the root has one; a stage
        // already assigned is kept.
        if (display_mc_stage == null)
        {
            if (display_mc_root.stage != null)
            {
                display_mc_stage = display_mc_root.stage;
            }
        }
    }
    private void SetFlashRotationZ()
    {
        // NaN is skipped with a message. The angle is negated because Flash rotation turns
        // clockwise while a positive Unity z rotation turns counterclockwise. It is written to
        // world eulerAngles, with X and Y reset to 0.
        if (!float.IsNaN(display_mc_rotation))
        {
            transform.eulerAngles = new Vector3(0, 0, -display_mc_rotation);
        }
        else
        {
            print("is Nan============" + display_mc_rotation);
        }
    }

	/// <summary>
	/// 设置 子类alpha
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="a">The alpha component.</param>
	private void alphaTo(GameObject target, float a)
	{
        // Children are handled first, recursively, so the whole subtree gets the alpha.
        foreach (Transform child in target.transform)
        {
            alphaTo(child.gameObject, a);
        }
		
		if (target.renderer)
		{
			// Reading renderer.materials gives this renderer its own material instances. Each
			// material gets the alpha written to _TintColor if present, else to _Color, else to
			// its main color, keeping RGB. With no materials, the single material is used.
			int count = target.gameObject.renderer.materials.Length;
			if (count > 0)
			{
				for (int i = 0; i < count; i++)
				{
					if (target.gameObject.renderer.materials[i].HasProperty("_TintColor"))
					{
						Color tint = target.gameObject.renderer.materials[i].GetColor("_TintColor");
						target.gameObject.renderer.materials[i].SetColor("_TintColor", new Color(tint.r, tint.g, tint.b, a));

					}
					else if (target.gameObject.renderer.materials[i].HasProperty("_Color"))
					{
						Color tint = target.gameObject.renderer.materials[i].GetColor("_Color");
						target.gameObject.renderer.materials[i].SetColor("_Color", new Color(tint.r, tint.g, tint.b, a));

					}
					else
					{
						Color tint = target.gameObject.renderer.materials[i].color;
						target.gameObject.renderer.materials[i].color = new Color(tint.r, tint.g, tint.b, a);

					}
				}
			}
			else
			{               
				Color tint = target.gameObject.renderer.material.color;
				target.gameObject.renderer.material.color = new Color(tint.r, tint.g, tint.b, a);
			}
		}
	}
    /// <summary>
    ///     设置 子类色彩
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="TmpColor">The color.</param>
    private void ColorTo(GameObject target, Color TmpColor)
    {
        // Same traversal and property order as alphaTo, but the whole color, including alpha, is
        // replaced.
        foreach (Transform child in target.transform)
        {
            ColorTo(child.gameObject, TmpColor);
        }
        if (target.renderer)
        {
            int count = target.gameObject.renderer.materials.Length;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (target.gameObject.renderer.materials[i].HasProperty("_TintColor"))
                    {
                        target.gameObject.renderer.materials[i].SetColor("_TintColor", TmpColor);

                    }
                    else if (target.gameObject.renderer.materials[i].HasProperty("_Color"))
                    {
                        target.gameObject.renderer.materials[i].SetColor("_Color", TmpColor);

                    }
                    else
                    {
                        target.gameObject.renderer.materials[i].color = TmpColor;

                    }
                }
            }
            else
            {
                target.gameObject.renderer.material.color = TmpColor;
            }
        }
    }
    #region //Dispose Remove Delete

    public void Dispose()
	{
		// The deleted flag makes teardown run once, even when it is reached again through
		// OnDestroy.
		if (!display_mc_deleted)
        {
            if (!gameObject)
            {
                print("========================");
            }
            if (display_mc_parent != null)
            {
                // The parent's removeChild clears the parent link and dispatches
                // REMOVED_FROM_STAGE before REMOVED is sent below.
                display_mc_parent.removeChild(this);//爷爷 找爸爸 删除
            }          
            // REMOVED is dispatched before clearEvents, so listeners still receive it.
            dispatchEvent(FlashEvent.REMOVED);
			// The flag is set before Destroy, so the OnDestroy that Destroy triggers does not run
			// Dispose again.
			display_mc_deleted = true;
            display_mc_root = null;
            display_mc_stage = null;
            display_mc_parent = null;
			clearHasObjects ();
            clearEvents();
			base.Dispose ();

            Destroy(gameObject);
            Destroy(this);
        }
	}
    /// <summary>
    /// Handles a GameObject destroyed directly through Unity, so links, listeners and the parent's
    /// child list are still cleaned up.
    /// </summary>
    void OnDestroy()
    {
        if (!display_mc_deleted)
        {
            Dispose();
        }
    }
    #endregion
	private DynamicObject display_has_objects = null;
    private SpriteMask display_mc_mask = null;
    /// <summary>
    /// 显示对象场景的根节点(SetRoot设置更新)
    /// </summary>
    private PageInterface display_mc_root = null;
    /// <summary>
    /// 显示舞台
    /// </summary>
    private Stage display_mc_stage = null;

    private float display_mc_x = 0;
    private float display_mc_y = 0;
    private float display_mc_z = 0;
    /// <summary>
    /// Source size in Flash units for width and height; 0 means unset until SetSourceWidth or
    /// SetSourceHeight is called.
    /// </summary>
    private float display_mc_width = 0;
    private float display_mc_height = 0;

    public enum GraphicsLineType
    {
        graphicscolorLine = 0,		//1绘制颜色线(绘制方向 左-右)
        graphicsbitmapLine,	//2绘制素材图片 idle位图下标
        graphicsshaderLine
    }
};

}
