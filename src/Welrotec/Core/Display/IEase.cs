/// <summary>
/// Easing delegate and an interface for choosing and applying easing.
/// </summary>
public delegate float EasingFunction(float start, float end, float Value);

namespace Welrotec.Core.Display
{
	public interface IEaseTween
	{
		void GetEasingFunction();

		float ApplyEasing(float start, float end, float value);

	}

}
