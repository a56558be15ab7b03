using System.IO;
using System;
using System.Xml.Serialization;

namespace AssetEditorNS
{
    /// <summary>
    /// Console launcher that starts the native engine in asset-editing mode.
    /// </summary>
    class AssetEditor
    {
        private const string mGameLibName = "plugins\\GameManager.dll";
        private static string[] mOptions;
        private static string mSettingsName = "WrapperSettings.xml";
        private static string mCommandLine = "start_up_mode=depot";

        [System.Runtime.InteropServices.DllImport(mGameLibName, EntryPoint = "RWInitForWrapper", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int RWInitForWrapper(string commandLine, string[] options, bool assetEditor);
        [System.Runtime.InteropServices.DllImport(mGameLibName, EntryPoint = "RWTestCurrentSettings", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern bool RWTestCurrentSettings(int width, int height, int aa, bool fs);
        [System.Runtime.InteropServices.DllImport(mGameLibName, EntryPoint = "RWRun", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int RWRun();
        [System.Runtime.InteropServices.DllImport(mGameLibName, EntryPoint = "RWShutdown", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int RWShutdown();

        static void Main(string[] args)
        {
            //  Check for existence of WrapperSettings.xml file.
            //     if it exists, read options into array of strings
            //         pass array to RWInit
            //     if it doesn't exist, we can't go any farther, report error and exit

            if (!File.Exists(mSettingsName))
            {
                Console.WriteLine(mSettingsName + ": missing");
                return;
            }

            // extend PATH variable to include our DLLs
            var oldPath = Environment.GetEnvironmentVariable("PATH");
            // Appending "." lets the native library's own dependencies resolve from the working
            // directory; the DllImport path is also relative to it.
            Environment.SetEnvironmentVariable("PATH", oldPath + ";.");

            foreach (var arg in args)
            {
                // Extra arguments are joined with single spaces after the fixed start-up mode, so
                // an argument containing spaces is not quoted.
                mCommandLine = mCommandLine + " " + arg;
            }

            loadOptions();

            // Options must be loaded before this call; a zero return is the only value treated as
            // success.
            int retval = RWInitForWrapper(mCommandLine, mOptions, true);

            if (retval == 0)
                RWRun();
            else
                Console.WriteLine("Init failed: " + retval);

        }  // end Main

        private static void loadOptions()
        {
            // read options from settings file
            string[] retStr;

            XmlSerializer mySerializer = new XmlSerializer(typeof(string[]));
            using (TextReader settingsFile = new StreamReader(mSettingsName))
            {
                retStr = (string[])mySerializer.Deserialize(settingsFile);
                settingsFile.Close();
            }

            // The settings file's first entry is dropped, so the engine sees options shifted down
            // by one; an empty file array gives a negative length and throws here.
            mOptions = new string[retStr.Length - 1];

            // copy options into the new array, skipping over the 1st array value
            for (int i = 1; i < retStr.Length; ++i)
            {
                mOptions[i - 1] = retStr[i];
            }

            //get rid of fullscreen
            if (mOptions[1] == "true")
            {
                mOptions[0] = "800x600";
                mOptions[1] = "false";
            }

        }  // end loadOptions


    }
}
