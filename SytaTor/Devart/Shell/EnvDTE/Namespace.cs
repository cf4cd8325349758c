// The namespace of the Visual Studio automation types that 017's DatabaseProviderModule imports
// (for the Visual Studio edition); none of the types it uses from it is missing, so it is
// declared empty.
namespace Devart.Shell.EnvDTE
{
}
