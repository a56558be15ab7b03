using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace AssetEditorNS
{
   class AssetEditor
   {
      #region member variables
      private const string mGameLibName = "plugins\\GameManager.dll";
      private static string mSettingsName = "WrapperSettings.xml";
      // DLL imports
      [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
      public static extern int RWInitForWrapper(string commandLine, string[] options, bool assetEditor);
      [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
      public static extern bool RWTestCurrentSettings(int width, int height, int aa, bool fs);
      [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
      public static extern int RWRun();
      [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
      public static extern int RWShutdown();

      // for resolution option and other options
      private static string[] mOptions = null;

      // Command line
      private static string mCommandLine = "start_up_mode=depot";
      #endregion

      private static void Main(string[] args)
      {
         // Check if settings file is present
         if (!File.Exists(mSettingsName))
         {
            Console.WriteLine(mSettingsName + ": missing");
            return;  // can't run without this file
         }

         // Set the path so that all needed dll's will be recognized.
         string path = Environment.GetEnvironmentVariable("PATH");
         // This must run before the first native call, because that call is what loads the engine
         // library and its dependencies.
         Environment.SetEnvironmentVariable("PATH", path + ";.");

         // Combine the new command line parameters.
         foreach (string arg in args)
         {
            // For example, args {"a", "b"} gives "start_up_mode=depot a b".
            mCommandLine = mCommandLine + " " + arg;
         }

         // Load options from the Wrapper Settings file
         loadOptions();

         // Launch GameManager
         int ret = RWInitForWrapper(mCommandLine, mOptions, true);
         // Zero means the engine initialized.
         if (ret == 0)
         {
            RWRun();
         }
         else
         {
            Console.WriteLine("Init failed: " + ret);
         }
      }

      private static void loadOptions()
      {
         XmlSerializer xmlSerializer = new XmlSerializer(typeof(string[]));
         string[] tempOptions;

         using (TextReader textReader = new StreamReader(mSettingsName))
         {
            tempOptions = (string[])xmlSerializer.Deserialize(textReader);
            textReader.Close();
         }

         // The first deserialized entry is dropped, so the file must hold at least three strings;
         // an empty array makes this length negative and throws.
         mOptions = new string[tempOptions.Length - 1];
         for (int i = 1; i < tempOptions.Length; i++)
         {
            mOptions[i - 1] = tempOptions[i];
         }

         // Entry 0 is the resolution and entry 1 the fullscreen flag; only the exact string "true"
         // triggers the windowed 800x600 override.
         if (mOptions[1] == "true")
         {
            // In Asset Editor case, we want to always use 800 x 600
            // and use the windowed mode.
            // Because Wrapper settings can have the options 
            // of 1024x768 with fullscreen = true
            mOptions[0] = "800x600"; 
            mOptions[1] = "false";
         }
      }
   }
}
