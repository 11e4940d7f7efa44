using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace deneme.Tests
{
    /// <summary>Starts Form1 as Program.Main does, on a database folder of the test's own.</summary>
    static class TestProgram
    {
        /// <summary>What each answered dialog said, oldest first.</summary>
        public static readonly System.Collections.Generic.List<string> Dialogs = new System.Collections.Generic.List<string>();

        public static string ConnectionFile => Application.StartupPath + "\\ConnectionString.txt";

        /// <summary>A new, empty SQL Server data folder and no ConnectionString.txt: the program's first start.</summary>
        public static string FreshMachine()
        {
            string dir = Path.Combine(Path.GetTempPath(), "egs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("SQLSERVER_STUB_DATA", dir);
            File.Delete(ConnectionFile);
            return dir;
        }

        /// <summary>Creates and shows Form1 (which runs Form1_Load), answering any message box with <paramref name="answer"/>.</summary>
        public static Form1 Start(DialogResult answer = DialogResult.OK)
        {
            var form = new Form1();
            using (AnswerDialogs(answer))
            {
                form.Show();
                Application.DoEvents();
            }
            return form;
        }

        /// <summary>A fresh machine, first start answered OK: the database exists and the main window is up.</summary>
        public static Form1 StartFresh()
        {
            FreshMachine();
            return Start();
        }

        /// <summary>Answers every modal dialog that opens while the result is alive (message boxes included).</summary>
        public static IDisposable AnswerDialogs(DialogResult answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (f is Form1) continue;
                    // Mono's message box closes through its own buttons, named after the result.
                    var button = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answer.ToString());
                    // Mono's message box paints its text itself; it is kept in the field msgbox_text.
                    var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(f);
                    Dialogs.Add(f.Text + ": " + text + " " + string.Join(" ", f.Controls.OfType<Control>().Select(c => c.Text)));
                    if (button != null) button.PerformClick(); else f.DialogResult = answer;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Runs SQL against the program's database through the program's own SqlClient (the SQL Server stand-in).</summary>
        public static DataTable Query(Form1 form, string sql)
        {
            var program = typeof(Form1).Assembly;
            var table = new DataTable();
            var conn = (IDisposable)Activator.CreateInstance(program.GetType("System.Data.SqlClient.SqlConnection"), form.Get<string>("ConnectionStr"));
            using (conn)
            {
                var cmd = Activator.CreateInstance(program.GetType("System.Data.SqlClient.SqlCommand"), sql, conn);
                var adapter = Activator.CreateInstance(program.GetType("System.Data.SqlClient.SqlDataAdapter"), cmd);
                adapter.GetType().GetMethod("Fill", new[] { typeof(DataTable) }).Invoke(adapter, new object[] { table });
            }
            return table;
        }

        /// <summary>Lets timers and BeginInvoke calls run until <paramref name="done"/> holds or the time runs out.</summary>
        public static bool Pump(Func<bool> done, int milliseconds = 10000)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                if (done()) return true;
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }
    }
}
