// The namespace that 009's CSharpCodeGenerator.cs (and PgDbObjectTransformer, which stays out)
// imports; none of the types it uses from it is missing, so it is declared empty.
namespace Devart.SytaTor.Core
{
}
