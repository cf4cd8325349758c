/*
 * Rule event kinds with implicit values, from Select 0 to Delete 3.
 */
namespace Devart.SytaTor.DbObjectModels.PostgreSql {
	public enum RuleEventType {
		Select,
		Insert,
		Update,
		Delete
	}
}
