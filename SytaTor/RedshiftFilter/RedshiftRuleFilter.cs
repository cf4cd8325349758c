/*
 * Decides which object types a synchronization strategy may enable or disable, based on whether
 * the target server reports itself as Amazon Redshift. The check runs once in the constructor, and
 * IsObjectSupported then answers from the stored flag.
 */
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Controllers;
using Devart.SytaTor.DbObjectModels.Controllers.PostgreSql;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.PostgreSql.Metadata;
using Devart.SytaTor.Compare.Cache.Formatters;
using System.Data;
using Devart.SytaTor.PostgreSql.Utils;
using System.Runtime;
using Devart.SytaTor.Compare.Cache.Validation;
using Devart.SytaTor.DbObjects.PostgreSql.Metadata;
using Devart.Shell;

namespace RedshiftFilter
{
	internal class RedshiftRuleFilter
	{
		/// <summary>
		/// Stays false when the server information does not support the IsAmazonRedshift property.
		/// </summary>
		private bool isRedshift;

		public RedshiftRuleFilter(IDataSynchronizationStrategy strategy)
		{
			var targetServerInformation = strategy.TargetConnectionSupport.ServerInformation;
			if (targetServerInformation.IsPropertySupported("IsAmazonRedshift"))
				this.isRedshift = (bool)targetServerInformation.GetProperty("IsAmazonRedshift");
		}

		public bool IsObjectSupported(string objectType)
		{
			if (this.isRedshift)
			{
				// These are exact, case-sensitive matches; any other type, for example "Index", is
				// allowed even on Redshift.
				if (objectType == "Rule" ||
					objectType == "Trigger" ||
					objectType == "ForeignKey" ||
					objectType == "Primary" ||
					objectType == "CheckConstraint")
				{
					return false;
				}

				return true;
			}

			return true;
		}
	}
}
