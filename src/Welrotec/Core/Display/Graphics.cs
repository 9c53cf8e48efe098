/*
 * Draws Flash-style vector paths on a Unity scene object, converting Flash pixel coordinates to
 * Unity units before use. In the default mode every lineTo appends a vertex to one shared
 * LineRenderer. With GroupGraphics on, each lineTo instead draws a separate two-point GraphicsLine
 * from the previous point, and clear hands those segments back to a pool for reuse. BeginFill
 * builds a triangle mesh from a point list, and drawCircle traces a circle through repeated lineTo
 * calls. Call lineStyle first so the style fields, and in the default mode the renderer, are set
 * before points are added.
 */
using System;
using System.Collections;
using Welrotec.Core.Utils;
using UnityEngine;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// 高级图形绘制
	/// </summary>
	public class Graphics : DisplayObjectContainer
	{
		/// <summary>
		/// Shared renderer for the default, ungrouped mode; CreatRenderer builds it lazily.
		/// </summary>
		private LineRenderer lineRenderer;//绘制图形
		/// <summary>
		/// Template copied for bitmap-style lines; each copy gets its own width and colour.
		/// </summary>
		public LineRenderer lineRenderer_link;//关联bitmap的线条，为了改变线条宽度 比如在粒子之类的下方表现
		/// <summary>
		/// Template instantiated by DrawGraphicsLine for every grouped segment.
		/// </summary>
		public GraphicsLine GraphicsLine_link;
		/// <summary>
		/// Template instantiated by BeginFill; it must carry a MeshFilter.
		/// </summary>
		public GameObject EmptyQuat_Link;//用来填充路径面积的
		private GameObject FaceObject;
		private int linesortingorder = 0;
		/// <summary>
		/// Number of vertices in lineRenderer; lineTo adds one each call and clear sets it back to
		/// zero.
		/// </summary>
		private int lineCount = 0;
		private DisplayObject.GraphicsLineType lineType = DisplayObject.GraphicsLineType.graphicsbitmapLine;
		private float linethickness = 0.02f;
		private Color linecolor = Color.white;
		private string linesortinglayername = string.Empty;
		private bool _groupGraphics = false;
		/// <summary>
		/// Segments drawn in group mode since the last clear.
		/// </summary>
		private Welrotec.Core.Utils.Array GroupLineArrs = new Welrotec.Core.Utils.Array (0, 0, null);
		/// <summary>
		/// Cleared segments kept for reuse, so repeated clear and redraw cycles do not instantiate
		/// new objects each time.
		/// </summary>
		private Welrotec.Core.Utils.Array GroupLinePool = new Welrotec.Core.Utils.Array (0, 0, null);
		/// <summary>
		/// Previous point in group mode; the next lineTo draws from here, and GroupBeginIsZero
		/// marks that no previous point exists yet.
		/// </summary>
		private Vector3 GroupBeginPostion = Vector3.zero;
		private bool GroupBeginIsZero = true;
		public Graphics ()
		{
		}
		//增加分组绘制
		public Boolean GroupGraphics
		{
			get
			{return this._groupGraphics;}
			set
			{this._groupGraphics=value;}
		}
		//创建绘制器
		private void CreatRenderer ()
		{
			// The renderer is built only once and its type is fixed then; later calls only refresh
			// width and colour, so a new lineStyle restyles the existing line.
			if (lineRenderer == null) {
				if (lineType == DisplayObject.GraphicsLineType.graphicsbitmapLine)//bitmapline 为图片样式的线条
				{
					lineRenderer = UnityEngine.Object.Instantiate (lineRenderer_link) as LineRenderer;
				} else if (lineType == DisplayObject.GraphicsLineType.graphicsshaderLine)//shaderline 为有光效的线条
				{
					lineRenderer = this.gameObject.AddComponent<LineRenderer> ();
					lineRenderer.material = new Material (Shader.Find ("Particles/Additive"));
				}
				// Parenting and local space make the drawn points move with this object.
				lineRenderer.transform.parent = this.transform;
				lineRenderer.useWorldSpace = false;
				// Sorting is applied only when a layer name was given; otherwise the renderer
				// keeps its defaults.
				if (!linesortinglayername.Equals (string.Empty)) {
					lineRenderer.renderer.sortingLayerName = linesortinglayername;
					lineRenderer.renderer.sortingOrder = linesortingorder;
				}
			}
			lineRenderer.SetWidth (linethickness, linethickness);
			lineRenderer.SetColors (linecolor, linecolor);
		}
		//创建填色的东西
		private void CreatFaceRenderer ()
		{

		}
		//获取图形线条
		private GraphicsLine GetGraphicsLineFromPool()
		{
			// Returns null when the pool is empty, which tells lineTo to instantiate a new
			// segment.
			if(GroupLinePool.Count > 0)
			{
				return GroupLinePool.pop() as GraphicsLine;
			}
			return null;
		}
		//添加图形线条
		private void AddGraphicsLineToPool(GraphicsLine LineObject)
		{
			// The duplicate check keeps one segment from being handed out twice.
			if(!GroupLinePool.Contains(LineObject))
			{
				GroupLinePool.Add (LineObject);
			}
		}
		//绘制图形
		public GraphicsLine DrawGraphicsLine ()
		{
			// Each segment becomes a child of this container and takes the current style fields,
			// so segments created after a lineStyle call use the new style.
			GraphicsLine GraphicsLineObject = UnityEngine.Object.Instantiate (GraphicsLine_link) as	GraphicsLine;
			this.addChild(GraphicsLineObject);
			GraphicsLineObject.lineStyle(linecolor,lineType,linethickness,linesortinglayername,linesortingorder);
			return GraphicsLineObject;
		}
		public void LineSort (string sortName = "", int sortId = 0)
		{
			linesortinglayername = sortName;
			linesortingorder = sortId;
		}
		//开始绘制图形
		public new void lineStyle (Color color,DisplayObject.GraphicsLineType glineType, float thickness = 0.05f, float alpha = 1f, string sortName = "", int sortId = 0)
		{
			linethickness = thickness;
			lineType = glineType;
			linecolor = color;
			// The alpha argument replaces whatever alpha the color argument carried.
			linecolor.a = alpha;
			linesortinglayername = sortName;
			linesortingorder = sortId;
			// In group mode only the fields are stored; each segment gets the style later through
			// DrawGraphicsLine.
			if (GroupGraphics == false)
			{
			CreatRenderer ();
			}
		}
		//enterstyle 为路径有几个点 填充什么图片 这个点按照顺时针方向依次是什么
		public void BeginFill(ArrayList PosArr,Boolean WorldAxes = true,Boolean UnityAxes = false)
		{
			// Fewer than three points cannot form a triangle, so nothing is built.
			if( PosArr.Count < 3 )
			{
				Debug.Log("point number must max than 3");
				return;
			}
			Vector3 []vertices = new Vector3[PosArr.Count];
			for(int i=0;i<PosArr.Count;i++)
			{
				float xx = (PosArr[i] as Point).x;
				float yy = (PosArr[i] as Point).y;
				// Same conversion as lineTo: local points first go through this object's global
				// transform, then anything not already in Unity units is converted from Flash
				// pixels and divided by 100.
				if( !WorldAxes && !UnityAxes )  //世界坐标
				{ 
					xx = localXToGlobalX(xx); 
					yy = localYToGlobalY(yy);
				}
				if( !UnityAxes)        //像素点
				{
					xx = CoordinateSystem.FlashXToUnityX(xx)/100f;
					yy = CoordinateSystem.FlashYToUnityY(yy)/100f;
				}
				vertices[i] = new Vector3(xx,yy,0f);
			}
			// Triangulates as a zigzag strip that walks start up and end down alternately,
			// assuming the points run in order around the outline. Five points 0..4 give (0,1,4),
			// (1,3,4), (1,2,3).
			int tri_num = vertices.Length-2;//三角形数目
			int []tri = new int[tri_num*3];
			int start = 0;
			int end = vertices.Length-1;
			for(int i=1;i<=tri_num;i++)
			{
				if(i%2==1)//奇数
				{
					tri[3*i-3] = start++;
					tri[3*i-2] = start;
					tri[3*i-1] = end;
				}
				else
				{
					tri[3*i-1] = end--;
					tri[3*i-2] = end;
					tri[3*i-3] = start;
				}
			}
			// Every call instantiates a new fill object; FaceObject keeps only the latest one.
			FaceObject = UnityEngine.Object.Instantiate(EmptyQuat_Link) as GameObject;
			FaceObject.transform.parent = this.transform;
			MeshFilter meshFilter = FaceObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
			Mesh mesh = meshFilter.mesh;
			mesh.vertices = vertices;
			mesh.triangles = tri;
		}
		//使用lineTo来添加点 为了解决绘制速度过慢的问题 这里添加一个group的东西将一次绘制的图形全部绘制进来
		//flash坐标除以100为unity坐标
		public new void lineTo(float PosX, float PosY,Boolean WorldAxes = true,Boolean UnityAxes = false)
		{
			//这里转换坐标系
			if( !WorldAxes && !UnityAxes )           
			{ 
				PosX = localXToGlobalX(PosX); 
				PosY = localYToGlobalY(PosY);
			}
			if( !UnityAxes)
			{
				PosX = CoordinateSystem.FlashXToUnityX(PosX)/100f;
				PosY = CoordinateSystem.FlashYToUnityY(PosY)/100f;
			}
			if (GroupGraphics == false)
			{
			if(lineRenderer == null)
			{
				CreatRenderer();
			}
			Vector3 linepos = new Vector3(PosX,PosY,-1f);
			lineCount++;
			lineRenderer.SetVertexCount(lineCount);
			lineRenderer.SetPosition(lineCount-1, linepos);
			}
			else
			{
			// The first point of a group only sets the start; no segment is drawn until a second
			// point arrives.
			if (GroupBeginIsZero == true)
			{
				GroupBeginIsZero = false;
				GroupBeginPostion = new Vector3(PosX,PosY,-1f);
			}
			else
			{
				Vector3 CurPos = new Vector3(PosX,PosY,-1f);
				GraphicsLine CurLine = GetGraphicsLineFromPool();
				if (CurLine == null)
				{
					CurLine = DrawGraphicsLine();//绘制图形
				}
				CurLine.DrawLine(GroupBeginPostion,CurPos);
				if(!GroupLineArrs.Contains(CurLine))
				{
					GroupLineArrs.Add(CurLine);
				}
				// The end point becomes the next start, so consecutive lineTo calls join into one
				// polyline.
				GroupBeginPostion = CurPos;
				CurPos = Vector3.zero;
			}
			}	
		}
		//清除绘制
		public new void clear()
		{
			if (GroupGraphics == false)
			{
			lineCount = 0;
			if (lineRenderer != null)
			{
				lineRenderer.SetVertexCount(lineCount);
			}
			}
			else
			{
			// Resetting the start means the next lineTo begins a new path instead of joining the
			// old one.
			GroupBeginIsZero = true;
			GroupBeginPostion = Vector3.zero;
			for(int i=0; i < GroupLineArrs.Count; i++)
			{
				GraphicsLine Gline = GroupLineArrs[i] as GraphicsLine;
				Gline.clear();
				// Segments are emptied and pooled rather than destroyed, and stay children of this
				// object.
				AddGraphicsLineToPool(Gline);
			}
			GroupLineArrs = new Welrotec.Core.Utils.Array(0, 0, null);
			}
		}
		//单独绘制几何图形 主要是考虑到单元格的昆虫定制
		public void drawCircle(float x, float y, float radius,Boolean UnityAxes = false)
		{
			//考虑配置文件以后以像素点为单位
			if( !UnityAxes)        //像素点
			{
				x = CoordinateSystem.FlashXToUnityX(x)/100f;
				y = CoordinateSystem.FlashYToUnityY(y)/100f;
                radius = radius / 100f;
			}
			// With a 0.1 radian step the loop visits angles 0 to 6.2, which is 63 points, and the
			// closing call adds the point at angle 0 again: 64 lineTo calls, or 63 segments in
			// group mode.
			float step = 0.1f;
			float i = 0f;
			while(i < 2*Mathf.PI)//一周
			{
				// UnityAxes is passed as true because the centre and radius were already converted
				// above.
				lineTo(x + radius * Mathf.Cos(i),y +radius * Mathf.Sin(i),true,true);
				i+=step;
			}
			lineTo(x + radius * Mathf.Cos(0f),y +radius * Mathf.Sin(0f),true,true);
		}
		public new void Dispose()
		{
			int i=0;
			//增加资源的释放
			for(i=0; i < GroupLineArrs.Count; i++)
			{
				GraphicsLine Gline = GroupLineArrs[i] as GraphicsLine;
				if (Gline != null)
					Gline.Dispose ();
			}		
			// Both active and pooled segments are disposed before the lists are dropped.
			for(i=0; i < GroupLinePool.Count; i++)
			{
				GraphicsLine Gline = GroupLinePool[i] as GraphicsLine;
				if (Gline != null)
					Gline.Dispose ();
			}	
			GroupLinePool = null;
			GroupLineArrs = null;
			base.Dispose ();
			UnityEngine.Object.Destroy(this.gameObject);				
		}			
		private void OnDestroy()
		{
			// Calls Dispose only when deleted is not yet set, so an explicit Dispose followed by
			// Unity's destroy does not repeat the cleanup.
			if (!this.deleted)
				Dispose();
		}		
	}
}
