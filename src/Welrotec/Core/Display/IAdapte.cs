/*
 * Declares a single Adapte method for types to implement.
 */
namespace Welrotec.Core.Display
{
	public interface IAdapte
	{
		void Adapte();
	}

}
