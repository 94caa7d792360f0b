/*
 * Holds three settable strings, Libelle_Cat, Contains and link, and has no behaviour of its own.
 */
namespace ALSAVEX
{
    public class ServicePlus
    {
        public string Libelle_Cat { get; set; }
        public string Contains { get; set; }
        public string link { get; set; }

        public ServicePlus()
        {
        }
    }
}
