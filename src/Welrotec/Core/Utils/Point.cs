using System;
using UnityEngine;

namespace Welrotec.Core.Utils
{
	public class Point
	{
		/// A Point represents a location in a two-dimensional coordinate system, where x represents the horizontal
		//  axis and Y represents the vertical axis

		public Point ()
		{
			_x = 0;
			_y = 0;

		}

		public Point (float x, float y)
		{
			_x = x;
			_y = y;

		}

		public Point (Point P)
		{
			_x = P.x;
			_y = P.y;
		}

		private float _x;
		/// <summary>
		/// x homogeneous coordinate
		/// </summary>
		/// <returns>
		/// The x value
		/// </returns>
		public float x {
			get { return _x; }
			set { _x = value; }
		}
		private float _y;
		/// <summary>
		/// y homogeneous coordinate
		/// </summary>
		/// <returns>
		/// The y value
		/// </returns>
		public float y {
			get { return _y; }
			set { _y = value; }
		}
		/// <summary>
		/// get the distance between the point and the origin
		/// </summary>
		/// <returns>
		/// length
		/// </returns>
		public float length {
			get { return Mathf.Sqrt (_y * _y + _x * _x); }
		}

		public bool equals (Point toCompare)
		{ 
			if ((toCompare.x == x) && (toCompare.y == y))
				return true;
			return false;
		}

		public void normalize (float thickness)
		{ 
			float _l = thickness / length;
			x = x * _l;
			y = y * _l;
		}

		public float normalize ()
		{ 
			float l = length;
			x /= l;
			y /= l;
			return l;
		}

		public void offset (float dx, float dy)
		{ 
			x = x + dx;
			y = y + dy;
		}

		public void set_zero ()
		{ 
			x = 0;
			y = 0;
		}

		public void set (float x, float y)
		{ 
			this.x = x;
			this.y = y;
		}

		public void neg ()
		{ 
			x = -x;
			y = -y;
		}

		public void mul (float s)
		{ 
			x *= s;
			y *= s;
		}

		public static int cmpPoints (Point l, Point r)
		{ 
			float tmp = l.y - r.y;
			if (tmp == 0)
				tmp = l.x - r.x;
			if (tmp < 0)
				return -1;
			if (tmp > 0)
				return 1;
			return 0;
		}

		public static Point middle (Point a, Point b)
		{ 
			return new Point ((a.x + b.x) / 2.0f, (a.y + b.y) / 2.0f);
		}

		public static Point polar (float len, float angle)
		{ 
			float fRad = (float)Math.PI * 2 * (angle / 360.0f);
			return new Point (Mathf.Cos (fRad) * len, Mathf.Sin (fRad) * len);
		}

		public Point add (Point v)
		{
			return new Point (x + v.x, y + v.y);
		}
		
		public Point subtract (Point v)
		{
			return new Point (x - v.x, y - v.y);
		}

		public static float distance (Point pt1, Point pt2)
		{
			return Mathf.Sqrt ((pt2.y - pt1.y) * (pt2.y - pt1.y) + (pt2.x - pt1.x) * (pt2.x - pt1.x));
		}
		/**
         * Interpolate with a point.which distance from the first point is a value f in 0.0-1.0
         */
		public static Point interpolate (Point pt1, Point pt2, float f)
		{
			return new Point (pt1.x + (pt2.x - pt1.x) * (1.0f - f), pt1.y + (pt2.y - pt1.y) * (1.0f - f));
		}

		public Point clone ()
		{
			return new Point (x, y);
		}

		public static Point operator + (Point lhs, Point rhs) { 
			Point ret = new Point (lhs);
			ret.x += rhs.x;
			ret.y += rhs.y;
			
			return ret;
		}
	}

}
