/*
 * Registers Screen with DependencyService as the IScreen implementation; its Version is the
 * version of the assembly that holds Screen.
 */
using ALSAVEX.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(Screen))]
namespace ALSAVEX.Interfaces
{
    public interface IScreen
    {
        string Version { get; }
    }

    public class Screen : IScreen
    {
        public string Version
        {
            get { return typeof(Screen).Assembly.GetName().Version.ToString(); }
        }
    }
}
