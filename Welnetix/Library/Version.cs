/*
 * Exposes the library version as a compile-time constant string.
 */
namespace Welnetix.Library
{
	public class Version
	{
		public const string Number = "5.4.5.1";
	}
}
