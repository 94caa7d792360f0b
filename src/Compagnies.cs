using System.Collections.Generic;
using Realms;
namespace ALSAVEX
{
	/// <summary>
	/// Stored by Realm. All three fields are strings, so an unset value stays null rather than
	/// empty.
	/// </summary>
	public class Compagnies : RealmObject
	{
		#region  Methods
		/// <summary>
		/// Not a RealmObject, so Realm never stores it. It only holds a list of companies.
		/// </summary>
		public class RootObject
		{
			public List<Compagnies> compagnie { get; set; }
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the name company.
		/// </summary>
		/// <value>The name company.</value>
		[Preserve]
		public string name_company { get; set; }
		/// <summary>
		/// Gets or sets the logo company.
		/// </summary>
		/// <value>The logo company.</value>
		[Preserve]
		public string logo_company { get; set; }
		/// <summary>
		/// Gets or sets the URL company.
		/// </summary>
		/// <value>The URL company.</value>
		[Preserve]
		public string url_company { get; set; }
		#endregion
	}
}
