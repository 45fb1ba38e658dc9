using System;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;

namespace Ralsaza.Common.Setup.Helpers
{
	public static class RegistryHelper
	{
		/// <summary>
		/// The product code of the installed product with this upgrade code, or null when none is
		/// installed.
		/// </summary>
		public static Guid? GetProductCode(Guid upgradeCode)
		{
			return ProductInstallation.GetRelatedProducts(upgradeCode.ToString("B"))
				.Select(p => (Guid?)new Guid(p.ProductCode))
				.FirstOrDefault();
		}
	}
}
