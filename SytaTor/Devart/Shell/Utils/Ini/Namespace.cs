// The namespace of the shell's INI-file helpers that 017's CommonSettings imports; none of the
// types it uses from it is missing, so it is declared empty.
namespace Devart.Shell.Utils.Ini
{
}
