/*
 * Defines two column warning codes as separate single-bit flags that can be combined.
 */
using System;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.Compare.PostgreSql
{
    public class PgSqlColumnWarningTypes
    {
        public const Int32 DifferentEnums = 0x00000800;
        public const Int32 DataTypeNotSupported = 0x00001000;
    }
}
