/*
 * Throttles and delays sound playback by tracking pending sound ids in WaitHash, which is driven
 * by an ENTER_FRAME listener that runs only while entries exist. CheckSoundById registers an id
 * and says whether to play it now. updateTime ends waits and, in a SoundManage, plays delayed
 * entries once their delay has passed. StopSound and Pause drop entries.
 */
using System.Collections;
using UnityEngine;
using Welrotec.Core.Display; 
using Welrotec.Core.Events;
  
public class SoundBase : DisplayObject
{
	Hashtable WaitHash;
	
	void Start()
	{
		WaitHash = new Hashtable();
	}
	
	protected void PlaySound(int SoundId,float v,float wait,float delay = 0)
	{}
	
	protected void StopSound(int SoundId)
	{
		if ( WaitHash.Count > 0 )
		{
			foreach(DictionaryEntry de in WaitHash)
			{
				SoundUO su = (SoundUO)WaitHash[de.Key];
				if ( su.id == SoundId )
				{
					WaitHash.Remove(de.Key);
					break;
				}
			}
			
			if (WaitHash.Count == 0 )
			{
				removeEventListener(Event.ENTER_FRAME , new EventHandlerFunction(updateTime));
			}
		}
		else
		{
			// remove event
			removeEventListener(Event.ENTER_FRAME, new EventHandlerFunction(updateTime));
		}
	}

	public void Pause()
	{
		audio.Stop();
		if ( WaitHash != null )
		{
			removeEventListener(Event.ENTER_FRAME, new EventHandlerFunction(updateTime));
			WaitHash.Clear();
		}
	}
	
	public  void Resume()
	{
		audio.Play();
	}

	public void Mute()
	{
		audio.mute = true;
	}

	public void UnMute()
	{
		audio.mute = false;
	}
	
	/// <summary>
	/// Returns false while the id is already waiting. Otherwise it records the id. With a delay of
	/// 0 it returns true, and the id blocks repeats until waitTime has passed; with a delay it
	/// returns false, and updateTime plays the sound later.
	/// </summary>
	public bool CheckSoundById( int SoundId , float vol , float WaitTime , float DelayTime = 0)
	{
		if ( WaitHash.ContainsKey(SoundId) )
		{
			return false;
		}
		
		SoundUO su = new SoundUO();
		su.id = SoundId;
		su.vol = vol;
		su.delayTime = DelayTime;
		su.waitTime = WaitTime;
		su.lastTime = Time.time;
		
		WaitHash.Add(SoundId, su);
		if ( !isFrameRunning )
		{
			addEventListener(Event.ENTER_FRAME, new EventHandlerFunction(updateTime));
		}
		
		if ( DelayTime > 0)
		{
			return false;
		}
		return true;
	}
	
	public void updateTime()
	{
		if ( WaitHash.Count > 0 )
		{
			// Each frame removes at most one entry and then breaks, because changing a Hashtable
			// during foreach invalidates the enumerator.
			foreach (DictionaryEntry de in WaitHash)
			{
				SoundUO su = (SoundUO)WaitHash[de.Key];
				if ( su.lastTime != 0 )
				{
					float ctime = Time.time;
					if ( su.delayTime > 0 )
					{
						if ( ctime - su.lastTime >= su.delayTime )
						{
							su.delayTime = 0;
							WaitHash.Remove(de.Key);
							if ( this is SoundManage )
							{
								(this as SoundManage).PlaySound(su.id,su.vol,su.waitTime,0f);
							}
							break;
						}
					}
					else
					{
						if ( ctime - su.lastTime > su.waitTime )
						{
							WaitHash.Remove(de.Key);
							break;
						}
					}
				}
				else
				{
					su.lastTime = Time.time;
				}
			}
		}
		else
		{
			removeEventListener(Event.ENTER_FRAME, new EventHandlerFunction(updateTime));
		}
	}
	
	public  void Dispose()
    {
        base.Dispose();
        GameObject.Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        if (!deleted)
        {
            Dispose();
        }
    }
}

public class SoundUO
{
	public int id;
	public float vol;
	/// <summary>
	/// A value of 0 means not yet stamped; updateTime then sets it to the current time.
	/// </summary>
	public float lastTime;
	public float waitTime;
	public float delayTime;

}
