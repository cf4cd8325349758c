namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A column's reference to its data type: Object is the type's model (null until a user type
	/// is resolved), BaseType the model of the type a user type is made on (an enum, a domain's
	/// type), or the type itself.
	/// </summary>
	public interface IDataTypeReference : IDbObjectReference
	{
		new IDataTypeModel Object { get; set; }

		IDbObjectModel BaseType { get; }
	}
}
