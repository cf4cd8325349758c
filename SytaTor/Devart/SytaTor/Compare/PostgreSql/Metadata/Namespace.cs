// The namespace of the PostgreSQL compare metadata that the compare parts import (003
// PgSqlDatabaseMetadataProvider and the synchronization helper); none of the types they use from
// it is missing yet, so it is declared empty.
namespace Devart.SytaTor.Compare.PostgreSql.Metadata
{
}
