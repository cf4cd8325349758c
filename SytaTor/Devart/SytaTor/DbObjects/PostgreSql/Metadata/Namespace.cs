// The namespace Devart.SytaTor.DbObjects.PostgreSql.Metadata, which 003 imports; none of the types it uses from it is missing, so it is
// declared empty.
namespace Devart.SytaTor.DbObjects.PostgreSql.Metadata
{
}
