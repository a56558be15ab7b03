using System;
using System.Windows.Forms;

namespace StringExtractor
{
    static class Program
    {
        /// <summary>
        /// "-importkeys F.xls [validate]" imports keys from a sheet; any other arguments export strings.
        /// The work runs once the progress window shows, which stays open until closed.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            ProgressDialog dialog = new ProgressDialog();
            dialog.Shown += delegate
            {
                if (args.Length > 1 && args[0] == "-importkeys")
                {
                    KeyImporter.ImportKeys(args, dialog);
                }
                else
                {
                    StringExtractor.ExtractStrings(args, dialog);
                }
            };
            Application.Run(dialog);
        }
    }
}
