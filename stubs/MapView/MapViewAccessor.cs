/*
 * Stand-in for the shell's map view service (LANNOLOR.Amelia.MapView.Interface.Services): the module only
 * asks for it and keeps it, so it has no members.
 */
using LANNOLOR.Amelia.MapView.Interface.Services;

namespace LANNOLOR.Amelia.MapView.Interface.Services
{
    /// <summary>The shell's map view.</summary>
    public interface IMapViewAccessor
    {
    }
}

namespace LANNOLOR.Amelia.MapView.Services
{
    /// <summary>A map view service with nothing to offer.</summary>
    public class MapViewAccessor : IMapViewAccessor
    {
    }
}
