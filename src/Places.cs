using System;
using System.Collections.Generic;

namespace ALSAVEX
{
	/// <summary>
	/// Google Places autocomplete.
	/// </summary>
	public class SearchClass
	{
		public class Prediction
		{
			/// <summary>
			/// Lower-case names mirror the JSON field names of the response; renaming them stops
			/// the fields from binding.
			/// </summary>
			public string description { get; set; }
			public string place_id { get; set; }
		}
	}

	/// <summary>
	/// Google Places details: the place's location.
	/// </summary>
	public class PlaceIdClass
	{
		public class Location
		{
			public double lat { get; set; }
			public double lng { get; set; }
		}
	}

	/// <summary>
	/// Google Places search around a location.
	/// </summary>
	public class TextSearchClass
	{
		public class TextSearch
		{
			public string status { get; set; }
			public List<Result> results { get; set; }
			/// <summary>
			/// Google sends this only when more results exist, and a later request passes it to
			/// fetch the next page.
			/// </summary>
			public string next_page_token { get; set; }
		}

		public class Geometry
		{
			/// <summary>
			/// Reuses PlaceIdClass.Location, so details and search results share one lat/lng shape.
			/// </summary>
			public PlaceIdClass.Location location { get; set; }
		}

		public class Result
		{
			public string name { get; set; }
			public string formatted_address { get; set; }
			public string icon { get; set; }
			public string place_id { get; set; }
			/// <summary>
			/// Rating is kept as text, not a number.
			/// </summary>
			public string rating { get; set; }
			public string distance { get; set; }
			public string duration { get; set; }
			public string next_page_token { get; set; }
			public Geometry geometry { get; set; }
		}
	}
}

namespace ALSAVEX.DistanceMatrix
{
	/// <summary>
	/// Google Distance Matrix: distance and driving time from the airport.
	/// </summary>
	public class Result
	{
		public string distance { get; set; }
		public string duration { get; set; }
	}
}

namespace ALSAVEX.Weather
{
	/// <summary>
	/// One 3-hour forecast of OpenWeatherMap.
	/// </summary>
	public class ListWeather2
	{
		/// <summary>
		/// Typed as DateTime, so the incoming text has to parse as a date.
		/// </summary>
		public DateTime dt_txt { get; set; }
		public double temp { get; set; }
		public double temp_min { get; set; }
		public double temp_max { get; set; }
		public double pressure { get; set; }
		public int humidity { get; set; }
		public string description { get; set; }
		public string icon { get; set; }
	}
}
