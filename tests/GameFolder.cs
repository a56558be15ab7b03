using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh copy of the built game folder, made the current folder as the programs run in it.
    /// </summary>
    public sealed class GameFolder : IDisposable
    {
        static readonly string Built = Path.GetFullPath(typeof(GameFolder).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "GameFolder").Value).TrimEnd('/');
        readonly string mPrevious = Directory.GetCurrentDirectory();
        public readonly string Root;

        public GameFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Built, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(Root, file.Substring(Built.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Directory.SetCurrentDirectory(Root);
        }

        public string PathOf(string relative)
        {
            return Path.Combine(Root, relative.Replace('\\', Path.DirectorySeparatorChar));
        }

        public string Write(string relative, string text)
        {
            string path = PathOf(relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public string Log
        {
            get { return File.Exists(PathOf("GameManager.log")) ? File.ReadAllText(PathOf("GameManager.log")) : ""; }
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(mPrevious);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        /// <summary>Calls a private static or instance member as the program itself does.</summary>
        public static object Call(Type type, object target, string name, params object[] args)
        {
            return type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance,
                null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }
    }
}
