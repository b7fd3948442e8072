/*
 * Wraps a string-keyed dictionary, either its own or one passed in, such as a parsed JSON reply,
 * and reads and writes it by value type. Adders overwrite an existing key and store nested objects
 * as their raw dictionaries. Getters accept both what the adders store and the long, double and
 * dictionary values of a JSON reply, and give null for a missing key or a value of the wrong type.
 */
namespace Zendenor
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class DataObject : IDataObject
	{
		private readonly IDictionary<string, object> data;

		public DataObject() : this(new Dictionary<string, object>())
		{
		}

		public DataObject(IDictionary<string, object> data)
		{
			// The dictionary is not copied, so changes made through this object are seen by
			// everyone else holding it, and the other way round.
			this.data = data;
		}

		public IDictionary<string, object> Data
		{
			get { return data; }
		}

		public bool ContainsKey(string key)
		{
			return data.ContainsKey(key);
		}

		#region Add

		public void Add(string key, object value)
		{
			data[key] = value;
		}

		public void AddInt(string key, int? value)
		{
			data[key] = value;
		}

		public void AddFloat(string key, float? value)
		{
			data[key] = value;
		}

		public void AddBoolean(string key, bool? value)
		{
			data[key] = value;
		}

		public void AddString(string key, string value)
		{
			data[key] = value;
		}

		public void AddDataObject(string key, IDataObject value)
		{
			// Stores the inner dictionary, not the wrapper, so GetDataObject later gives a new
			// DataObject over that same dictionary.
			data[key] = value == null ? null : value.Data;
		}

		public void AddIntList(string key, List<int> value)
		{
			data[key] = value;
		}

		public void AddFloatList(string key, List<float> value)
		{
			data[key] = value;
		}

		public void AddStringList(string key, List<string> value)
		{
			data[key] = value;
		}

		public void AddDataObjectList(string key, List<IDataObject> value)
		{
			data[key] = value == null ? null : value.ConvertAll<object>(item => item == null ? null : item.Data);
		}

		#endregion

		#region Get

		public int? GetInt(string key)
		{
			double? number = ToNumber(Get(key));
			// The cast truncates toward zero: a stored 2.9 reads as 2, and -2.9 reads as -2.
			return number.HasValue ? (int)number.Value : (int?)null;
		}

		public float? GetFloat(string key)
		{
			double? number = ToNumber(Get(key));
			return number.HasValue ? (float)number.Value : (float?)null;
		}

		public bool? GetBoolean(string key)
		{
			// Only a stored bool matches; a number, or the string "true", gives null.
			return Get(key) as bool?;
		}

		public string GetString(string key)
		{
			return Get(key) as string;
		}

		public IDataObject GetDataObject(string key)
		{
			return ToDataObject(Get(key));
		}

		public List<int> GetIntList(string key)
		{
			// An item that is not a number becomes 0 instead of being skipped, so a list holding
			// 1, "a" and 3 reads as 1, 0, 3.
			return GetList(key, item => (int)ToNumber(item).GetValueOrDefault());
		}

		public List<float> GetFloatList(string key)
		{
			return GetList(key, item => (float)ToNumber(item).GetValueOrDefault());
		}

		public List<string> GetStringList(string key)
		{
			return GetList(key, item => item as string);
		}

		public List<IDataObject> GetDataObjectList(string key)
		{
			return GetList(key, ToDataObject);
		}

		#endregion

		private object Get(string key)
		{
			object value;
			data.TryGetValue(key, out value);
			return value;
		}

		private List<T> GetList<T>(string key, Func<object, T> convert)
		{
			// A missing key or a value that is not a list gives null, not an empty list; a string
			// is not an IList, so it gives null too.
			IList list = Get(key) as IList;
			if (list == null)
				return null;

			List<T> result = new List<T>(list.Count);
			foreach (object item in list)
				result.Add(convert(item));
			return result;
		}

		// A JSON reply holds numbers as long or double; values added by the game keep their own type.
		private static double? ToNumber(object value)
		{
			switch (value)
			{
				case long l: return l;
				case int i: return i;
				case double d: return d;
				case float f: return f;
				default: return null;
			}
		}

		// Nested objects arrive as dictionaries (a JSON reply) or as data objects.
		private static IDataObject ToDataObject(object value)
		{
			IDictionary<string, object> dictionary = value as IDictionary<string, object>;
			return dictionary != null ? new DataObject(dictionary) : value as IDataObject;
		}
	}
}
