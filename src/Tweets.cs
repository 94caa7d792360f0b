using System.Collections.Generic;
namespace ALSAVEX
{
	#region Class Tweerts
	/// <summary>
	/// Tweeter for Tweeter Bouton
	/// </summary>
	public class TweetsClass
	{

		#region Properties

		/// <summary>
		/// Root object.
		/// </summary>
		public class RootObject
		{
			/// <summary>
			/// Gets or sets the coordinates.
			/// </summary>
			/// <value>The coordinates.</value>
			public object coordinates { get; set; }
			/// <summary>
			/// Gets or sets the favorited.
			/// </summary>
			/// <value>The favorited.</value>
			public bool favorited { get; set; }
			/// <summary>
			/// Gets or sets the truncated.
			/// </summary>
			/// <value>The truncated.</value>
			public bool truncated { get; set; }
			/// <summary>
			/// Gets or sets the created at.
			/// </summary>
			/// <value>The created at.</value>
			public string created_at { get; set; }
			/// <summary>
			/// Gets or sets the identifier string.
			/// </summary>
			/// <value>The identifier string.</value>
			public string id_str { get; set; }
			/// <summary>
			/// Gets or sets the entities.
			/// </summary>
			/// <value>The entities.</value>
			public Entities entities { get; set; }
			/// <summary>
			/// Gets or sets the in reply to user identifier string.
			/// </summary>
			/// <value>The in reply to user identifier string.</value>
			public object in_reply_to_user_id_str { get; set; }
			/// <summary>
			/// Gets or sets the contributors.
			/// </summary>
			/// <value>The contributors.</value>
			public object contributors { get; set; }
			/// <summary>
			/// Gets or sets the text.
			/// </summary>
			/// <value>The text.</value>
			public string text { get; set; }
			/// <summary>
			/// Gets or sets the retweet count.
			/// </summary>
			/// <value>The retweet count.</value>
			public int retweet_count { get; set; }
			/// <summary>
			/// Gets or sets the in reply to status identifier string.
			/// </summary>
			/// <value>The in reply to status identifier string.</value>
			public object in_reply_to_status_id_str { get; set; }
			/// <summary>
			/// Gets or sets the identifier.
			/// </summary>
			/// <value>The identifier.</value>
			public object id { get; set; }
			/// <summary>
			/// Gets or sets the geo.
			/// </summary>
			/// <value>The geo.</value>
			public object geo { get; set; }
			/// <summary>
			/// Gets or sets the retweeted.
			/// </summary>
			/// <value>The retweeted.</value>
			public bool retweeted { get; set; }
			/// <summary>
			/// Gets or sets the possibly sensitive.
			/// </summary>
			/// <value>The possibly sensitive.</value>
			public bool possibly_sensitive { get; set; }
			/// <summary>
			/// Gets or sets the in reply to user identifier.
			/// </summary>
			/// <value>The in reply to user identifier.</value>
			public object in_reply_to_user_id { get; set; }
			/// <summary>
			/// Gets or sets the place.
			/// </summary>
			/// <value>The place.</value>
			public object place { get; set; }
			/// <summary>
			/// Gets or sets the in reply to screen name.
			/// </summary>
			/// <value>The in reply to screen name.</value>
			public object in_reply_to_screen_name { get; set; }
			/// <summary>
			/// Gets or sets the source.
			/// </summary>
			/// <value>The source.</value>
			public string source { get; set; }
			/// <summary>
			/// Gets or sets the in reply to status identifier.
			/// </summary>
			/// <value>The in reply to status identifier.</value>
			public object in_reply_to_status_id { get; set; }
			/// <summary>
			/// Gets or sets the URL.
			/// </summary>
			/// <value>The URL.</value>
			public string url { get; set; }

		}

		/// <summary>
		/// Entities.
		/// </summary>
		public class Entities
		{
			/// <summary>
			/// Gets or sets the urls.
			/// </summary>
			/// <value>The urls.</value>
			public List<Url> urls { get; set; }
			/// <summary>
			/// Gets or sets the hashtags.
			/// </summary>
			/// <value>The hashtags.</value>
			public List<object> hashtags { get; set; }
			/// <summary>
			/// Gets or sets the user mentions.
			/// </summary>
			/// <value>The user mentions.</value>
			public List<object> user_mentions { get; set; }
		}
		#endregion

		/// <summary>
		/// Url.
		/// </summary>
		public class Url
		{
			/// <summary>
			/// Gets or sets the expanded URL.
			/// </summary>
			/// <value>The expanded URL.</value>
			public string expanded_url { get; set; }
			/// <summary>
			/// Gets or sets the URL.
			/// </summary>
			/// <value>The URL.</value>
			public string url { get; set; }
			/// <summary>
			/// Gets or sets the indices.
			/// </summary>
			/// <value>The indices.</value>
			public List<int> indices { get; set; }
			/// <summary>
			/// Gets or sets the display URL.
			/// </summary>
			/// <value>The display URL.</value>
			public string display_url { get; set; }
		}
	}


	#endregion
}
