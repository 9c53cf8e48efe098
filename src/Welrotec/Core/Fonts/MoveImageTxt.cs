/*
 * Scrolling single-line ticker built on ImageText. Init uppercases the content and lays every
 * glyph in one row, with no wrapping and no '@' handling. SetRowFont then registers an ENTER_FRAME
 * handler that moves the object left one unit per frame. Once the text has fully passed, the
 * handler jumps it back to the right edge of a window TextShowWidth wide, read from
 * "textshowwidth".
 */
using UnityEngine;
using System.Collections;

namespace Welrotec.Core.Fonts
{
	public class MoveImageTxt : ImageText
	{
		private float min_x;
		private float TextShowWidth = 100;
		public MoveImageTxt ()
		{
		}
		
		/// <summary>
		/// ReadPara, Init and SetRowFont here hide the base methods rather than override them, so
		/// they run only when called through a MoveImageTxt reference.
		/// </summary>
		protected void ReadPara(Hashtable Para)
		{
			base.ReadPara(Para);
			if(Para.ContainsKey("textshowwidth"))
			{
				TextShowWidth = (float)Para["textshowwidth"];
			}
		}

		public void Init(string fontName,string content,Hashtable Para)
		{
			ReadPara(Para);
			
			this.fontName = fontName;
			this.initX = this.x;
			this.initY = this.y;
			
			// After uppercasing, letters resolve only to indices 0–25, so lowercase widths never
			// apply here.
			content = content.ToUpper();
			int n = content.Length;
			float _x = 0;
			ArrayList rowArr = new ArrayList();
			for(int i=0;i<n;++i)
			{
				char _char = content[i];
				int fontIndex = fontMode.IndexOf(_char);
				FontUO font;
				if(fontIndex == -1)
				{
					print("ERROR========== CHAR NO FIND!!!");
					font = new FontUO(blankIndex,GetFontWidth(blankIndex));
				}else{
					font = new FontUO(fontIndex,GetFontWidth(fontIndex));
				}
				rowArr.Add(font);
				
				_x += font.width;
				if(FontWidth < _x)
				{
					FontWidth = _x;
				}
			}
			SetRowFont(0,rowArr);
		}
		
		protected void SetRowFont(int row,ArrayList Arrs)
		{
			float _x = offX;
			int i = 0;
			int n = Arrs.Count;
			float w = 0;
			
			ArrayList myArr = new ArrayList();
			
			for(i = 0;i<n;++i)
			{
				FontUO font = Arrs[i] as FontUO;
				
				GameObject fo = Object.Instantiate(GetFontType(font.index)) as GameObject;
				if(!sortLayer.Equals(string.Empty))
				{
					fo.renderer.sortingLayerName = sortLayer;
					fo.renderer.sortingOrder = sortId;
				}
				if(text_scale != 1)
				{
					fo.transform.localScale = new Vector3(text_scale,text_scale,text_scale);
				}
				
				fo.transform.parent = transform;
				_x += font.width/2;
				fo.transform.localPosition = new Vector3(CoordinateSystem.FlashXToUnityX(parent,initX + _x)/100f,CoordinateSystem.FlashYToUnityY(parent,initY + offY)/100f,0);
				_x += font.width/2;
				w += font.width;
				myArr.Add(fo);
			}
			myArr = null;
			// With FontWidth 300 and TextShowWidth 100, min_x is -350. Once x drops below that,
			// RunMoveHandle resets it to 50.
			min_x = -FontWidth - TextShowWidth/2f;
			addEventListener(Events.Event.ENTER_FRAME,RunMoveHandle);
		}

		public void RunMoveHandle()
		{
			x-=1;
			if(x < min_x)
			{
				x = TextShowWidth/2f;
			}
		}
		
		public new void Dispose()
		{
			// Clearing events first stops RunMoveHandle before the object is torn down.
			clearEvents();
			base.Dispose();
			Destroy(gameObject);
		}
		
		private void OnDestroy()
		{
			if(!deleted)
			{
				Dispose();
			}
		}
	}
}
