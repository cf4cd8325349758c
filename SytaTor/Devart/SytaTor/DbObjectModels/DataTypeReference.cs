/*
 * Refers to a data type model, giving a typed view of the referenced object and the type it is
 * based on.
 */
namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A reference to a data type model.
	/// </summary>
	public class DataTypeReference : DbObjectReference, IDataTypeReference
	{
		IDataTypeModel IDataTypeReference.Object
		{
			get { return Object as IDataTypeModel; }
			set { Object = value; }
		}

		public IDbObjectModel BaseType
		{
			get
			{
				DataTypeModel type = Object as DataTypeModel;
				// Uses the base type only when the model is a DataTypeModel whose base reference
				// resolved; otherwise the referenced object itself.
				return type != null && type.BaseType != null && type.BaseType.Object != null ? type.BaseType.Object : Object;
			}
		}
	}
}
