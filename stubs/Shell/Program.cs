/*
 * Stand-in for the modelling shell: makes the root WorkItem with the services the import module asks for
 * (the model database from its file, the setup accessor with the map projection, the map view accessor),
 * loads the module through its start class and shows a main window whose Tools menu opens the module's
 * views in floating windows. When the module fires DataBaseChanged, it writes the model database back to
 * its file. Its own folder goes first on PATH, so that the notepad.exe stand-in beside it shows the error log.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.DataModule.Services;
using LANNOLOR.Amelia.Infrastructure.Interface.Constants;
using LANNOLOR.Amelia.MapView.Interface.Services;
using LANNOLOR.Amelia.MapView.Services;
using LANNOLOR.Amelia.Navigator.Interface.Services;
using LANNOLOR.Amelia.Navigator.Services;
using LANNOLOR.Amelia.Tools.ImportUI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANNOLOR.Amelia.Shell
{
    public static class Program
    {
        /// <summary>Starts the shell: AmeliaShell.exe [model database file].</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            string databasePath = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["ModelDatabase"];
            var database = new ModelDatabase(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, databasePath)));

            var mainForm = new Form { Text = "Amelia - " + database.DatabaseName, Width = 800, Height = 500 };
            var toolsMenu = new ToolStripMenuItem("&Tools");
            var menu = new MenuStrip();
            menu.Items.Add(toolsMenu);
            mainForm.MainMenuStrip = menu;
            mainForm.Controls.Add(menu);

            var rootWorkItem = new WorkItem();
            rootWorkItem.Services.Add<IDataTableContainer>(database);
            rootWorkItem.Services.Add<ISetupDataAccessor>(new SetupDataAccessor(ConfigurationManager.AppSettings["MapProjection"]));
            rootWorkItem.Services.Add<IMapViewAccessor>(new MapViewAccessor());
            rootWorkItem.Workspaces.Add(new DockManagerWorkspace(mainForm), WorkspaceNames.DockManagerWorkspace);
            rootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.ToolsMenu, toolsMenu.DropDownItems);
            rootWorkItem.Items.Add(new DatabaseWriter(database));

            rootWorkItem.Items.AddNew<Module>().Load();
            Application.Run(mainForm);
        }
    }

    /// <summary>Writes the model database back to its file when the module has changed it.</summary>
    public class DatabaseWriter
    {
        private readonly ModelDatabase _database;

        public DatabaseWriter(ModelDatabase database)
        {
            _database = database;
        }

        [EventSubscription("DataBaseChanged")]
        public void OnDataBaseChanged(object sender, DbChangeEventArgs e)
        {
            _database.Save();
        }
    }
}
