/*
 * Fits a fixed 480 by 800 design onto the device screen by resizing an orthographic camera at 100
 * pixels per unit, and draws a page's GL lines after the camera renders. Adaptation, run through
 * init, reads the screen's short-to-long side ratio and sets GameData's ad flags from it. When the
 * screen is relatively wider than the design, it also shrinks the visible length, records the
 * clipped amount in the static clip fields and shifts the camera and the frame objects. Start
 * builds the line material that OnPostRender uses whenever canDraw is set and curPage is assigned.
 */
using UnityEngine;
using Welrotec.Core.Display; 

public class ScreenAdaptation : AdapteInterface
{  
    public static float min_width = 480f;
    public static float min_height = 800f;

    public static float min_main_ad_width = 480;
    public static float min_main_ad_height = 480;

    public static float width = 480f;
    public static float height = 800f;

    /// <summary>
    /// Upper bound on the short-to-long ratio used to size the view; wider screens are sized as if
    /// they were 3:4.
    /// </summary>
    public static float maxRatio = 0.75f;

    public static float MainAdShowRatio = 0.65f;

    public static float AdaptionMainRatio = 0.72f;

    public GameObject Kuang_Top = null;
    public GameObject Kuang_Buttom = null;

	public static float clip_unity_height;

	public static float clip_flash_height;
	
	public static float clip_unity_width ;
	
	public static float clip_flash_width ;
	
	public static PageInterface curPage = null;

	public static bool canDraw = false;

	Material lineMaterial;
	
	public void Adaptation()
    {

		Camera camera = gameObject.camera;

		float viewWidth = width;

		float viewHeight = height;

		float screenRatio = 0;
		
		float designRatio = 0;
		
		if ( GameData.getInstance().ScreenMode == Constant.PORTRAIT )
		{
			screenRatio = (float)Screen.width/(float)Screen.height;
			
			designRatio = viewWidth/viewHeight;
		}
		else
		{
			screenRatio = (float)Screen.height/(float)Screen.width;
			
			designRatio = viewHeight/viewWidth;
		}

        // ShowMainAd is recomputed on every call, while AdaptionMain below is only ever set to
        // true here.
        if (screenRatio <= MainAdShowRatio)
        {
            GameData.getInstance().ShowMainAd = true;
        }
        else
        {
            GameData.getInstance().ShowMainAd = false;
        }

        if ( GameData.IsDebug )
            print("=======ShowMainAd===="+GameData.getInstance().ShowMainAd);

        if (screenRatio > AdaptionMainRatio)
            GameData.getInstance().AdaptionMain = true;
        
		// Taken when the screen is wider relative to its length than the design's ratio of 0.6.
		if ( designRatio < screenRatio )
		{
			if ( GameData.getInstance().ScreenMode == Constant.PORTRAIT )
			{
				// For a 768 by 1024 screen the ratio is 0.75, which is not above maxRatio, so
				// viewHeight is 1024*480/768 = 640. The orthographic size is then 3.2 units and
				// the clip is (800-640)/2/100 = 0.8 units, or 80 pixels.
				if ( screenRatio > maxRatio)
				{
					viewHeight = width/maxRatio;
				}
				else
				{
					viewHeight = Screen.height*width/Screen.width;
				}
				camera.orthographicSize = viewHeight/100f/2f;
				camera.aspect = viewWidth/viewHeight;
				clip_unity_height = ( height - viewHeight)/2f/100;
				clip_flash_height = clip_unity_height*100;
				CoordinateSystem.Reinit(width,viewHeight);
				// The camera moves up by the clip, while the top frame moves down and the bottom
				// frame moves up by the same amount.
				transform.position = new Vector3(transform.position.x,transform.position.y+clip_unity_height,transform.position.z);
				if ( Kuang_Top != null)
				{
					Kuang_Top.transform.position = new Vector3(Kuang_Top.transform.position.x,Kuang_Top.transform.position.y-clip_unity_height,Kuang_Top.transform.position.z);
				}
				if ( Kuang_Buttom != null)
				{
					Kuang_Buttom.transform.position = new Vector3(Kuang_Buttom.transform.position.x,Kuang_Buttom.transform.position.y+clip_unity_height,Kuang_Buttom.transform.position.z);
				}
			}
			else
			{
                if (screenRatio > maxRatio)
                {
                    viewWidth = height / maxRatio; 
                }
                else
                {
                    viewWidth = Screen.width * height / Screen.height;
                }
                camera.orthographicSize = viewHeight / 100f / 2f;
                camera.aspect = viewWidth / viewHeight;
                clip_unity_width = (width - viewWidth) / 2f / 100;
                clip_flash_width = clip_unity_width * 100;
				CoordinateSystem.Reinit((int)viewWidth,height);
            }
        }
        else{
            camera.aspect = viewWidth / viewHeight;
        }
    }
    
    public void init()
    {
        Adaptation();
    }

	void Start()
	{
		// The material is built from inline shader source with alpha blending and no depth writes,
		// and is hidden and not saved with the scene.
		lineMaterial = new Material( "Shader \"Lines/Colored Blended\" {" +
		                            "SubShader { Pass { " +
		                            "   BindChannels { Bind \"Color\",color }" +
		                            "   Blend SrcAlpha OneMinusSrcAlpha " +
		                            "   ZWrite Off Cull Off Fog { Mode Off }" +
		                            "} } }" );
		lineMaterial.hideFlags = HideFlags.HideAndDontSave;
		lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;

	}
	
	
	void OnPostRender()
	{
		if (canDraw&&curPage != null)
		{
			// The page's drawing runs between PushMatrix and PopMatrix, so matrix changes made
			// there are undone after each frame.
			lineMaterial.SetPass( 0 );
			GL.PushMatrix ();
			(curPage as MainPage).GLdraw();
			ReflectionHolder.doReflection(null, curPage, null, "GLdraw");
			GL.PopMatrix();
		}
	}
}
