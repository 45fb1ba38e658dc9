/*
 * Holds one process-wide SimpleInjector container in a static field.
 */
using SimpleInjector;

namespace Ralsaza.Common.Setup.Helpers
{
	public static class DIHelper
	{
		public static readonly Container Container = new Container();
	}
}
