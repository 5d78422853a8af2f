/*
 * Builds the application's model objects on construction by asking ModelFactory for each one by
 * name and folder. Defaults come from the install folder and options from the user and system
 * settings folders. The params constructor also builds descriptions from per-locale folders under
 * the install path. Options can be replaced, and they are written back only to the user folder.
 */
using System.Collections.Generic;
using System.Windows;
using FenleRix.Models.Assignments;
using FenleRix.Models.Device;
using FenleRix.Models.Common.Description;
using FenleRix.Models.Common.Options;
using FenleRix.Resources;

namespace FenleRix.Models
{
    public class CoreViewModel
    {
        private Descriptions _descriptions;
        private Defaults _defaultTasks;
        private GlobalOptions _globalOptions;

        /// <summary>
        /// The three paths are resolved once per instance by field initializers, which run before
        /// any constructor body and so are ready for both constructors.
        /// </summary>
        private string installPath = Calbelia.SpecialFolder.GetFolderPath(Calbelia.SpecialFolder.SpecialFolderId.InstallLocation);
        private string systemPath = Calbelia.SpecialFolder.GetFolderPath(Calbelia.SpecialFolder.SpecialFolderId.AppSystemSettings);
        private string userPath = Calbelia.SpecialFolder.GetFolderPath(Calbelia.SpecialFolder.SpecialFolderId.AppUserSettings);

        public CoreViewModel()
        {
            _defaultTasks = ModelFactory<Defaults>.CreateModel("defaults", installPath);
            _globalOptions = ModelFactory<GlobalOptions>.CreateModel("options", userPath, systemPath);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so defaults and options exist before
        /// descriptions are built. For example, locNames "en" with an install path of C:\App gives
        /// the folder C:\App\strings\en.
        /// </summary>
        public CoreViewModel(params string[] locNames)
            : this()
        {
            List<string> paths = new List<string>();
            foreach (string locName in locNames)
            {
                paths.Add(string.Format(@"{0}\strings\{1}", this.installPath, locName));
            }
            _descriptions = ModelFactory<Descriptions>.CreateModel("description", paths.ToArray());
        }

        public Defaults Defaults
        {
            get { return this._defaultTasks; }
        }

        /// <summary>
        /// Null when the object was built with the parameterless constructor.
        /// </summary>
        public Descriptions Descriptions
        {
            get { return this._descriptions; }
        }

        public GlobalOptions Options
        {
            get { return this._globalOptions; }
            set { _globalOptions = value; }
        }

        public bool SerializeGlobalOptions()
        {
            // Returns false without writing anything when no options were created or Options was
            // set to null.
            if (_globalOptions == null) return false;
            return ModelFactory<GlobalOptions>.SerializeModel(_globalOptions, "options", userPath);
        }
    }
}
