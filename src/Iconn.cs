/*
 * Holds one string value in its iconn property, nothing else.
 */
namespace ALSAVEX
{
    public class Iconn
    {
        public string iconn { get; set; }
    }
}
