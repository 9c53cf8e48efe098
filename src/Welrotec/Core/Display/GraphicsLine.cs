/*
 * Draws one straight segment between two points with its own LineRenderer, which lets Graphics in
 * group mode draw, clear and reuse each segment on its own. lineStyle builds the renderer and
 * applies width, colour and sorting; DrawLine replaces the segment's two points; clear empties it
 * without destroying anything.
 */
using System;
using UnityEngine;
using Welrotec.Core.Utils;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// 高级图形绘制中的基本线条
	/// </summary>
	public class GraphicsLine : DisplayObject
	{
		private LineRenderer lineRenderer;//绘制图形
		public LineRenderer lineRenderer_link;//关联bitmap的线条，为了改变线条宽度 比如在粒子之类的下方表现
		private float linethickness;
		private Color linecolor;
		private int linesortingorder;
		private string linesortinglayername = string.Empty;
		private DisplayObject.GraphicsLineType lineType = DisplayObject.GraphicsLineType.graphicsbitmapLine;
		public GraphicsLine ()
		{
		
		}
		//创建用于绘图的lineRenderer
		private void CreateLineRenderer ()
		{
			// The renderer is built once, and its type is chosen at that first creation.
			if (lineRenderer == null) {
				//根据不同的类型定义不同绘制
				if (lineType == DisplayObject.GraphicsLineType.graphicsbitmapLine) {
					lineRenderer = UnityEngine.Object.Instantiate (lineRenderer_link) as LineRenderer;
					lineRenderer.transform.parent = this.transform;
				} else if (lineType == DisplayObject.GraphicsLineType.graphicsshaderLine) {
					lineRenderer = this.gameObject.AddComponent<LineRenderer> ();
					lineRenderer.material = new Material (Shader.Find ("Particles/Additive"));
				}
				//使用localposition 很奇怪不知道为什么不用local相反position会变成自己的2倍
				lineRenderer.useWorldSpace = false;
			}

			// Width, colour and sorting are applied on every call, so restyling updates the existing
			// renderer.
			if (!linesortinglayername.Equals (string.Empty)) {
				lineRenderer.renderer.sortingLayerName = linesortinglayername;
				lineRenderer.renderer.sortingOrder = linesortingorder;
			}
			lineRenderer.SetWidth (linethickness, linethickness);
			lineRenderer.SetColors (linecolor, linecolor);
		}
		public void lineStyle (Color color, DisplayObject.GraphicsLineType glineType, float thickness = 0.02f, string sortName = "", int sortId = 0)
		{
			linethickness = thickness;
			lineType = glineType;
			linecolor = color;
			linesortinglayername = sortName;
			linesortingorder = sortId;
			CreateLineRenderer ();
		}
		public void DrawLine (Vector3 beginPoint, Vector3 endPoint)
		{
			// A segment drawn before any lineStyle call gets white colour, 0.02 thickness and no
			// sorting layer.
			if (lineRenderer == null) {
				lineStyle (Color.white, lineType, 0.02f, string.Empty, 0);
			}
			// Always exactly two vertices, so each call replaces the previous segment rather than
			// extending it.
			lineRenderer.SetVertexCount (2);
			lineRenderer.SetPosition (0, beginPoint);
			lineRenderer.SetPosition (1, endPoint);
		}
		//清除绘制
		public void clear ()
		{
			// The renderer must already exist, created by lineStyle or DrawLine.
			lineRenderer.SetVertexCount (0);
		}
		public new void Dispose ()
		{
			if (lineRenderer != null) {
				// For the bitmap type the renderer sits on its own instantiated object, which is
				// destroyed along with this one.
				UnityEngine.Object.Destroy (lineRenderer.gameObject);
			}
			base.Dispose ();
			UnityEngine.Object.Destroy (this.gameObject);
		}
		private void OnDestroy ()
		{
			if (!this.deleted)
				Dispose ();
		}
	}
}
