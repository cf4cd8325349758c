/*
 * Whether system objects are included: all, only system, or none; All is 0, the default.
 */
namespace Devart.SytaTor.PostgreSql {
	public enum DbObjectTypes {
		All,
		OnlySystem,
		NoSystem
	}
}
