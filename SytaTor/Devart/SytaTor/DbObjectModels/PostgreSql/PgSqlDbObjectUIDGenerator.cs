using System;
using System.Collections.Specialized;
using System.Text;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents methods for DbObject UID creation.
    /// </summary>
    public static class PgSqlDbObjectUIDGenerator
    {
        /// <summary>
        /// Generates DbObject UID.
        /// </summary>
        /// <param name="names">The names.</param>
        /// <returns>String containing generated DbObject UID.</returns>
        /// <exception cref="System.ArgumentException">Empty dictionary for UIDs</exception>
        public static string Generate(NameValueCollection names)
        {
            // A null or empty collection is rejected because the trailing-dot removal below would
            // otherwise fail on an empty builder.
            if (names == null || names.Count == 0)
            {
                throw new ArgumentException("Empty dictionary for UIDs");
            }

            var identityBuilder = new StringBuilder();
            for (var i = 0; i < names.Count; i++)
            {
                // Each pair becomes key[value]. For example, Schema=public and Table=t1 give
                // "Schema[public].Table[t1]." before the last dot is trimmed.
                identityBuilder.AppendFormat("{0}[{1}].", names.AllKeys[i], names[i]);
            }

            // This drops the separator that follows the last pair.
            identityBuilder.Remove(identityBuilder.Length - 1, 1);
            return identityBuilder.ToString();
        }
    }
}
