using System.Collections;
using UnityEngine;

public class Line
{
	public ArrayList pts = new ArrayList();
	public Color color = Color.white;
	protected float lineWidth = 4;
	
	float nearClip = 0;
	public Line()
	{
	}
	
	public void RenderLines()
	{
		int n = pts.Count;
		if(n > 1)
		{
			/*current size to unity size fomula is:
			 unity unit height is 1, unity camera oribit  size is 5, so total height is 10
			 current screen height is 1024;
			 height 1024 == unity height 10
			 unit 1024 == unity 1, so width is  1
			 so current 1 unit == unity 0.01 unit
		 */
			
			float _w = 1f/Screen.width*lineWidth * 2.5f;
			
			
			if(lineWidth == 1)
			{
				GL.Begin(GL.LINES);
				for(int i = 0;i<n - 1;++i)
				{
					GL.Color(color);
					GL.Vertex(GetPoint(i));
					GL.Vertex(GetPoint(i+1));
				}
				GL.End();
			
			}else
			{
				GL.Begin(GL.QUADS);
				for(int i = 0;i<n - 1;++i)
				{
					GL.Color(color);
					Vector3 norm = (new Vector3(GetPoint(i+1).y,GetPoint(i).x,nearClip) - new Vector3(GetPoint(i).y,GetPoint(i+1).x,nearClip)).normalized*_w;
					Vector3 a = new Vector3(GetPoint(i).x,GetPoint(i).y,nearClip);
					Vector3 b = new Vector3(GetPoint(i+1).x,GetPoint(i+1).y,nearClip);
					GL.Vertex(a-norm);
					GL.Vertex(a+norm);
					GL.Vertex(b+norm);
					GL.Vertex(b-norm);
				}
				GL.End();
			}
		}
	}
	
	public Vector3 GetPoint(int index)
	{
		if(nearClip == 0)
		{
			nearClip = Camera.mainCamera.nearClipPlane + 0.00001f;
		}
		
		/*current size to unity size fomula is:
			 unity unit height is 1, unity camera oribit  size is 5, so total height is 10
			 current screen height is 1024;
			 height 1024 == unity height 10
			 unit 1024 == unity 1, so width is  1
			 so current 1 unit == unity 0.01 unit
		 */
		Vec ts = pts[index] as Vec;
		return new Vector3(CoordinateSystem.FlashXToUnityX(ts.x)/100f,CoordinateSystem.FlashYToUnityY(ts.y)/100f,nearClip);
	}
	
	public Vector3 GetUnityPos(Vector3 pos)
	{
		return new Vector3(){
			x = CoordinateSystem.FlashXToUnityX(pos.x)/100f,
			y = CoordinateSystem.FlashYToUnityY(pos.y)/100f
		};
	}
	
	 public bool HitTestObject(Vector3 pos, GameObject Target, ArrayList Targets)
    {
        Vector3 cpos = GetUnityPos(pos);
        RaycastHit2D hit = Physics2D.Raycast(cpos, Vector2.zero);
        if (hit.collider != null)
        {
            GameObject hitObject = hit.collider.gameObject;
            if (hitObject != null)
            {
                if (Target != null && hitObject == Target)
                {
                    return true;
                }
                if (Targets != null)
                {
                    for (int i = 0; i < Targets.Count; i++)
                    {
                        if (Targets[i] as GameObject == hitObject)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
}
