/*
 * Extension methods give Hashtable, string dictionaries and JSON strings a short call syntax for
 * MiniJSON encoding and decoding.
 */
using System.Collections;
using System.Collections.Generic;
namespace XUPorterJSON {
	public static class MiniJsonExtensions {
		public static string toJson( this Hashtable obj ) {
			return MiniJSON.jsonEncode( obj );
		}
		
		public static string toJson( this Dictionary<string,string> obj ) {
			return MiniJSON.jsonEncode( obj );
		}
		
		public static ArrayList arrayListFromJson( this string json ) {
			// The "as" casts return null when the decoded JSON is not of the requested collection
			// type.
			return MiniJSON.jsonDecode( json ) as ArrayList;
		}
		
		public static Hashtable hashtableFromJson( this string json ) {
			return MiniJSON.jsonDecode( json ) as Hashtable;
		}
	}
}
