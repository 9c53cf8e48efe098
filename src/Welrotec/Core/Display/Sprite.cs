/*
 * A display object container with an easing curve (easetype) that Timer and the windows apply to
 * their progress: linear, back-in and back-out.
 */
namespace Welrotec.Core.Display
{
	public class Sprite : DisplayObjectContainer, IEaseTween
	{
		/// <summary>
		/// Starts as linear. The easing function is built when easetype is set, or lazily by
		/// ApplyEasing.
		/// </summary>
		private EaseType sprite_easetype = EaseType.linear;
		private EasingFunction sprite_ease;

		/// <summary>
		/// 缓动类型
		/// </summary>
		public EaseType easetype
		{
			get
			{
				return sprite_easetype;
			}
			set
			{
				sprite_easetype = value;
				GetEasingFunction();
			}
		}

		public void GetEasingFunction()
		{
			sprite_ease = EasingFor(sprite_easetype);
		}

		public float ApplyEasing(float start, float end, float value)
		{
			if (sprite_ease == null)
			{
				GetEasingFunction();
			}
			return sprite_ease(start, end, value);
		}

		public static EasingFunction EasingFor(EaseType type)
		{
			switch (type)
			{
				case EaseType.easeInBack: return easeInBack;
				case EaseType.easeOutBack: return easeOutBack;
				default: return linear;
			}
		}

		private static float linear(float start, float end, float value)
		{
			return start + (end - start) * value;
		}

		private static float easeInBack(float start, float end, float value)
		{
			// s = 1.70158 sets the overshoot: at value 0.5 the result is start minus 8.8% of the
			// range, and it rises to end at value 1.
			float s = 1.70158f;
			return (end - start) * value * value * ((s + 1) * value - s) + start;
		}

		private static float easeOutBack(float start, float end, float value)
		{
			float s = 1.70158f;
			// Shifting value by -1 mirrors easeInBack: at value 0.5 the result is already 8.8%
			// past end, and it settles back on end at value 1.
			value -= 1;
			return (end - start) * (value * value * ((s + 1) * value + s) + 1) + start;
		}
	}
}
