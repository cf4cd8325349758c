// The namespace of the MS SQL provider that 010's SqlMetadataSql imports; none of the types it
// uses from it is missing, so it is declared empty.
namespace JallaRel.SqlServer
{
}
