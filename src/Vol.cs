/*
 * Realm objects with string fields for flights, cities and notification ids; [Preserve] keeps each
 * property from being removed by the linker. Ville's field names match the city JSON that
 * GetfileVille deserializes.
 */
using Realms;
namespace ALSAVEX
{
	public class Vol : RealmObject
	{
		[Preserve]
		public string jour { get; set; }
		[Preserve]
		public string numero_vol { get; set; }
		[Preserve]
		public string type_avion { get; set; }
		[Preserve]
		public string compagnie { get; set; }
		[Preserve]
		public string provenance { get; set; }
		[Preserve]
		public string heure_arrivee { get; set; }
		[Preserve]
		public string heure_depart { get; set; }
		[Preserve]
		public string destination { get; set; }
		[Preserve]
		public string arrivee { get; set; }
	}

	public class Ville : RealmObject
	{
		[Preserve]
		public string code_ville { get; set; }
		[Preserve]
		public string name_ville { get; set; }
	}

	public class NotifID : RealmObject
	{
		[Preserve]
		public string id_string { get; set; }
	}
}
