// Stand-in for the Procurios.Public JSON library: encodes through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Procurios.Public
{
	public static class JSON
	{
		/// <summary>
		/// A Hashtable enumerates in the order of per-process string hashes, so its keys are sorted
		/// to keep runs repeatable.
		/// </summary>
		public static string JsonEncode(object json)
		{
			IDictionary table = json as IDictionary;
			if (table != null)
			{
				SortedDictionary<string, object> sorted = new SortedDictionary<string, object>(StringComparer.Ordinal);
				foreach (DictionaryEntry entry in table)
				{
					sorted[entry.Key.ToString()] = entry.Value;
				}
				json = sorted;
			}
			return JsonSerializer.Serialize(json);
		}
	}
}
