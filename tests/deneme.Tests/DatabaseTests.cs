/*
 * Checks the program's first and later starts through TestProgram. A fresh start shows the form,
 * creates the EGSTEMPHUM database with empty tables and one default parameter row, and writes the
 * connection file, and a value written then survives into a second start. Cancelling on a fresh
 * machine leaves the form closed or hidden.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace deneme.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void FirstStartCreatesTheDatabaseAndASecondStartReadsItBack()
        {
            using (var form = TestProgram.StartFresh())
            {
                Assert.True(form.Visible);
                foreach (var table in new[] { "TempHumDevice", "SentMailSms", "TempHumEvent", "MailSmsParameter", "MailSmsRecipients" })
                {
                    Assert.Empty(TestProgram.Query(form, "Select * From " + table).Rows);
                }
                var parameter = TestProgram.Query(form, "Select * From TempHumParameter").Rows;
                Assert.Single(parameter);
                Assert.Equal("İşlem Yok", parameter[0]["GeneralAlarm"]);
                Assert.Equal("1", parameter[0]["ViewKanal"]);
                Assert.Equal(false, parameter[0]["AlarmVoice"]);
                Assert.Contains("Database=EGSTEMPHUM;", File.ReadAllText(TestProgram.ConnectionFile));
                // Versiyon is changed so the second start can be shown to read the same database.
                TestProgram.Query(form, "Update TempHumParameter set Versiyon='2.5'");
                form.Close();
            }
            // The second start answers any dialog with Cancel and still shows the form over the
            // existing database.
            using (var again = TestProgram.Start(DialogResult.Cancel))
            {
                Assert.True(again.Visible);
                Assert.Equal("2.5", TestProgram.Query(again, "Select Versiyon From TempHumParameter").Rows[0][0]);
                again.Close();
            }
        }

        [Fact]
        public void CancellingTheFirstStartClosesTheProgram()
        {
            TestProgram.FreshMachine();
            using (var form = TestProgram.Start(DialogResult.Cancel))
            {
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }
    }
}
