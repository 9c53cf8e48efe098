/*
 * Converts positions between the project's Flash-style coordinates and Unity coordinates, whose
 * origin is the screen centre. Flash space has its origin at the top-left with y growing
 * downwards; Unity space has y growing upwards. Every converter reads GameData's ScreenMode on
 * each call. Portrait mode centres on the fixed 480x800 design size. Landscape mode centres on the
 * clip size stored by Reinit, so Reinit must run before any landscape conversion. The overloads
 * that take a parent apply the centring offset only when the parent is the Stage, because children
 * are positioned relative to their parent.
 */
using UnityEngine;
using Welrotec.Core.Window;
using Welrotec.Core.Fonts;
using Welrotec.Core.Display;
using Welrotec.Core.Utils;
using LitJson;
//坐标系转换，项目所有坐标都是以flash为基础
public class CoordinateSystem
{
	//unity横纵尺寸
	public static float Unity_Clip_Width;
	public static float Unity_Clip_Height;
	//flash横纵尺寸
	public static float Flash_Clip_width;
	public static float Flash_Clip_height;
	//unity横纵设计尺寸
	public static float Unity_DesignWidth = 4.8f;
	public static float Unity_DesignHeight = 8f;
	//flash横纵尺寸
	public static float Flash_DesignWidth = 480f;
	public static float Flash_DesignHeight = 800f;
	//横纵比
	public static float XRatio = 1;
	public static float YRatio = 1;
	/// <summary>
	/// Stores the clip size in Flash pixels and derives the Unity size at 100 pixels per unit; for
	/// example 800x480 gives 8x4.8.
	/// </summary>
	public static void Reinit (float ClipW, float ClipH)
	{
		//修改asset坐标
		Flash_Clip_width = ClipW;
		Flash_Clip_height = ClipH;
		Unity_Clip_Width = Flash_Clip_width / 100f;
		Unity_Clip_Height = Flash_Clip_height / 100f;
	}
	/// <summary>
	/// Uses the same 100-pixels-per-unit scale, so 480 gives 4.8.
	/// </summary>
	public static float getRealPos (float DesignW)
	{
		return DesignW / 100f;
	}
	//根据FlashX轴转换到UnityX轴
	public static float FlashXToUnityX (float x)
	{
		// The result stays in Flash pixels and is only recentred; in portrait, x = 0 gives -240
		// and x = 480 gives 240.
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			return x - Flash_DesignWidth / 2;
		} else {
			return x - Flash_Clip_width / 2;
		}
	}
	//FlashY轴转UnityY轴
	public static float FlashYToUnityY (float y)
	{
		// Negating y flips the axis and adding half the height recentres it; in portrait, y = 0
		// gives 400 and y = 800 gives -400.
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			return  -y + Flash_DesignHeight / 2;
		} else {
			return  -y + Flash_Clip_height / 2;
		}
	}
	public static float FlashXToUnityX (DisplayObject parent, float x)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			// Only Stage children are measured from the screen's top-left. Any other parent
			// already has a centred origin, so x passes through unchanged.
			if (parent is Stage) {				
				return x - Flash_DesignWidth / 2;				
			} else {				
				return x;				
			}
		} else {
			if (parent is Stage) {				
				return x - Flash_Clip_width / 2;
			} else {				
				return x;				
			}
		}
	}
	public static float FlashYToUnityY (DisplayObject parent, float y)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			if (parent is Stage) {				
				return  -y + Flash_DesignHeight / 2;				
			} else {				
				// A non-Stage child keeps its offset and only has the y direction reversed.
				return -y;				
			}
		} else {
			if (parent is Stage) {
				return  -y + Flash_Clip_height / 2;
			} else {
				return -y;
			}
		}
	}
	/// <summary>
	/// Inverse of the one-argument FlashXToUnityX: in portrait, -240 gives 0.
	/// </summary>
	public static float UnityXToFlashX (float x)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			return x + Flash_DesignWidth / 2;
		} else {
			return x + Flash_Clip_width / 2;
		}
	}
	//unityx到flashx轴转换
	public static float UnityXToFlashX (Vector3 pos)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			// Unlike the float overload, this one scales Unity units back to pixels; in portrait,
			// pos.x = 1.2 gives 120 + 240 = 360.
			return pos.x * 100f + Flash_DesignWidth / 2;
		} else {
			return pos.x * 100f + Flash_Clip_width / 2;
		}
	}
	public static float UnityYToFlashY (float y)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			// Inverse of FlashYToUnityY, because -y + h/2 solved for y is h/2 - y; in portrait,
			// 400 gives 0.
			return Flash_DesignHeight / 2 - y;
		} else {
			return Flash_Clip_height / 2 - y;
		}
	}

	public static float UnityXToFlashX (DisplayObject parent, float x)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			if (parent is Stage) {
				return x + Flash_DesignWidth / 2;
			} else {				
				return x;				
			}
		} else {
			if (parent is Stage) {				
				return x + Flash_Clip_width / 2;				
			} else {				
				return x;				
			}
		}
	}

	public static float UnityYToFlashY (DisplayObject parent, float y)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			if (parent is Stage) {
				return  Flash_DesignHeight / 2 - y;				
			} else {
				// Mirrors the non-Stage branch of FlashYToUnityY, so applying both returns the
				// original value.
				return -y;
			}
		} else {
			if (parent is Stage) {				
				return  Flash_Clip_height / 2 - y;				
			} else {				
				return -y;				
			}
		}
	}
	//unitytoflashy
	public static float UnityYToFlashY (Vector3 pos)
	{
		if (GameData.getInstance ().ScreenMode == Constant.PORTRAIT) {
			// In portrait, pos.y = 2 gives 400 - 200 = 200.
			return Flash_DesignHeight / 2 - pos.y * 100f;
		} else {
			return Flash_Clip_height / 2 - pos.y * 100f;
		}
	}
	//unityvectortoflash
	public static Vector3 UnityVecToFlash (Vector3 pos)
	{
		// Both components are read from the unmodified argument before it is returned, and z is
		// left untouched.
		pos.x = UnityXToFlashX (pos);
		pos.y = UnityYToFlashY (pos);
		return pos;
	}

	//flashtounutyvector
	public static Vector3 FlashVecToUnity (Vector3 pos)
	{
		// Routes through the float overloads, so x and y are recentred and y is flipped but
		// nothing is divided by 100.
		pos.x = FlashXToUnityX (pos.x);
		pos.y = FlashYToUnityY (pos.y);
		return pos;
	}
	//转换Rotation
	public static float RotationFlashToUnity (float Rot)
	{
		// Rotation is negated because the y axis is flipped between the two spaces.
		return -Rot;

	}
}
