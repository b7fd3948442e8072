/*
 * The contract for a string-keyed bag of typed values: nullable scalar adders and getters, string,
 * nested-object and list accessors, and Data, the dictionary underneath.
 */
namespace Zendenor
{
	using System.Collections.Generic;

	public interface IDataObject
	{
		/// <summary>
		/// DataObject.AddDataObject keeps a nested object only as this dictionary, so whatever this
		/// returns is what gets stored.
		/// </summary>
		IDictionary<string, object> Data { get; }

		bool ContainsKey(string key);

		void Add(string key, object value);

		void AddInt(string key, int? value);

		void AddFloat(string key, float? value);

		void AddBoolean(string key, bool? value);

		void AddString(string key, string value);

		void AddDataObject(string key, IDataObject value);

		void AddIntList(string key, List<int> value);

		void AddFloatList(string key, List<float> value);

		void AddStringList(string key, List<string> value);

		void AddDataObjectList(string key, List<IDataObject> value);

		int? GetInt(string key);

		float? GetFloat(string key);

		bool? GetBoolean(string key);

		string GetString(string key);

		IDataObject GetDataObject(string key);

		List<int> GetIntList(string key);

		List<float> GetFloatList(string key);

		List<string> GetStringList(string key);

		List<IDataObject> GetDataObjectList(string key);
	}
}
