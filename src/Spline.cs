/*
 * One-dimensional cubic Hermite spline through three values. Each key is a two-slot list holding a
 * value and a tangent. Calculate fills in the tangents, and getPoint spreads t in [0,1] evenly
 * over the segments between keys. The constructor always calls Calculate(false), so the cycled
 * branch is not used here.
 */
using UnityEngine;
using System.Collections;

public class Spline {
	private ArrayList keys;
	public Spline(float p1,float p2,float p3)
	{
		InitSpline(p1,p2,p3);
	}
	
	public void InitSpline(float p1,float p2,float p3)
	{
		keys = new ArrayList();
		addKey(p1);
		addKey(p2);
		addKey(p3);
		
		Calculate(false);
	}
	
	private void addKey(float key)
	{
		// Slot 0 is the value and slot 1 the tangent. The tangent starts as a copy of the value
		// until Calculate overwrites it.
		ArrayList arr = new ArrayList();
		arr.Add(key);
		arr.Add(key);
		keys.Add(arr);
	}
	
	private void Calculate(bool cycled)
	{
		if(cycled)
		{
			keys.Add(keys[0]);
		}
		float a, b, c;
		if (cycled)
		{
			a = Get2Keys(0,0) - Get2Keys(keys.Count-2,0);
			b = Get2Keys(1,0) -Get2Keys(0,0);
			c = b - a;
			Set2Keys(0,1,a + 0.5f * c);
			Set2Keys(keys.Count-1,1,Get2Keys(0,1));
		}
		else if(keys.Count > 1)
		{
			// End tangents are one-sided differences. Keys 0, 10, 30 give a start tangent of 10
			// and an end tangent of 20.
			Set2Keys(0,1,Get2Keys(1,0) - Get2Keys(0,0));
			Set2Keys(keys.Count-1,1,Get2Keys(keys.Count-1,0) - Get2Keys(keys.Count-2,0));
		}
 

		// Each interior tangent is a + (b - a)/2, the mean of its neighbouring differences. For 0,
		// 10, 30 that is 10 + 0.5 * 10 = 15.
		for (int i = 1; i < keys.Count-1; i++)
		{
			a = Get2Keys(i,0) -Get2Keys(i-1,0);
			b = Get2Keys(i+1,0) - Get2Keys(i,0);
			c = b - a;
			Set2Keys(i,1,a + 0.5f * c);
		}
	}

  
	private float getSectors()
    {
        return (float)(keys.Count-1);
    }

    //获得当前路线点t点坐标
    public float getPoint(float t)
    {
        // With three keys the step is 0.5. t = 0.75 gives segment 1 with local t 0.5, and t >= 1
        // returns the last value.
        float step =  1f/getSectors();
        //定位预估计t落在哪个区间
        int s = (int)Mathf.Floor(t / step);
        if (s >= getSectors())
        {
            return Get2Keys(keys.Count - 1,0);
        }
        return getFrame(s,(t - s*step)/step);
    }

	private float getGlobalGradient(float t)
    {
        float step =  1f / getSectors();
        int s = (int)Mathf.Floor(t / step);
        if (s >= getSectors())
        {
            return Get2Keys(keys.Count - 1,0);
        }
        float ct = (t - s * step) / step;
        return getGradient(s, ct);
    }

    private float getGradient(int i,float t)
    {
        return GetGradient(Get2Keys(i,0),Get2Keys(i+1,0),Get2Keys(i,1),Get2Keys(i+1,1), t);
    }

    private float getFrame(int i,float t)
    {
        return SplineInterpolation(Get2Keys(i,0),Get2Keys(i+1,0),Get2Keys(i,1),Get2Keys(i+1,1), t);
    }


    /// <summary>
    /// This is the Hermite basis: it returns x1 at t = 0 and x2 at t = 1. With values 0 and 10,
    /// tangents 10 and 15, and t = 0.5, the result is 1.25 + 5 - 1.875 = 4.375.
    /// </summary>
    private float SplineInterpolation(float x1,float x2,float r1,float r2,float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        return x1 * (2f * t3 - 3f * t2 + 1f) + r1 * (t3 - 2f * t2 + t)
        + x2 * (-2f * t3 + 3f * t2) + r2 * (t3 - t2);
    }

    /// <summary>
    /// This is the derivative of SplineInterpolation with respect to the local t.
    /// </summary>
    private float GetGradient(float x1, float x2, float r1, float r2, float t)
    {
        float t2 = t * t;
        return 6 * x1 * (t2 - t) + r1 * (3 * t2 - 4 * t + 1) +
           6 * x2 * (t - t2) + r2 * (3 * t2 - 2 * t);
    }


    #region 2数组
	/// <summary>
	/// i selects the key; j is 0 for the value and 1 for the tangent.
	/// </summary>
	public float Get2Keys(int i,int j)
	{
		ArrayList arr =keys[i] as ArrayList;
		return (float)arr[j];
	}
	
	public void Set2Keys(int i,int j,float value)
	{
		ArrayList arr =keys[i] as ArrayList;
		arr[j] = value;
	}
    #endregion
}
