// The namespace Devart.SytaTor.Compare.Cache.Formatters, which 003 imports; none of the types it uses from it is missing, so it is
// declared empty.
namespace Devart.SytaTor.Compare.Cache.Formatters
{
}
