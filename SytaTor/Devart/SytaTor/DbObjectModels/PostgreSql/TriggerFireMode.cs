/*
 * Trigger firing modes; OriginMode is 0, so it is the default value.
 */
namespace Devart.SytaTor.DbObjectModels.PostgreSql {
	public enum TriggerFireMode {
		OriginMode,
		Disabled,
		ReplicaMode,
		Always
	}
}
