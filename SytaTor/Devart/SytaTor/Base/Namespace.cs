// A namespace that 003's command-line classes import; none of the types they use from it is
// missing, so it is declared empty.
namespace Devart.SytaTor.Base
{
}
