/*
 * Plays sound effects by numeric id. PlaySound maps each SoundName value to one of the
 * inspector-assigned clips and plays it through Play, then always passes the request on to the
 * base PlaySound. An unknown id plays no local clip but still reaches the base.
 */
using UnityEngine;

public class SoundManage:SoundBase
{
    public AudioClip ButtonClip;
    public AudioClip BeginClip;
    public AudioClip LevelClearClip;
    public AudioClip GameOverClip;
    public AudioClip SelectClip;
    
    public AudioClip SwapClip;
    public AudioClip GroupClip;

	public void PlaySound(int SoundId,float v = 1,float wait=0,float delay=0)
    {
        switch (SoundId)
        {
		
		case (int)SoundName.ButtonClip:
			Play(ButtonClip,v,wait,SoundId,delay);
			break;
        case (int)SoundName.BeginClip:
            Play(BeginClip,v,wait,SoundId,delay);
            break;
        case (int)SoundName.LevelClearClip:
            Play(LevelClearClip,v,wait,SoundId,delay);
            break;
        case (int)SoundName.GameOverClip:
            Play(GameOverClip,v,wait,SoundId,delay);
            break;
        case (int)SoundName.SelectClip:
            Play(SelectClip,v,wait,SoundId,delay);
            break;

        case (int)SoundName.SwapClip:
            Play(SwapClip,v,wait,SoundId,delay);
            break;
        case (int)SoundName.GroupClip:
            Play(GroupClip,v,wait,SoundId,delay);
            break;


        }

			base.PlaySound(SoundId,v,wait,delay);

        

    }

    /// <summary>
    /// If there is no wait and no delay, the clip plays at once. Otherwise it plays only when
    /// CheckSoundById returns true for that id and its timings.
    /// </summary>
    void Play(AudioClip SoundClip, float v,float wait,int SoundId,float delay)
	{
		if(wait>0 || delay >0){
			if(CheckSoundById(SoundId,v,wait,delay))
				audio.PlayOneShot(SoundClip,v);
		}else{
			audio.PlayOneShot(SoundClip,v);
		}
			

	}

    public void StopSound(int SoundId)
    {
       
        
        base.StopSound(SoundId);
    }


    public void Dispose()
    {
        base.Dispose();
        Destroy(gameObject);
    }
    /// <summary>
    /// Runs Dispose unless teardown already set deleted.
    /// </summary>
    void OnDestroy()
    {
        if (!deleted)
        {
            Dispose();
        }
    }
}
