/*
 * Stand-in for the shell's project setup service (LANNOLOR.Amelia.Navigator.Interface.Services):
 * the map projection of the project, given to the stand-in when it is made.
 */
using LANNOLOR.Amelia.Navigator.Interface.Services;

namespace LANNOLOR.Amelia.Navigator.Interface.Services
{
    /// <summary>The project's setup data.</summary>
    public interface ISetupDataAccessor
    {
        /// <summary>The map projection of the project (an EPSG code or a WKT), or null.</summary>
        string GetMapProjectionString();
    }
}

namespace LANNOLOR.Amelia.Navigator.Services
{
    /// <summary>Setup data with a fixed map projection.</summary>
    public class SetupDataAccessor : ISetupDataAccessor
    {
        private readonly string _projection;

        public SetupDataAccessor(string projection)
        {
            _projection = projection;
        }

        public string GetMapProjectionString()
        {
            return _projection;
        }
    }
}
