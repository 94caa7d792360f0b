using System;
namespace ALSAVEX
{
	/// <summary>
	/// Vols Class list of flights.
	/// </summary>
	public class VolsClass : IEquatable<VolsClass>
	{

		#region Properties
		/// <summary>
		/// Gets or sets the link.
		/// </summary>
		/// <value>The link.</value>
		public string link { get; set; }
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string description { get; set; }
		/// <summary>
		/// Gets or sets the slug.
		/// </summary>
		/// <value>The slug.</value>
		public string slug { get; set; }
		/// <summary>
		/// Gets or sets the af_flight day.
		/// </summary>
		/// <value>The af_flight day.</value>
		public string af_flight_day { get; set; }
		/// <summary>
		/// Gets or sets the af company.
		/// </summary>
		/// <value>The af company.</value>
		public string af_company { get; set; }
		/// <summary>
		/// Gets or sets the af origin.
		/// </summary>
		/// <value>The af origin.</value>
		public string af_origin { get; set; }
		/// <summary>
		/// Gets or sets the af plane.
		/// </summary>
		/// <value>The af plane.</value>
		public string af_plane { get; set; }
		/// <summary>
		/// Gets or sets the af flight date arrival.
		/// </summary>
		/// <value>The af flight date arrival.</value>
		public string af_flight_date_arrival { get; set; }
		/// <summary>
		/// Gets or sets the af flight date departure.
		/// </summary>
		/// <value>The af flight date departure.</value>
		public string af_flight_date_departure { get; set; }
		/// <summary>
		/// Gets or sets the af destination.
		/// </summary>
		/// <value>The af destination.</value>
		public string af_destination { get; set; }
		/// <summary>
		/// Gets or sets the af note.
		/// </summary>
		/// <value>The af note.</value>
		public string af_note { get; set; }
		/// <summary>
		/// Gets or sets the arrivee.
		/// </summary>
		/// <value>The arrivee.</value>
		public string arrivee { get; set; }
		/// <summary>
		/// Gets or sets the logo company.
		/// </summary>
		/// <value>The logo company.</value>
		public string logo_company { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the arrival.
		/// </summary>
		/// <value>The arrival.</value>
		public string Arrival_ { get { return af_flight_date_arrival; } }
		/// <summary>
		/// Gets the departure.
		/// </summary>
		/// <value>The departure.</value>
		public string Departure_ { get { return af_flight_date_departure; } }
		/// <summary>
		/// Equals the specified other.
		/// </summary>
		/// <param name="other">Other.</param>
		public bool Equals(VolsClass other)
		{
			// Two flights are equal when af_flight_day matches, whatever their other fields. So
			// two flights on the same day count as one in sets and Distinct.
			if (other == null)
				return false;
			// compare text 
			if (this.af_flight_day == other.af_flight_day)
				return true;
			return false;
		}

		/// <summary>
		/// Equals the specified obj.
		/// </summary>
		/// <returns><c>true</c>, if specified obj was equaled, <c>false</c> otherwise.</returns>
		/// <param name="obj">Object.</param>
		public override bool Equals(object obj)
		{
			// An object of another type is never equal, even with the same day text.
			if (obj == null) return false;
			VolsClass objAsVols = obj as VolsClass;
			if (objAsVols == null) return false;
			else return Equals(objAsVols);
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// The hash is based on af_flight_day alone to stay consistent with Equals. A null day
			// hashes like "", and two null days compare equal.
			return (this.af_flight_day ?? string.Empty).GetHashCode();
		}

		/// <summary>
		/// Operator ==
		/// </summary>
		/// <param name="vols1">Vols1.</param>
		/// <param name="vols2">Vols2.</param>
		public static bool operator ==(VolsClass vols1, VolsClass vols2)
		{
			// The cast to object avoids calling this operator again. Object.Equals gives true only
			// when both sides are null.
			if ((object)vols1 == null || (object)vols2 == null)
				return Object.Equals(vols1, vols2);

			return vols1.Equals(vols2);
		}

		/// <summary>
		/// Operator !=
		/// </summary>
		/// <param name="vols1">Vols1.</param>
		/// <param name="vols2">Vols2.</param>
		public static bool operator !=(VolsClass vols1, VolsClass vols2)
		{
			// This mirrors operator ==, so != is always its exact negation, including for nulls.
			if ((object)vols1 == null || (object)vols2 == null)
				return !Object.Equals(vols1, vols2);

			return !(vols1.Equals(vols2));
		}
		#endregion
	}
}
