/*
 * Empty DisplayObject subclass that adds no members of its own.
 */
using Welrotec.Core.Display;
using UnityEngine;

namespace Welrotec.Core.Fonts
{
	public class UText : DisplayObject
	{
		public UText ()
		{
		}
	}
}
