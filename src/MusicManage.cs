/*
 * Adds nothing to SoundBase and inherits all of its behaviour.
 */
using UnityEngine;
using Welrotec.Core.Display;

public class MusicManage : SoundBase
{
}
