/*
 * Runs the file menu: it builds the file navigation view, forwards its new-project and rename
 * requests outward, and handles save, text export, settings export, project open and settings
 * import itself. Opening and importing both check the extension, load JSON through Serializer and
 * compare the result with what is stored. The live session or settings are replaced only after the
 * user confirms. A replacement ends the same way: keyboards are rebound where captioners change,
 * state is reloaded or saved, and the secondary screen and captioning reset events are raised.
 * session.json serves as a pointer to the last saved session path.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.Bluetooth;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Notification;
using static System.Windows.Forms.Application;
using System.ComponentModel;

namespace BeltaFen.Desktop.Views.File.Navigation
{
    internal class FileNavigationController : ControllerBase
    {
        /// <summary>
        /// Passed to the view in OnViewSetup; the open handler later rewrites its Name and
        /// SessionPath so they describe the loaded session.
        /// </summary>
        private FileNavigationModel Model;
        /// <summary>
        /// Kept from OnViewSetup so the open handler can find the save button and click it; it
        /// stays null until OnViewSetup has run.
        /// </summary>
        private ViewBase viewBase;

        internal event EventHandler<ControllerActionEventArgs> NewProjectActivated;

        internal event EventHandler<ControllerActionEventArgs> EditSessionNameActivated;
        /// <summary>
        /// Every prompt's message and caption text is looked up by key in the view's resources.
        /// </summary>
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(FileNavigationView));


        public FileNavigationController()
        {
         // The model keeps a reference to MainController.Session as DomainModel, so writes through
         // Model.DomainModel change that session object.
         Model = FileNavigationModel.FromDomainModel();
        }

        /// <summary>
        /// Creates the view for the left area and subscribes every handler before returning it; the
        /// same view is kept in viewBase.
        /// </summary>
        internal override ViewBase OnViewSetup()
        {
            var view = new FileNavigationView(Model, ViewAreaTypes.Left);
            view.NewProjectActivated += View_NewProjectActivated;
            view.SaveProjectActivated += View_SaveProjectActivated;
            view.SaveProjectAsTextActivated += View_SaveProjectAsTextActivated;
            view.ExportSettingsActivated += View_ExportSettingsActivated;
            view.ImportSettingsActivated += View_ImportSettingsActivated;
            view.OpenProjectActivated += View_OpenProjectActivated;
            view.EditSessionNameActivated += View_EditSessionNameActivated;
            viewBase = view;
            return view;
        }
        private void View_EditSessionNameActivated(object sender, ControllerActionEventArgs e)
        {
            // The sender is replaced by this controller, and the event args pass through
            // unchanged.
            EditSessionNameActivated?.Invoke(this, e);
        }
        private void View_ExportSettingsActivated(object sender, ObjectIdentifierEventArgs e)
        {
            // e.Data holds the target path chosen in the view; the whole application model is
            // written there, in the same form the import handler reads back.
            var name = e.Data;
            Serializer.Save(name, ApplicationContext.Instance.Model);
        }

        private void View_SaveProjectAsTextActivated(object sender, ObjectIdentifierEventArgs e)
        {
            var name = e.Data;
            var sessionLocalList = ApplicationContext.Instance.Session.SessionLocal.Items;

            var text = sessionLocalList
         .GroupBy(item => new { item.SpeakerId, item.LineId })
         .SelectMany(speaker_group => speaker_group
             .OrderByDescending(x => x.ChangeTimestamp)
             .Take(1), (speaker_group, lastItem) => new string[]
             {
         $"[{new DateTime(lastItem.ChangeTimestamp).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)}] " +
         $"{ApplicationContext.Instance.Session.Speakers.Items.First(x => x.Id == lastItem.SpeakerId).Name}: " +
         $"{lastItem.Text}"
             });
            // Each group produced a one-element array, so FirstOrDefault takes its single
            // formatted line; WriteAllLines replaces any existing file.
            System.IO.File.WriteAllLines(name, text.Select(x => x.FirstOrDefault().ToString()));
        }

        private void View_SaveProjectActivated(object sender, ObjectIdentifierEventArgs e)
        {
            var name = e.Data;
            // The name and target path are set on the session before it is serialized, so the
            // saved file carries them.
            Model.DomainModel.SessionName = Model.Name;
            Model.DomainModel.SessionPath = name;

            Serializer.Save(name, ApplicationContext.Instance.Session);
       
                // session.json receives only the path; the open handler follows it to reach the
                // full saved session for comparison.
                Serializer.Save("session.json", new SessionDomainModel { SessionPath = name });
        }
        private void View_NewProjectActivated(object sender, ControllerActionEventArgs e)
        {
            NewProjectActivated?.Invoke(this, e);
        }
        private void View_OpenProjectActivated(object sender, OpenFileDialogEventArgs e)
        {
            var ofd = e.Data;
            // A cancelled dialog leaves everything unchanged.
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var extension = Path.GetExtension(ofd.FileName);

                // ToLower makes the check case-insensitive, so ".JSON" passes. A name with no
                // extension gets its own message instead of the wrong-extension text.
                if (extension.ToLower() != ".json")
                {
                    System.Windows.Forms.MessageBoxManager.Register();
                   System.Windows.Forms.MessageBox.Show(string.IsNullOrEmpty(extension) ? (rm.GetString("FileHasNoExtension"))
                       : (rm.GetString("WrongExtesion1") + extension + rm.GetString("WrongExtension2")),rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK);
                    System.Windows.Forms.MessageBoxManager.Unregister();
                    return;
                }

                try
                {
                    // Any exception in this block ends in the catch that reports a badly formatted
                    // file. That includes a null load result, which is dereferenced on the next
                    // line.
                    var newSessionDomainModel = Serializer.Load<SessionDomainModel>(ofd.FileName);
                    // A file with an empty session list shows the already-imported message and
                    // changes nothing.
                    if (newSessionDomainModel.Session.Items.Count == 0)
                    {
                        System.Windows.Forms.MessageBoxManager.Register();
                        System.Windows.Forms.MessageBox.Show(rm.GetString("SessionIsImported"),
                            rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OKCancel);
                        System.Windows.Forms.MessageBoxManager.Unregister();
                        return;
                    }

                    var sessionDomainModel = Serializer.Load<SessionDomainModel>("session.json");
                    // When session.json gives null, the file is adopted without a prompt. It is
                    // written as session.json and copied into the view model and the domain model;
                    // the domain model is then saved and the live session reloaded.
                    if (sessionDomainModel == null)
                    {
                        Serializer.Save("session.json", newSessionDomainModel);

                        Model.Name = newSessionDomainModel.SessionName;
                        Model.SessionPath = newSessionDomainModel.SessionPath;

                        Model.DomainModel.SessionName = newSessionDomainModel.SessionName;
                        Model.DomainModel.SessionPath = newSessionDomainModel.SessionPath;
                        Model.DomainModel.Save();
                        ApplicationContext.Instance.Session.Load();
                        // The Bluetooth and reset steps run after the reload, in the same order as
                        // in the replace branch below.
                        var lines = Bluetooth.GetLines();
                        Bluetooth.QueueMessages(lines);
                        SecondaryScreenResetEventArgs.TriggerSecondaryScreenResetEvent(this, new System.EventArgs());
                        CaptioningResetEventArgs.TriggerCaptioningResetEvent(this, new System.EventArgs());
                       

                    }
                    else
                    {
                        // isLocalSession stays true only when session.json has no SessionPath,
                        // meaning the ongoing session was never saved elsewhere. In that case the
                        // comparison uses session.json next to the executable as the local path.
                        bool isLocalSession = true;
                        if (!string.IsNullOrEmpty(sessionDomainModel.SessionPath))
                        {
                            isLocalSession = false;
                            // When a path is recorded, the comparison uses the saved session file
                            // itself rather than the small pointer stored in session.json, or the
                            // pointer when that file was moved or deleted.
                            sessionDomainModel = Serializer.Load<SessionDomainModel>(sessionDomainModel.SessionPath) ?? sessionDomainModel;
                        }

                        // The session counts as already open only when the contents match and the
                        // paths are equal strings. A copy with identical contents opened from
                        // another folder, or the same path typed in different case, still prompts.
                        // In the local case the path compared is the executable's folder plus
                        // \session.json.
                        if (!(AreSame(sessionDomainModel, newSessionDomainModel,
                            isLocalSession ? Path.GetDirectoryName(ExecutablePath) + "\\session.json" : sessionDomainModel.SessionPath, ofd.FileName)))
                        {
                            System.Windows.Forms.MessageBoxManager.Register();
                            // No replaces the session with the file. Yes clicks the save button,
                            // so the ongoing session is saved and the file is not opened. Cancel
                            // changes nothing.
                            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(rm.GetString("OngoingSessionMessage"), rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                          
                            if (result == System.Windows.Forms.DialogResult.No)
                            {
                                Serializer.Save("session.json", newSessionDomainModel);

                                Model.Name = newSessionDomainModel.SessionName;
                                Model.SessionPath = newSessionDomainModel.SessionPath;

                                // Clearing the old collection before the reference swap also
                                // empties it for anything else still holding it. The imported
                                // captioners get keyboards only when BindKeyboards runs after the
                                // session reload.
                                ApplicationContext.Instance.Model.Captioners.Items.Clear();
                                ApplicationContext.Instance.Model.Captioners = newSessionDomainModel.Captioners;
                                ApplicationContext.Instance.Session.Load();
                                BindKeyboards();

                                var lines = Bluetooth.GetLines();
                                Bluetooth.QueueMessages(lines);
                                SecondaryScreenResetEventArgs.TriggerSecondaryScreenResetEvent(this, System.EventArgs.Empty);
                                CaptioningResetEventArgs.TriggerCaptioningResetEvent(this, System.EventArgs.Empty);
                                // The model and session are saved last, after BindKeyboards, so
                                // the captioner names it writes onto keyboards are stored.
                                ApplicationContext.Instance.Model.Save();
                                ApplicationContext.Instance.Session.Save();

                            }
                            else if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                // Both control names must match the view's controls, or the as
                                // cast yields null.
                                var button = viewBase.Controls["panel1"].Controls["btnSaveProject"] as System.Windows.Forms.Button;
                                button.PerformClick();
                            }
                            // Unregister runs for all three answers, after any branch work.
                            System.Windows.Forms.MessageBoxManager.Unregister();
                        }
                        else
                        {
                            // When both contents and path match, nothing is loaded.
                            System.Windows.Forms.MessageBoxManager.Register();
                            System.Windows.Forms.MessageBox.Show(rm.GetString("SessionIsImported"),
                                rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK);
                            System.Windows.Forms.MessageBoxManager.Unregister();
                        }
                    }

                }
                catch
                {
                    System.Windows.Forms.MessageBoxManager.Register();
                    System.Windows.Forms.MessageBox.Show(Path.GetFileNameWithoutExtension(ofd.FileName) + rm.GetString("FileIsNotProperlyFormattedMessage"),
                        rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK);
                    System.Windows.Forms.MessageBoxManager.Unregister();
                    return;
                }
            }

        }
        /// <summary>
        /// Captioners read from a file hold no keyboards. Each keyboard goes back to the captioner it
        /// names, in the model and in the session, or else to the default captioner, whose name it
        /// takes; that captioner is online, as at start.
        /// </summary>
        private static void BindKeyboards()
        {
            var captioners = ApplicationContext.Instance.Model.Captioners.Items;
            foreach (KeyboardDevice keyboard in ApplicationContext.Instance.Model.Keyboards.Items)
            {
                var captioner = captioners.FirstOrDefault(x => x.Name == keyboard.KeyboardCaptionerName) ?? captioners.FirstOrDefault(x => x.IsDefault);
                keyboard.KeyboardCaptionerName = captioner.Name;
                // The session captioner is matched by name and may be absent; the null filter
                // below handles that.
                var sessionCaptioner = ApplicationContext.Instance.Session.Captioners.Items.FirstOrDefault(x => x.Name == captioner.Name);
                // After an import the model and the session share the same captioners.
                foreach (var boundCaptioner in new[] { captioner, sessionCaptioner }.Where(x => x != null).Distinct())
                {
                    boundCaptioner.OnlineStatus = OnlineStatusType.Online;
                    // Distinct drops the duplicate when both lookups return the same object, so
                    // the keyboard is added once.
                    boundCaptioner.KeyboardCollection.Add(keyboard);
                }
            }
        }

        private void View_ImportSettingsActivated(object sender, OpenFileDialogEventArgs e)
        {
            var ofd = e.Data;

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var extension = Path.GetExtension(ofd.FileName);

                if (extension.ToLower() != ".json")
                {
                    System.Windows.Forms.MessageBoxManager.Register();
                    System.Windows.Forms.MessageBox.Show(string.IsNullOrEmpty(extension) ? (rm.GetString("FileHasNoExtension"))
                        : (rm.GetString("WrongExtesion1") + extension + rm.GetString("WrongExtension2")),rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK);
                    System.Windows.Forms.MessageBoxManager.Unregister();
                    return;
                }

                try
                {
                    // A null load result returns without any message.
                    var newMainDomainModel = Serializer.Load<MainDomainModel>(ofd.FileName);
                    if (newMainDomainModel == null)
                    {
                        return;
                    }
                    // The loaded file is compared with database.json, and the result alone decides
                    // whether to prompt.
                    var mainDomainModel = Serializer.Load<MainDomainModel>("database.json");
                    // The prompt appears when the settings differ. The else branch reports the
                    // settings as already imported.
                    var settingsAreTheSame = JsonComparer.Compare(mainDomainModel, newMainDomainModel);
                    if (!settingsAreTheSame)
                    {
                        System.Windows.Forms.MessageBoxManager.Register();
                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(rm.GetString("ImportSettingsMessage"),rm.GetString("Warning") ,System.Windows.Forms.MessageBoxButtons.OKCancel);
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            // Each section is taken by reference from the loaded file, except
                            // KeyBindings, which is copied into a new ConcurrentBag.
                            ApplicationContext.Instance.Model.Abbreviations = newMainDomainModel.Abbreviations;
                            ApplicationContext.Instance.Model.Captioners = newMainDomainModel.Captioners;
                            ApplicationContext.Instance.Model.Categories = newMainDomainModel.Categories;
                            ApplicationContext.Instance.Model.KeyBindings = new ConcurrentBag<KeyBindingDomainModel>(newMainDomainModel.KeyBindings);
                            ApplicationContext.Instance.Model.Lists = newMainDomainModel.Lists;
                            ApplicationContext.Instance.Model.Notifications = newMainDomainModel.Notifications;
                            ApplicationContext.Instance.Model.Settings = newMainDomainModel.Settings;
                            ApplicationContext.Instance.Model.Screens = newMainDomainModel.Screens;
                            ApplicationContext.Instance.Model.ScriptLines = newMainDomainModel.ScriptLines;
                            ApplicationContext.Instance.Model.Scripts = newMainDomainModel.Scripts;
                            ApplicationContext.Instance.Model.SessionPin = newMainDomainModel.SessionPin;
                            ApplicationContext.Instance.Model.Settings = newMainDomainModel.Settings;
                            // The session's captioners become the same objects as the model's, so
                            // BindKeyboards sees one object from both lookups.
                            ApplicationContext.Instance.Session.Captioners = newMainDomainModel.Captioners;
                            BindKeyboards();
                            ApplicationContext.Instance.MainController.Navigator.ActivateController<NotificationController>();
                            // Saving follows BindKeyboards, and the reset events fire only after
                            // both saves.
                            ApplicationContext.Instance.Session.Save();
                            ApplicationContext.Instance.Model.Save();

                            SecondaryScreenResetEventArgs.TriggerSecondaryScreenResetEvent(this, System.EventArgs.Empty );
                            CaptioningResetEventArgs.TriggerCaptioningResetEvent(this, System.EventArgs.Empty);
 
                        }
                        System.Windows.Forms.MessageBoxManager.Unregister();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBoxManager.Register();
                        // When the settings are identical, only this message appears; OK and
                        // Cancel both leave everything unchanged.
                        System.Windows.Forms.MessageBox.Show(rm.GetString("SettingsIsImportedMessage"),rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OKCancel);
                        System.Windows.Forms.MessageBoxManager.Unregister();
                    }



                }
                catch
                {
                    // Covers failures in the save and reset steps as well as parsing; any
                    // assignments made before the failure remain.
                    System.Windows.Forms.MessageBoxManager.Register();
                    System.Windows.Forms.MessageBox.Show(Path.GetFileNameWithoutExtension(ofd.FileName) + rm.GetString("FileIsNotProperlyFormated"),rm.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK);
                    System.Windows.Forms.MessageBoxManager.Unregister();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true only when JsonComparer finds the models equal and the two paths are equal
        /// strings. Content is checked first, so paths matter only when the contents match.
        /// </summary>
        bool AreSame(SessionDomainModel localDomainModel, SessionDomainModel importedDomainModel, string localFilePath, string importedFilePath)
        {
            bool result = JsonComparer.Compare(localDomainModel, importedDomainModel);
            if (!result)
            {
                return false;
            }
            else if (localFilePath != importedFilePath)
            {
                return false;
            }
            return true;
        }

    }
}
