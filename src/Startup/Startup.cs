/*
 * Names and folders shared by the agent: executable and subfolder names, the version file name,
 * and the machine-wide Programs menu and Program Files folders.
 */
using Akka.Actor;
using System;

namespace ValnoRen.Update.Agent.Startup
{
    public class Startup
    {
        public const string WebApplication = "VALNOREN.Client.Server";
        public const string ValnorenService = "VALNOREN.Launcher";
        public const string LaunchApp = "Valnoren";
        public const string WebApplicationPath = "WebApp";
        public const string ValnorenServicePath = "ValnoRen";
        public const string FilenameVersion = "AppVersion.json";

        public static string StartMenu
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            }
        }
        /// <summary>
        /// Root of the install: ValnorenServicePath goes under it, and WebApplicationPath one level
        /// deeper.
        /// </summary>
        public static string SourcePath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            }
        }

    }
}
