/*
 * Point for a Verlet-style simulation. It stores its position and previous position, and update
 * derives velocity from their difference. Links record other points together with their distance
 * at link time. adjustLinks nudges each linked pair back toward that recorded distance.
 */
using System.Collections;
using UnityEngine;
public class Vec {
	public float x;
	public float y;
	public float px;
	public float py;
	public float vx;
	public float vy;
	
	private ArrayList links;
	private ArrayList distances;
	
	public Vec(float xx, float yy)
	{
		x = xx;
		y = yy;
		px = xx;
		py = yy;
		vx = 0;
		vy = 0;
		links = new ArrayList();
		distances = new ArrayList();
	}
	
	public void addLink(Vec other)
	{
		// The link is appended or prepended at random, which varies the order adjustLinks relaxes
		// constraints. The current distance becomes the rest length.
		if(Random.Range(0,10) < 5)
		{
			links.Add(other);
			distances.Add(distance(other));
		}else
		{
			links.Insert(0,other);
			distances.Insert(0,distance(other));
		}
	}
	
	public void clearLinks()
	{
		links = new ArrayList();
		distances = new ArrayList();
	}
	
	public float distance(Vec other)
	{
		float _x = x - other.x;
		float _y = y - other.y;
		return Mathf.Sqrt(_x * _x + _y * _y);
	}
	
	/// <summary>
	/// d damps velocity. If x moved from 10 to 12 since the last step and d is 0.9, then vx = 1.8
	/// and x becomes 13.8.
	/// </summary>
	public void update(float d)
	{
		vx = x - px;
		vy = y - py;
		px = x;
		py = y;
		vx *= d;
		vy *= d;
		x += vx;
		y += vy;
	}
	
	/// <summary>
	/// Each point moves half the error along the line joining them. With rest length 10 and a
	/// current length of 12, each moves 1 toward the other. Coincident points are skipped to avoid
	/// dividing by zero.
	/// </summary>
	public void adjustUnit(Vec other,float distance)
	{
		float _x = other.x - x;
		float _y = other.y - y;
		float _dist = Mathf.Sqrt(_x*_x + _y*_y);
		float _diff = (distance - _dist);
		if(_dist == 0)
		{
			return;
		}
		_x = _x/ _dist * (_diff * (0.5f));
		_y = _y/ _dist * (_diff * (0.5f));
		x -= _x;
		y -= _y;
		other.x += _x;
		other.y += _y;
	}

	/// <summary>
	/// al splits the correction: this point takes al of it and the other takes 1 - al. al = 0.5
	/// matches adjustUnit, and al = 0 leaves this point fixed.
	/// </summary>
	public void adjustUnitRate(Vec other,float distance,float al)
	{
		float _x = other.x - x;
		float _y = other.y - y;
		float _dist = Mathf.Sqrt(_x*_x + _y*_y);
		float _diff = (distance - _dist);
		if(_dist == 0)
		{
			return;
		}
		_x/= _dist;
		_y /=_dist;

		x -= _x * (_diff * al);
		y -= _y * (_diff * al);
		other.x += _x * (_diff * (1 - al));
		other.y +=_y * (_diff* (1- al));
	}
	
	public void adjustLinks()
	{
		for(int i = 0;i<links.Count;++i)
		{
			adjustUnit(links[i] as Vec,(float)distances[i]);
		}
	}
	/// <summary>
	/// scale multiplies every rest length, so 0.9 pulls links toward 90% of their recorded
	/// distance.
	/// </summary>
	public void adjustLinks2(float scale)
	{
		for(int i = 0;i<links.Count;++i)
		{
			adjustUnit(links[i] as Vec,(float)distances[i]*scale);
		}
	}
}
