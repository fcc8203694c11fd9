/*
 * Each test seeds an in-process Portal with users, documents and tasks, then builds a Client on
 * its BaseUrl with a fresh temp folder and drives it over HTTP. Downloads and uploads run
 * asynchronously, so the tests wait on completion events, or poll the portal's own task objects,
 * with a 20 s limit rather than blocking forever. Failures are checked where they surface: an
 * exception from a synchronous call, the Error of a completion event, or the result of the
 * download dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using DrarovelPortal;
using Ionic.Zip;
using Lorvitor.CloudConnector.Drarovel;
using Xunit;

namespace Tests
{
    // The client against the portal's stand-in on loopback (stubs/DrarovelPortal): it logs in, lists the scoring tasks,
    // claims one, downloads and unpacks its study, and uploads its scoring zip, which completes the patient's task with
    // the uploaded document's id.
    public class DrarovelConnectorTests
    {
        /// <summary>
        /// Builds a zip with one text entry in memory and returns its bytes; the archive must be
        /// saved into the stream before ToArray reads it.
        /// </summary>
        static byte[] Zip(string name, string text)
        {
            using (var zip = new ZipFile())
            using (var memory = new MemoryStream())
            {
                zip.AddEntry(name, text);
                zip.Save(memory);
                return memory.ToArray();
            }
        }

        [Fact]
        public void A_study_is_listed_claimed_downloaded_and_its_scoring_uploaded()
        {
            using (var portal = new Portal())
            {
                portal.AddUser("scorer", "s3cret");
                var study = portal.AddDocument("study.zip", Zip("night.ndf", "signals"));
                // A second uploadScore step, for MR-9 and two days older, so the upload has two
                // candidate steps; only the MR-7 step is checked below.
                portal.AddTask(new PortalTask { Key = "uploadScore", MR = "MR-9", Created = DateTime.UtcNow.AddDays(-2), FirstName = "Old", LastName = "Upload" });
                var scoring = portal.AddTask(new PortalTask { Key = "scoreStudy", PatientId = "p7", FirstName = "Ida", LastName = "Holm", MR = "MR-7",
                    StudyDocumentId = study, ProcessId = "proc1", Created = DateTime.UtcNow.AddHours(-1) });
                var upload = portal.AddTask(new PortalTask { Key = "uploadScore", MR = "MR-7", Created = DateTime.UtcNow, FirstName = "Ida", LastName = "Holm" });
                // A step key the client does not know: of the four tasks, ListTasks returns three.
                portal.AddTask(new PortalTask { Key = "otherStep", MR = "MR-8", Created = DateTime.UtcNow });

                // A unique temp folder per run, so files left by earlier runs cannot satisfy the
                // download checks.
                var folder = Path.Combine(Path.GetTempPath(), "drarovel-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                var client = new Client(portal.BaseUrl, folder);

                // 401 with no login handler
                Assert.Throws<WebException>(() => client.ListTasks());
                // A wrong password comes back as a code rather than an exception; the successful
                // login that follows keeps the session for every later call.
                Assert.Equal(ConnectionCode.AuthenticationFailure, client.Authenticate("scorer", "wrong"));
                Assert.Equal(ConnectionCode.Ok, client.Authenticate("scorer", "s3cret"));

                // Only the scoreStudy task counts as a scoring task, and its MR value comes back
                // as the patient reference.
                var listed = client.ListScoreAndInterpretationTasks().Single();
                Assert.Equal(scoring.Id, listed.Id);
                Assert.Equal("MR-7", listed.Patient.Reference);
                // the unknown step is left out
                Assert.Equal(3, client.ListTasks().Length);

                var task = client.GetTask(listed.Id);
                // Claiming assigns the task to the signed-in user, seen directly on the portal's
                // task object.
                client.Claim(task);
                Assert.Equal("scorer", scoring.Assignee);

                var downloaded = new ManualResetEventSlim();
                client.DownloadFileCompleted += (s, e) => downloaded.Set();
                client.DownloadStudyAsync(task);
                // Wait returns false after 20 s, so a download that never completes fails the test
                // instead of hanging it.
                Assert.True(downloaded.Wait(20000));
                // Unpacks the downloaded study zip into DestinationFolder; night.ndf holds the
                // text put into the zip above.
                task.Location.UncompressStudy();
                Assert.Equal("signals", File.ReadAllText(Path.Combine(task.Location.DestinationFolder, "night.ndf")));
                Assert.True(task.Location.IsFullyLocal);

                var scoreZip = Zip("DATA.ndb", "scored");
                File.WriteAllBytes(task.Location.ScoreDataZipFile, scoreZip);
                client.UploadAsync(task);
                // Polls the portal's upload step every 100 ms, at most 200 times, about 20 s in
                // all.
                for (int i = 0; i < 200 && !upload.Completed; i++) Thread.Sleep(100);

                Assert.True(upload.Completed);
                // Completing the step records the uploaded document's id, which leads back to the
                // stored bytes and name.
                var uploadedId = upload.ScoreDocumentId;
                Assert.Equal(scoreZip, portal.Documents[uploadedId]);
                // The portal stores the upload under this name.
                Assert.Equal("SleepStudyScoreData.zip", portal.DocumentNames[uploadedId]);
            }
        }

        [Fact]
        public void A_failed_upload_is_reported_as_completed_with_its_error()
        {
            using (var portal = new Portal())
            {
                portal.AddUser("scorer", "s3cret");
                var study = portal.AddDocument("study.zip", Zip("night.ndf", "signals"));
                var scoring = portal.AddTask(new PortalTask { Key = "scoreStudy", PatientId = "p7", FirstName = "Ida", LastName = "Holm", MR = "MR-7",
                    StudyDocumentId = study, ProcessId = "proc1", Created = DateTime.UtcNow.AddHours(-1) });
                var upload = portal.AddTask(new PortalTask { Key = "uploadScore", MR = "MR-7", Created = DateTime.UtcNow, FirstName = "Ida", LastName = "Holm" });

                var folder = Path.Combine(Path.GetTempPath(), "drarovel-" + Guid.NewGuid().ToString("N"));
                // This client signs in only to fetch the task; the upload below goes through a
                // second client with the same folder that has no session.
                var signedIn = new Client(portal.BaseUrl, folder);
                Assert.Equal(ConnectionCode.Ok, signedIn.Authenticate("scorer", "s3cret"));
                var task = signedIn.GetTask(scoring.Id);
                // Directory.CreateDirectory also makes the temp folder above it, so the score zip
                // can be written without a download.
                Directory.CreateDirectory(task.Location.DestinationFolder);
                File.WriteAllBytes(task.Location.ScoreDataZipFile, Zip("DATA.ndb", "scored"));

                // a client that never signed in: the portal refuses the upload (401)
                var client = new Client(portal.BaseUrl, folder);
                System.ComponentModel.AsyncCompletedEventArgs completed = null;
                var done = new ManualResetEventSlim();
                // The completion arguments are kept so the error can be checked after the wait.
                client.UploadCompleted += (s, e) => { completed = e; done.Set(); };
                client.UploadAsync(task);

                Assert.True(done.Wait(20000));
                Assert.IsType<WebException>(completed.Error);
                // A refused upload leaves the portal's upload step incomplete.
                Assert.False(upload.Completed);
            }
        }

        [Fact]
        public void The_download_dialog_closes_with_Cancel_when_the_study_download_fails()
        {
            using (var portal = new Portal())
            {
                portal.AddUser("scorer", "s3cret");
                // the study document is not on the portal: its download ends with 404
                var scoring = portal.AddTask(new PortalTask { Key = "scoreStudy", PatientId = "p7", FirstName = "Ida", LastName = "Holm", MR = "MR-7",
                    StudyDocumentId = "gone", ProcessId = "proc1", Created = DateTime.UtcNow });
                var client = new Client(portal.BaseUrl, Path.Combine(Path.GetTempPath(), "drarovel-" + Guid.NewGuid().ToString("N")));
                Assert.Equal(ConnectionCode.Ok, client.Authenticate("scorer", "s3cret"));
                var task = client.GetTask(scoring.Id);
                // Made by hand, since no study is ever downloaded into it.
                Directory.CreateDirectory(task.Location.DestinationFolder);

                System.Windows.Forms.DialogResult result;
                using (new FormsContext())
                using (var dialog = new DrarovelDownloadDialog(task, client))
                using (var guard = new System.Windows.Forms.Timer { Interval = 20000 })
                {
                    // closes a dialog left open
                    guard.Tick += (s, e) => { guard.Stop(); dialog.DialogResult = System.Windows.Forms.DialogResult.Abort; };
                    guard.Start();
                    // ShowDialog runs the dialog's message loop until something sets its result:
                    // the dialog itself when the download fails, or the guard after 20 s.
                    result = dialog.ShowDialog();
                }

                // Abort would mean the guard closed the dialog; Cancel shows that the failed
                // download closed it.
                Assert.Equal(System.Windows.Forms.DialogResult.Cancel, result);
            }
        }
    }
}
