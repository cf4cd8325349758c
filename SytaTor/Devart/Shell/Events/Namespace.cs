// The namespace of the shell's event types that 017's DatabaseProviderModule imports; none of the
// types it uses from it is missing, so it is declared empty.
namespace Devart.Shell.Events
{
}
