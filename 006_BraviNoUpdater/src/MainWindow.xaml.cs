using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using BraviNo.Lib;
using BraviNo.Lib.Updater;
using BraviNo.Utils;

namespace BraviNo.Updater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private bool installOK = false;
        private UpdateManager updateAgent;
        private BackgroundWorker worker;

        /// <summary>
        /// Sets up the worker and a one-shot delay; no install work runs here. A failure during
        /// setup shows the manual-download message and writes the exception to Install.log, and the
        /// window stays open.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            try
            {
                worker = new BackgroundWorker();
                updateAgent = new UpdateManager();
                worker.WorkerReportsProgress = true;
                worker.DoWork += worker_DoWork;
                worker.ProgressChanged += worker_ProgressChanged;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;

                textEditor.AppendText("Starting update...Please wait.\r\n");

                //Try to make sure BraviNo has shut down when we try to install, otherwise we can't copy the files.
                DispatcherTimer timer = new DispatcherTimer();
                // The install starts only after this 3 second delay, so the files are not copied
                // while BraviNo may still be holding them open.
                timer.Interval = TimeSpan.FromMilliseconds(3000);
                timer.Tick += timer_Tick;
                timer.Start();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to apply the update.  Please download the update manually at http://www.toolvendor.example/download.aspx", "Failed to apply the update", MessageBoxButton.OK, MessageBoxImage.Error);
                File.WriteAllText(Path.Combine(Global.ProgramDataFolder, "Install.log"), ex.ToString());
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            //Kill the timer
            (sender as DispatcherTimer).Stop();

            // This local UpdateManager hides the field and is used only for this check; the
            // install itself runs through the field instance.
            UpdateManager updateAgent = new UpdateManager();
            // When there is no release to install, the worker never starts, so the window stays
            // open and BraviNo is not restarted.
            if (updateAgent.IsThereReleaseToInstall())
            {
                //Start the install!
                worker.RunWorkerAsync();
            }
        }

        #region Worker Methods
        /// <summary>
        /// Entry point to install the current release
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            worker.ReportProgress(1, "Creating a backup...");

            //Create backup first & also check if there is an existing release
            updateAgent.BackupCurrentFiles(worker);
            // Nothing is installed unless a backup exists, so a failed install can always be
            // rolled back.
            if (updateAgent.IsBackupCreated)
            {
                worker.ReportProgress(1, "Backup created in " + updateAgent.BackUpDir);

                try
                {
                    worker.ReportProgress(1, "Installing...");
                    updateAgent.InstallThisRelease(worker);
                    installOK = true;

                    string msg = "Install successful. BraviNo upgraded to version " + updateAgent.NewRelease.CurrentReleaseVersion;
                    worker.ReportProgress(1, msg);
                }
                catch (Exception ex)
                {
                    installOK = false;
                    worker.ReportProgress(1, "Error:" + ex.ToString());
                }
                finally
                {
                    // On any install failure this restores the backup before the worker finishes.
                    // A successful restore also sets installOK to true, so installOK does not mean
                    // the new release was installed.
                    if (!installOK)
                    {
                        //NOTE: Restore orig files from BackUp folder
                        worker.ReportProgress(1, "Restoring from backup: " + updateAgent.BackUpDir);

                        if (updateAgent.RestoreBackupFiles(worker))
                        {
                            worker.ReportProgress(1, "Backup files successfully restored.");
                            updateAgent.DeleteDownloadedFiles();
                            installOK = true;
                        }
                        else
                        {
                            installOK = false;
                            worker.ReportProgress(1, "Error:Unable to restore from backup. If BraviNo no longer runs, Please re-download the binaries from http://www.toolvendor.example");
                        }
                    }
                }
            }
            else
            {
                worker.ReportProgress(1, "Error: Installation failed. Unable to create a backup.");
            }
        }

        /// <summary>
        /// This runs on the UI thread, so the text box can be updated here. UserState is always a
        /// string, because every ReportProgress call in DoWork passes one.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string userstate = (string)e.UserState;
            this.textEditor.AppendText(userstate + "\r\n");
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //Update completed. Delete backup
            try
            {
                // Removes leftover *.bak files next to BraviNo. A failure is only logged to
                // Install.log, so the restart below still happens.
                Helper.FilesDelete(Path.GetDirectoryName(Global.BraviNoExe), "*.bak");
            }
            catch (Exception ex)
            {
                File.WriteAllText(Path.Combine(Global.ProgramDataFolder, "Install.log"), ex.ToString());
            }

            //Restart bravino
            System.Diagnostics.Process.Start("bravino.exe");

            // Runs whatever the outcome, so BraviNo restarts after success, a restore or a failed
            // restore alike.
            Close();
        }
        #endregion
    }
}
