// Namespaces that 003's command-line classes import; none of the types they use from them is
// missing, so they are declared empty.
namespace Devart.SytaTor.Common
{
}

namespace Devart.SytaTor.Common.PostgreSql
{
}
