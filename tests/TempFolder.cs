using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Services;
using Xunit;

namespace ImportUI.Tests
{
    /// <summary>
    /// A temporary folder for a test's files, deleted after the test; runs ogr2ogr to make spatial test data.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public virtual void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        protected string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>Loads a copy of the model database's shipped file, made in the folder.</summary>
        protected ModelDatabase CopyOfModel()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ModelDatabase.xml"), PathOf("model.xml"));
            return new ModelDatabase(PathOf("model.xml"));
        }

        // Converts GeoJSON text into the destination (format by its extension).
        protected void Ogr2Ogr(string destination, string geoJson)
        {
            File.WriteAllText(PathOf("features.geojson"), geoJson);
            string args = string.Join(" ", new[] { destination, PathOf("features.geojson") }.Select(a => "\"" + a + "\""));
            using (Process process = Process.Start(new ProcessStartInfo("ogr2ogr", args) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        protected static string Features(params string[] features)
        {
            return "{\"type\":\"FeatureCollection\",\"features\":[" + string.Join(",", features) + "]}";
        }

        protected static string Feature(string properties, string geometryType, string coordinates)
        {
            return "{\"type\":\"Feature\",\"properties\":{" + properties + "},\"geometry\":{\"type\":\"" + geometryType + "\",\"coordinates\":" + coordinates + "}}";
        }
    }
}
