// The namespace of the comparison's option types that the report renderers of 003 import; none
// of the types they use from it is missing, so it is declared empty.
namespace Devart.SytaTor.Compare.Options
{
}
