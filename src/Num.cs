/*
 * Displays one digit using ten child display objects for 0–9. They are instantiated from the
 * MainNum or HighNum prefab array, chosen by the type string given to init, and all but one are
 * kept hidden. init must run before Reset or setNum, because both index NumberArray, which only
 * init creates.
 */
using System.Collections;
using Welrotec.Core.Display;
using UnityEngine;

public class Num : DisplayObjectContainer
{
	public DisplayObject[] MainNum;
	public DisplayObject[] HighNum;
	
	
	private string NumName;

	private int currentNum;

	private ArrayList NumberArray;
	
	private bool _isShow;
	public Num()
	{
		
	}
	
	public void init(string type,bool show,float size,string sortName,int sortid)
	{
		_isShow = show;
		NumName = type;
		for (int i = 0; i < 10; i++)
		{
			
			if (NumberArray == null)
			{
				NumberArray = new ArrayList();
			}
			
			// Each digit's prefab is fetched by its index, so the array for the chosen type needs
			// at least ten entries.
			DisplayObject WinItem = Instantiate(getQuoteObj(i)) as DisplayObject;
			addChild(WinItem, true);
			WinItem.x = 0;
			WinItem.y = 0;
			WinItem.scale = size;

			// An empty sortName leaves each renderer's sorting layer and order untouched.
			if(!sortName.Equals(string.Empty))
			{
				WinItem.renderer.sortingLayerName = sortName;
				WinItem.renderer.sortingOrder = sortid;
			}
			
			NumberArray.Add(WinItem);
			// Only the digit equal to currentNum (0 on a fresh object) stays visible, and only
			// when show is true.
			if (currentNum != i || !_isShow)
			{
				Gone(WinItem);
			}
			else
			{
				visible = true;
			}
		}
	}
	
	public void Reset()
	{
		currentNum = 0;
		visible = false;
		for (int i = 0; i < 10; i++)
		{
			DisplayObject WinItem = NumberArray[i] as DisplayObject;
			
			if (currentNum != i || !_isShow)
			{
				Gone(WinItem);
			}
			else
			{
				visible = true;
				Show(WinItem);
			}
		}
	}
	
	void Gone(DisplayObject tmp)
	{
		tmp.visible = false;
	}
	
	
	void Show(DisplayObject tmp)
	{
		tmp.visible=true;
	}
	
	/// <summary>
	/// Passing -1 hides the container and the current digit and resets currentNum to 0. Any other
	/// value must be 0–9 and leaves the container visible with that digit shown. For example,
	/// setNum(3) from 0 hides digit 0 and shows digit 3.
	/// </summary>
	public void setNum(int tmp)
	{
		if (tmp == -1)
		{
			visible =false;
			Gone(NumberArray[currentNum] as DisplayObject);
			currentNum = 0;
		}
		else
		{
			bool changed = currentNum != tmp;
			
			visible = changed;
			if (changed)
			{
				Gone(NumberArray[currentNum] as DisplayObject);
				currentNum = tmp;
				Show(NumberArray[currentNum] as DisplayObject);
			}
			else
			{
				visible=true;
				currentNum = tmp;
				Show(NumberArray[currentNum] as DisplayObject);
			}
		}
	}
	
	/// <summary>
	/// A type other than "MainNum" or "HighNum" gets null here.
	/// </summary>
	private DisplayObject getQuoteObj(int index)
	{
		if(NumName.Equals("MainNum"))
		{
			return MainNum[index];
		}else if(NumName.Equals("HighNum"))
		{
			return HighNum[index];
		}
		return null;
	}
}
