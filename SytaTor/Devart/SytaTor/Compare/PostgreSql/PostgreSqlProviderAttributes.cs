/*
 * Holds the connection settings for a PostgreSQL source or target, extending the base attributes
 * with a port number.
 */
using Devart.Shell;
using Devart.Shell.Common;

using Devart.Data;
using Devart.Data.PostgreSql;

using Devart.SytaTor;
using Devart.SytaTor.Common;
using Devart.SytaTor.Compare;

using Devart.SytaTor.DbObjects;



namespace Devart.SytaTor.Compare.PostgreSql
{
	public class PostgreSqlProviderAttributes : ProviderAttributes
	{
		#region Fields

        /// <summary>
        /// Zero means no port was given; the connection builder then keeps its own port.
        /// </summary>
        private int port;
        private string instance = string.Empty;
        #endregion

		#region Constructor
		public PostgreSqlProviderAttributes(StorageTypes providerType)
			: base(providerType)
		{
		}
		#endregion

		#region Properties

        public int Port
        {
            get { return this.port; }
            set { this.port = value; }
        }

		#endregion
	}
}
