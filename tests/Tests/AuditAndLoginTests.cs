using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.Viewer;
using log4net;
using log4net.Repository.Hierarchy;
using Lorvitor.Dalbevik.Auditing;
using Lorvitor.Dalbevik.Dialogs;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Tests
{
    // The start's login (the UserLoginForm over its UserValidator, as Program.AuthenticateUser joins them) over the sign-in stand-in, and the audit log
    // (the SqlAppender) in its password-protected SQLite file.
    public class AuditAndLoginTests
    {
        // the login form signs in as the user types it, and answers as the program's start reads it (OK, else its error shown)
        static bool SignIn(string user, string password)
        {
            var validator = new UserValidator();
            var (domain, current) = validator.FindUserCandidate();
            using (new FormsContext())
            using (var form = new UserLoginForm(domain, current, validator.CheckUserCredentials))
            {
                T Field<T>(string name) => (T)typeof(UserLoginForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                form.Show();
                Field<TextBox>("_userNameTextBox").Text = user ?? domain + @"\" + current;
                Field<TextBox>("_passwordTextBox").Text = password;
                Field<Button>("_signInButton").PerformClick();
                var error = Field<Label>("_errorLabel");
                for (var until = DateTime.Now.AddSeconds(20); form.DialogResult != DialogResult.OK && !error.Visible && DateTime.Now < until;)
                    System.Windows.Forms.Application.DoEvents();
                Assert.NotEqual(form.DialogResult == DialogResult.OK, error.Visible);
                return form.DialogResult == DialogResult.OK;
            }
        }

        [Fact]
        public void Login_accepts_the_stand_ins_user_and_refuses_a_wrong_password()
        {
            // the stand-in accepts the one user and password its variables name; the validator also wants the signed-in user
            Environment.SetEnvironmentVariable("DALBEVIK_SIGNIN_USER", Environment.UserName);
            Environment.SetEnvironmentVariable("DALBEVIK_SIGNIN_PASSWORD", "s3cret");
            try
            {
                Assert.True(SignIn(null, "s3cret"));
                Assert.False(SignIn(null, "wrong"));
                Assert.False(SignIn(@"x\someone-else", "s3cret"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DALBEVIK_SIGNIN_USER", null);
                Environment.SetEnvironmentVariable("DALBEVIK_SIGNIN_PASSWORD", null);
            }
        }

        [Fact]
        public void An_audit_record_written_through_the_appender_is_read_back_from_its_encrypted_database()
        {
            string file = Path.Combine(Path.GetTempPath(), "dalbevik-audit-" + Guid.NewGuid().ToString("N"), "Audit.db");
            var repository = (Hierarchy)LogManager.CreateRepository(Guid.NewGuid().ToString());
            var appender = SqlAppender.GetSqlAppender(file);
            repository.Root.AddAppender(appender);
            repository.Configured = true;
            LogManager.GetLogger(repository.Name, "AuditLogger").Info(new AuditEntry { recordingid = "rec-7", message = "opened" });
            repository.Shutdown();

            // the file is encrypted: without the password it is no database
            using (var plain = new SqliteConnection("Data Source=" + file))
            {
                plain.Open();
                var read = plain.CreateCommand();
                read.CommandText = "SELECT COUNT(*) FROM Log";
                Assert.Throws<SqliteException>(() => read.ExecuteScalar());
            }
            using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Password = "DbWord" }.ToString()))
            {
                connection.Open();
                var read = connection.CreateCommand();
                read.CommandText = "SELECT Username, RecordingId, Message FROM Log";
                using (var reader = read.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Contains(Environment.UserName, reader.GetString(0));
                    Assert.Equal("rec-7", reader.GetString(1));
                    Assert.Equal("opened", reader.GetString(2));
                    Assert.False(reader.Read());
                }
            }
        }

        // an audit message: the appender's @recordingid and @message are read from these properties
        public class AuditEntry
        {
            public string recordingid { get; set; }
            public string message { get; set; }
        }
    }
}
