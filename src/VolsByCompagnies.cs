/*
 * Realm-stored flight record: schedule, company and airport fields are all plain strings, with one
 * typed save timestamp. The nested RootObject is not a RealmObject and only wraps a list of these
 * records under vol.
 */
using System;
using System.Collections.Generic;
using Realms;
namespace ALSAVEX
{
	public class VolsByCompagnies : RealmObject
	{
		public class RootObject
		{

			public List<VolsByCompagnies> vol { get; set; }
			#region Properties



		}

		[Preserve]
		public string link { get; set; }
		[Preserve]
		public string description { get; set; }
		[Preserve]
		public string slug { get; set; }
		[Preserve]
		public string af_flight_day { get; set; }
		[Preserve]
		public string af_company { get; set; }
		[Preserve]
		public string af_origin { get; set; }
		[Preserve]
		public string af_origin_name { get; set; }
		[Preserve]
		public string af_plane { get; set; }
		[Preserve]
		public string af_flight_date_arrival { get; set; }
		[Preserve]
		public string af_flight_date_departure { get; set; }
		[Preserve]
		public string af_destination { get; set; }
		[Preserve]
		public string af_destination_name { get; set; }
		[Preserve]
		public string af_note { get; set; }
		[Preserve]
		public string arrivee { get; set; }
		[Preserve]
		public string logo_company { get; set; }
		/// <summary>
		/// This is the only typed date; the flight dates above stay strings, so any ordering on
		/// them is textual.
		/// </summary>
		[Preserve]
		public DateTimeOffset date_Save { get; set; }
		#endregion
	}
}
