using System;
using System.Collections.Generic;
using Realms;
namespace ALSAVEX
{
	/// <summary>
	/// Stored by Realm. Only these public auto-properties become stored fields, so renaming one
	/// changes the stored schema.
	/// </summary>
	public class Actualites : RealmObject
	{
		#region Methods
		/// <summary>
		/// Plain wrapper, not a RealmObject, so Realm never stores it. It only groups a list of
		/// records.
		/// </summary>
		public class RootObject
		{
			/// <summary>
			/// Items built with new stay unmanaged until added to a realm.
			/// </summary>
			public List<Actualites> actualite { get; set; }
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the date gmt.
		/// </summary>
		/// <value>The date gmt.</value>
		[Preserve]
		public DateTimeOffset date_gmt { get; set; }
		/// <summary>
		/// Gets or sets the modified gmt.
		/// </summary>
		/// <value>The modified gmt.</value>
		[Preserve]
		public DateTimeOffset modified_gmt { get; set; }
		/// <summary>
		/// Gets or sets the link.
		/// </summary>
		/// <value>The link.</value>
		[Preserve]
		public string link { get; set; }
		/// <summary>
		/// Gets or sets the featured media.
		/// </summary>
		/// <value>The featured media.</value>
		[Preserve]
		public string featured_media { get; set; }
		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		[Preserve]
		public string title { get; set; }
		/// <summary>
		/// Gets or sets the excerpt.
		/// </summary>
		/// <value>The excerpt.</value>
		[Preserve]
		public string excerpt { get; set; }
		/// <summary>
		/// Gets or sets the excerpt complete.
		/// </summary>
		/// <value>The excerpt complete.</value>
		[Preserve]
		public string excerpt_complete { get; set; }

	}

	#endregion
}
