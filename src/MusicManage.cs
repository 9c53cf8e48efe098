using UnityEngine;
using Welrotec.Core.Event;
using Welrotec.Core.Display;

public class MusicManage : SoundBase
{
}
