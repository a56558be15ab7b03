/*
 * Gives each test its own copy of the built game folder, named by the assembly's GameFolder
 * metadata, and makes that copy the current folder, because the programs under test find their
 * files relative to it. Dispose restores the previous folder and deletes the copy. The current
 * folder is shared by the whole process, so the assembly attribute turns off parallel test runs.
 * The static helpers reach private members by reflection, capture console output and answer modal
 * dialogs from a WinForms timer, which fires inside each dialog's own message loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh copy of the built game folder, made the current folder as the programs run in it.
    /// </summary>
    public sealed class GameFolder : IDisposable
    {
        /// <summary>
        /// First throws if the test assembly has no GameFolder metadata. The trailing '/' is
        /// trimmed so that Substring(Built.Length + 1) below skips exactly one separator.
        /// </summary>
        static readonly string Built = Path.GetFullPath(typeof(GameFolder).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "GameFolder").Value).TrimEnd('/');
        readonly string mPrevious = Directory.GetCurrentDirectory();
        public readonly string Root;

        public GameFolder()
        {
            // A new GUID for each instance keeps copies from different tests and leftover runs
            // apart.
            Root = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
            // Folders are created before files so that empty folders, which the file loop would
            // miss, are copied too.
            foreach (string folder in Directory.GetDirectories(Built, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(Root, folder.Substring(Built.Length + 1)));
            foreach (string file in Directory.GetFiles(Built, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(Root, file.Substring(Built.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Switched last, so a copy that fails leaves the current folder unchanged.
            Directory.SetCurrentDirectory(Root);
        }

        public string PathOf(string relative)
        {
            // Backslashes become the platform separator, so paths written in Windows form also
            // work on Unix.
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
            // Gives empty text when nothing wrote a log, so a test can assert that the engine
            // never ran.
            get { return File.Exists(PathOf("GameManager.log")) ? File.ReadAllText(PathOf("GameManager.log")) : ""; }
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(mPrevious);
            // Only IOException is swallowed, for example when a file is still open; the copy then
            // stays in the temp folder.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        /// <summary>Calls a private static or instance method, found by name and number of arguments.</summary>
        public static object CallOn(Type type, object target, string name, params object[] args)
        {
            try
            {
                // Single throws when no overload, or more than one, has this name and argument
                // count, so overloads of equal arity cannot be called this way.
                return type.GetMethods(Any).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the invoked method's own exception with its stack trace, so asserts and
                // test output see it rather than TargetInvocationException. The bare throw after
                // it is never reached.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static object Call(object target, string name, params object[] args)
        {
            return CallOn(target.GetType(), target, name, args);
        }

        public static T Field<T>(object target, string name)
        {
            // Searches only the runtime type, so a private field declared on a base class is not
            // found.
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        /// <summary>
        /// Runs what opens modal dialogs, answering each as it shows, in order, as a user would.
        /// </summary>
        public static void Answer(Action run, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> answered = new HashSet<Form>();
            // A WinForms timer ticks on the UI thread, including inside the nested loop of
            // ShowDialog, so it can reach a dialog while run is blocked on it.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The answered set stops a dialog from being answered again while it closes. A
                    // dialog beyond the given answers makes Dequeue throw.
                    if (form.Modal && form.Visible && answered.Add(form))
                        queue.Dequeue()(form);
                }
            };
            timer.Start();
            try { run(); }
            finally { timer.Stop(); }
            // Fails when fewer dialogs showed than there were answers.
            Assert.Empty(queue);
        }

        /// <summary>The texts a dialog holds, its message box text among them.</summary>
        public static string Texts(Form form)
        {
            // String fields come first, then the text of each top-level control, joined with
            // newlines. Controls nested inside panels are not read.
            return string.Join("\n", form.GetType().GetFields(Any).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))
                .Concat(form.Controls.Cast<Control>().Select(c => c.Text)));
        }

        /// <summary>What run writes to the console.</summary>
        public static string ConsoleOutput(Action run)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try { run(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        public static Action<Form> Press(DialogResult result)
        {
            return form => form.DialogResult = result;
        }
    }
}
