// The namespace of PostgreSQL catalog metadata that the compare parts import (003
// PgSqlComparisonService, PgSqlDatabaseMetadataProvider, the synchronization helper and
// strategies); none of the types they use from it is missing yet, so it is declared empty.
namespace Devart.SytaTor.PostgreSql.Metadata
{
}
