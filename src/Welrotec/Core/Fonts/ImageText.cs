/*
 * Bitmap-text display object. Init reads layout options from a Hashtable, maps each content
 * character to an index in fontMode, and splits the sequence into rows. SetRowFont then
 * instantiates one glyph prefab per character as a child, positioned in Flash-style coordinates
 * converted to Unity units. Prefabs and widths come from fontList/widthList for "font1" or
 * font2List/width2List for "font2". FontWidth keeps the widest running row width seen.
 */
using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;

namespace Welrotec.Core.Fonts
{
	public class ImageText : DisplayObject
	{
		/// <summary>
		/// These alignment codes are compared against align in SetRowFont; left applies no shift.
		/// </summary>
		public static int alignLeft = 1;
		public static int alignCenter = 2;
		public static int alignRight = 3;
		
		/// <summary>
		/// These are the Hashtable keys ReadPara accepts. Values must be boxed as the exact type
		/// cast there (float, int or string), so an int stored under a float key fails the unboxing
		/// cast.
		/// </summary>
		public static string Fonts_OffX = "offX";
		public static string Fonts_OffY = "offY";
		public static string Fonts_RowWidth = "rowWidth";
		public static string Fonts_RowHeight = "rowHeight";
		public static string Fonts_FontWidth = "fontWidth";
		public static string Fonts_Align = "align";
		public static string Fonts_SortLayer = "sortLayer";
		public static string Fonts_SortId = "sortId";
		public static string Fonts_Scale = "scale";
		public static string Fonts_FontMode = "fontMode";
		public static string Fonts_BlankIndex = "blankIndex";
		public static string Fonts_BlankWidth = "blankWidth";
		public static string Fonts_UpToLowDiff = "upToLowdifference";
		
		public GameObject[] fontList;
		public float[] widthList;
		public GameObject[] font2List;
		public float[] width2List;
		protected string fontName;
		protected float initX;
		protected float initY;
		protected float offX;
		protected float offY;
		protected int sortId;
		private float fontWidth;
		private float maxWidth;
		/// <summary>
		/// A character's index in this string selects both its glyph prefab and its width. Indices
		/// 0–25 are upper case, 26–51 lower case and 52–61 digits. blankIndex 67 is the final
		/// space.
		/// </summary>
		protected string fontMode = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789,.!?: ";
		protected int blankIndex = 67;
		
		protected float rowWidth = 500;
		protected string sortLayer = string.Empty;
		protected int align = alignCenter;
		protected float text_scale = 1;
		private float blankWidth = 8;
		private float rowHeight = 25;
		private float upToLowDiff = 1;

		public ImageText ()
		{
		}

		
		/// <summary>
		/// Only keys that are present overwrite fields, so absent keys keep defaults or values from
		/// earlier calls.
		/// </summary>
		protected void ReadPara(Hashtable Para)
		{
			if(Para.ContainsKey(Fonts_OffX))
			{
				offX = (float)Para[Fonts_OffX];
			}
			if(Para.ContainsKey(Fonts_OffY))
			{
				offY = (float)Para[Fonts_OffY];
			}
			if(Para.ContainsKey(Fonts_FontWidth))
			{
				this.fontWidth = (float)Para[Fonts_FontWidth];
			}
			if(Para.ContainsKey(Fonts_RowWidth))
			{
				this.rowWidth = (float)Para[Fonts_RowWidth];
			}
			if(Para.ContainsKey(Fonts_RowHeight))
			{
				this.rowHeight = (float)Para[Fonts_RowHeight];
			}
			if(Para.ContainsKey(Fonts_Align))
			{
				this.align = (int)Para[Fonts_Align];
			}
			if(Para.ContainsKey(Fonts_SortLayer))
			{
				this.sortLayer = (string)Para[Fonts_SortLayer];
			}
			if(Para.ContainsKey(Fonts_SortId))
			{
				this.sortId = (int)Para[Fonts_SortId];
			}
			if(Para.ContainsKey(Fonts_Scale))
			{
				this.text_scale = (float)Para[Fonts_Scale];
			}
			if(Para.ContainsKey(Fonts_FontMode))
			{
				this.fontMode = (string)Para[Fonts_FontMode];
			}
			if(Para.ContainsKey(Fonts_BlankIndex))
			{
				this.blankIndex = (int)Para[Fonts_BlankIndex];
			}
			if(Para.ContainsKey(Fonts_BlankWidth))
			{
				this.blankWidth = (float)Para[Fonts_BlankWidth];
			}
			if(Para.ContainsKey(Fonts_UpToLowDiff))
			{
				this.upToLowDiff = (float)Para[Fonts_UpToLowDiff];
			}
		}
		
