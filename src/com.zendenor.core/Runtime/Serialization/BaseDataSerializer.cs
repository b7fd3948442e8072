/*
 * Base for serializers between a type and IDataObject, with helpers that store a Vector3 as an
 * object holding X, Y and Z floats, singly or in lists.
 */
namespace Zendenor
{
	using System.Collections.Generic;
	using UnityEngine;

	public abstract class BaseDataSerializer<T> : IDataSerializer<T>
	{
		public abstract T FromIDataObject(IDataObject data);

		public abstract IDataObject ToIDataObject(T data);

		protected Vector3? ToVector3(IDataObject data)
		{
			if (data == null)
				return null;

			// A missing component reads as 0, so an object holding only X = 1 gives (1, 0, 0).
			return new Vector3(data.GetFloat("X") ?? 0f, data.GetFloat("Y") ?? 0f, data.GetFloat("Z") ?? 0f);
		}

		protected IDataObject ToIDataObject(Vector3 vector)
		{
			IDataObject data = new DataObject();
			data.AddFloat("X", vector.x);
			data.AddFloat("Y", vector.y);
			data.AddFloat("Z", vector.z);
			return data;
		}

		protected List<Vector3> ToVector3List(List<IDataObject> list)
		{
			// A null item becomes Vector3.zero rather than being dropped, so the list keeps its
			// length.
			return list == null ? null : list.ConvertAll(item => ToVector3(item) ?? default(Vector3));
		}

		protected List<IDataObject> ToIDataObjectList(List<Vector3> list)
		{
			return list == null ? null : list.ConvertAll(ToIDataObject);
		}
	}
}
