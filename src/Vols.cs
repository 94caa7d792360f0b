/*
 * Declares the flight record stored with Realm: every property is a string except date_Save, a
 * DateTimeOffset, and the nested RootObject only wraps a list of Vols under vol.
 */
using System.Collections.Generic;
using Realms;

namespace ALSAVEX
{
	/// <summary>
	/// Preserve with AllMembers keeps all members of the class when the linker trims unused code.
	/// </summary>
	[Preserve(AllMembers = true)]
    public class Vols : RealmObject
	{
		public class RootObject
		{
			public List<Vols> vol { get; set; }
		}

		public string link { get; set; }
		public string description { get; set; }

		public string slug { get; set; }
		public string af_flight_day { get; set; }
		public string af_company { get; set; }
		public string af_origin { get; set; }
		public string af_origin_name { get; set; }
		public string af_plane { get; set; }
		public string af_flight_date_arrival { get; set; }
		public string af_flight_date_departure { get; set; }
		public string af_destination { get; set; }
		public string af_destination_name { get; set; }
		public string af_note { get; set; }
		public string arrivee { get; set; }
		public string logo_company { get; set; }
		public System.DateTimeOffset date_Save { get; set; }
	}
}