		public void Init(string fontName,string content,Hashtable Para)
		{
			ReadPara(Para);
			this.fontName = fontName;
			// The current x and y become the origin that every glyph position is offset from.
			this.initX = this.x;
			this.initY = this.y;
			
			int n = content.Length;
			float _x = 0;
			float _h = 0;
			int row = 0;
			ArrayList FontRow = new ArrayList();
			ArrayList rowArr = new ArrayList();
			
			for(int i=0;i<n;++i)
			{
				char _char = content[i];
				// '@' breaks the line and is not drawn. Empty rows are not stored, so "@@" gives
				// the same layout as a single "@".
				if(_char.Equals('@'))
				{
					_x = 0;
					++row;
					if(rowArr.Count>0)
					{
						FontRow.Add(rowArr);
						rowArr = new ArrayList();
					}
					continue;
				}
				int fontIndex = fontMode.IndexOf(_char);
				FontUO font;
				// An unknown character is logged and drawn with the blank glyph and blank width.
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
				// The row wraps after the glyph that reaches rowWidth, so a row can overrun by up
				// to one glyph. With rowWidth 500 and 20-wide glyphs, it wraps after the 25th.
				if(_x >= rowWidth)
				{
					_x = 0;
					++row;
					FontRow.Add(rowArr);
					rowArr = new ArrayList();
				}
			}
			if(rowArr.Count > 0)
			{
				FontRow.Add(rowArr);
				rowArr = new ArrayList();
			}
			for(int i=0;i<FontRow.Count;++i)
			{
				SetRowFont(i,FontRow[i] as ArrayList);
			}
		}
		
		public float FontWidth
		{
			get{return maxWidth;}
			set{maxWidth = value;}
		}
		
		protected void SetRowFont(int row,ArrayList Arrs)
		{
			float _x = offX;
			// This puts each row's centre line at its slot. With offY 0 and rowHeight 25, row 1
			// sits at 37.5.
			float _y = offY+rowHeight/2f + row * rowHeight;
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
				// Half-width steps before and after place each glyph by its centre. Widths 10 then
				// 20 give centres at offX + 5 and offX + 20.
				_x += font.width/2;
				fo.transform.localPosition = new Vector3(CoordinateSystem.FlashXToUnityX(parent,initX + _x)/100f,CoordinateSystem.FlashYToUnityY(parent,initY + _y)/100f,0);
				_x += font.width/2;
				w += font.width;
				myArr.Add(fo);
			}
			
			//left center right
			if(align == alignCenter)
			{
				// w is in Flash units, and dividing by 100 matches the position conversion.
				// Centring shifts the row left by half its width; right alignment shifts it by the
				// full width.
				float shiftX = w/2f/100f;
				for(i = 0;i<n;++i)
				{
					GameObject fo = myArr[i] as GameObject;
					fo.transform.localPosition = new Vector3(fo.transform.localPosition.x-shiftX,fo.transform.localPosition.y,fo.transform.localPosition.z);
				}
			}else if(align == alignRight)
			{
				float shiftX = w/100f;
				for(i = 0;i<n;++i)
				{
					GameObject fo = myArr[i] as GameObject;
					fo.transform.localPosition = new Vector3(fo.transform.localPosition.x-shiftX,fo.transform.localPosition.y,fo.transform.localPosition.z);
				}
			}
			myArr = null;
		}
		
		/// <summary>
		/// Width lookup order: the blank width for blankIndex; then a non-zero entry in the font's
		/// width list; otherwise fontWidth, with fixed tweaks for some indices and upToLowDiff
		/// subtracted across 26–51. Every result is multiplied by text_scale.
		/// </summary>
		protected float GetFontWidth(int index)
		{
			if(index == blankIndex)
			{
				return blankWidth*text_scale;
			}
			if(fontName.Equals("font1"))
			{
				if(widthList[index] != 0)
				{
					return widthList[index]*text_scale;
				}
			}else if(fontName.Equals("font2"))
			{
				if(width2List[index] != 0)
				{
					return width2List[index] * text_scale;
				}
			}
			//default
			if(index >= 26 && index <= 51)
			{
				if(index == 31)
				{
					return (fontWidth-5)*text_scale;
				}
				if(index == 38)
				{
					return (fontWidth+5)*text_scale;
				}
				if(index == 34)
				{
					return (fontWidth-5)*text_scale;
				}
				if(index == 35)
				{
					return (fontWidth-8)*text_scale;
				}
				if(index == 37)
				{
					return (fontWidth-8)*text_scale;
				}
				return (fontWidth-upToLowDiff)*text_scale;
			}else {
				if(index == 8)
				{
					return (fontWidth-5)*text_scale;
				}
				if(index == 9)
				{
					return (fontWidth-5)*text_scale;
				}
				if(index == 12)
				{
					return (fontWidth+5)*text_scale;
				}
			}
			return fontWidth*text_scale;
		}
		
		protected GameObject GetFontType(int index)
		{
			if(fontName.Equals("font1"))
			{
				return fontList[index];
			}
			else if(fontName.Equals("font2"))
			{
				return font2List[index];
			}
			// Font names other than "font1" and "font2" fall back to fontList.
			return fontList[index];
		}
		
		public void Dispose()
		{
			base.Dispose();
			Destroy(gameObject);
		}
		
		private void OnDestroy()
		{
			// Dispose destroys the gameObject, and deleted keeps this from calling Dispose again
			// once it has already run.
			if(!deleted)
			{
				Dispose();
			}
		}
	}
}
