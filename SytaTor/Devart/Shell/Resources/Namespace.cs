// The namespace Devart.Shell.Resources, which 003 imports; none of the types it uses from it is missing, so it is
// declared empty.
namespace Devart.Shell.Resources
{
}
