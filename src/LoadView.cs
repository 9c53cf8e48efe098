/*
 * Spins a loading indicator: init positions the view and subscribes DoHandle to ENTER_FRAME, and
 * each frame turns Load_mc 12 more degrees about z. Dispose removes listeners and destroys the
 * GameObject, and OnDestroy calls it unless it already ran.
 */
using System;
using Welrotec.Core.Display;


public class LoadView:DisplayObject
{
	public UnityEngine.GameObject Load_mc;

	private int angle;
	private int rotate_rate = 12;

	public LoadView ()
	{


	}

	public void init (float tmp_x, float tmp_y)
	{		
		SetFlashPostion (tmp_x, tmp_y);

		start ();
	}

	public void start ()
	{
		
		addEventListener (Welrotec.Core.Events.Event.ENTER_FRAME, new EventHandlerFunction (DoHandle)); 
	}


	public void DoHandle ()
	{
		
		angle += rotate_rate;
		if (angle > 360) {
			angle -= 360;
		}
		Load_mc.transform.eulerAngles = new UnityEngine.Vector3 (0, 0, angle);
	}

	public void Dispose ()
	{
		clearEvents ();
		base.Dispose ();

		UnityEngine.Object.Destroy (this.gameObject);
	}

	private void OnDestroy ()
	{
		if (!deleted) {
			Dispose ();
		}
	}
}
