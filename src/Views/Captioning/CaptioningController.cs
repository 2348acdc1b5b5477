/*
 * Drives the captioning screen: keystrokes from each captioner's keyboard go either to commands
 * (speaker selection, erasing, caret moves, line breaks), to script playback, or to plain typing
 * into the ExtendedRichTextBox of that captioner's active area. After each edit, the area's view
 * model in _model is rebuilt and the changed lines are queued in _replayContainer under a
 * (zero-based line index, area id) key. One timer appends the queued entries to the session as
 * ReplayDomainModel items and saves it; another sends them over Bluetooth as line messages. In
 * this class, session items are only added, never edited, so every reader takes the newest entry
 * per LineId by ChangeTimestamp, and a null Text marks a removed line. _speakerDictionary maps
 * captioner ids to their current speaker, while CaptionerDomainModel.ActiveSpeakerId holds the
 * speaker's ordinal 1–9, not its Id.
 */
using FluentValidation;
using FluentValidation.Validators;
using Newtonsoft.Json;
using BeltaFen.Desktop.Components;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.EventArgs;
using BeltaFen.Desktop.Extensions;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.Bluetooth;
using BeltaFen.Desktop.Native;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.File.Navigation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static BeltaFen.Desktop.Components.ExtendedRichTextBox;

namespace BeltaFen.Desktop.Views.Captioning
{
    /// <summary>
    /// Controller for CaptioningView. Its handlers are attached in OnViewSetup and stay attached
    /// until a reset coming from FileNavigationController detaches and re-attaches them.
    /// </summary>
    internal class CaptioningController : ControllerBase
    {
        #region Private Fields

        /// <summary>
        /// View model handed to CaptioningView. CurrentViewModelContainer holds one AreaViewModel
        /// per area, keyed by the area id as a string (for example "2"). UpdateCaptioningAreas
        /// rebuilds it from the session, and UpdateAreaModel replaces an entry after each edit.
        /// </summary>
        private CaptioningViewModel _model = new CaptioningViewModel();
        /// <summary>
        /// Every 15 seconds this timer moves the pending replay entries into the session and saves
        /// it.
        /// </summary>
        private Timer _timerDomainSave;
        /// <summary>
        /// Every 500 ms this timer sends the pending Bluetooth replay entries in a single batch.
        /// </summary>
        private Timer _timerBluetooth;
        /// <summary>
        /// Reset empties this map together with the replay container.
        /// </summary>
        private Dictionary<Tuple<int, string>, ReplayModel> _previousReplayModel;
        /// <summary>
        /// Buffer of pending line changes. Every edit method here writes a ReplayModel under the
        /// key (zero-based line index, area id); the two timer handlers read and clear its save and
        /// Bluetooth dictionaries.
        /// </summary>
        private readonly ReplayContainer _replayContainer;
        /// <summary>
        /// Stays true until UpdateCaptioningAreas finds at least one online captioner's area. While
        /// it is true, the next typed character rebuilds the areas before it is processed.
        /// </summary>
        private bool _noAreaExist = true;
        /// <summary>
        /// Maps a captioner id to that captioner's current speaker. A value may be null after a
        /// deselect, because RemoveSpeakerForCaptioner stores null instead of removing the key.
        /// GetSpeakerByCaptionerId treats a missing key and a null value the same way.
        /// </summary>
        private Dictionary<int, Speaker> _speakerDictionary;
        /// <summary>
        /// Maps a captioner id to the ActiveSpeakerId that captioner had when it last pressed the
        /// speaker-cycling command.
        /// </summary>
        private Dictionary<int, int> _currentSpeakerForCaptionerDictionary;
        /// <summary>
        /// Binding types that the command handler treats as speaker selection: the nine numbered
        /// selections plus deselect. GetSpeakerIdFromKeyBindingType maps them to 1–9 and 0.
        /// </summary>
        private readonly List<KeyBindingType> _changeSpeakerKeyBindingTypes;
        /// <summary>
        /// The nine ordinals a numbered speaker can take. CalculateActiveSpeakerId hands out the
        /// lowest one not yet in use.
        /// </summary>
        private readonly int[] _possibleIds = [1, 2, 3, 4, 5, 6, 7, 8, 9];
        private readonly char _activateAbbreviationKeyChar;

        /// <summary>
        /// Supplies localized text from CaptioningView's resources for the exception messages and
        /// for the warning about a script that is being edited.
        /// </summary>
        ComponentResourceManager rm = new ComponentResourceManager(typeof(CaptioningView));
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Loads the current speaker assignments from the domain model and starts both timers right
        /// away, so the timers already tick before OnViewSetup runs.
        /// </summary>
        public CaptioningController()
        {
            _previousReplayModel = new Dictionary<Tuple<int, string>, ReplayModel>();
            _replayContainer = new ReplayContainer();
            _speakerDictionary = Speaker.FromDomainModel();
            _currentSpeakerForCaptionerDictionary = new Dictionary<int, int>();
            // MapVirtualKey with MAPVK_VK_TO_CHAR returns the character the active keyboard layout
            // produces for the given virtual key, so the stored char depends on the layout at
            // construction time.
            _activateAbbreviationKeyChar = Convert.ToChar(User32.MapVirtualKey(0x20, User32.MAPVK_VK_TO_CHAR));
            _changeSpeakerKeyBindingTypes = [
                KeyBindingType.SelectSpeaker1,
                KeyBindingType.SelectSpeaker2,
                KeyBindingType.SelectSpeaker3,
                KeyBindingType.SelectSpeaker4,
                KeyBindingType.SelectSpeaker5,
                KeyBindingType.SelectSpeaker6,
                KeyBindingType.SelectSpeaker7,
                KeyBindingType.SelectSpeaker8,
                KeyBindingType.SelectSpeaker9,
                KeyBindingType.DeselectSpeaker,
                ];
            InitTimer();

        }

        /// <summary>
        /// Drops the pending replay entries and blanks every ExtendedRichTextBox under the parent
        /// form. It leaves the session items and _model as they are, so the areas come back only
        /// when UpdateCaptioningAreas or UpdateTextAndCursor reloads them.
        /// </summary>
        private void Reset()
        {
            _previousReplayModel.Clear();
            _replayContainer.ClearAll();
            // GetAll searches recursively and returns nothing for a null control, so this loop
            // does nothing while the view has no parent form.
            var boxes = GetAll(View.ParentForm, typeof(ExtendedRichTextBox)).Cast<ExtendedRichTextBox>();
            foreach (var box in boxes)
            {
                box.Text = string.Empty;
                // The virtual caret is redrawn after the text is cleared so it follows the now
                // empty text.
                box.RedrawVirtualCaret();
            }

        }

        #endregion Constructor

        #region Internal Methods

        /// <summary>
        /// Attaches every event handler this controller uses, builds the area view models and only
        /// then creates the view, so the view starts with the session's content. The reset handler
        /// detaches the same set and calls this again, so every subscription added here needs a
        /// matching removal there; otherwise a handler would run twice per event.
        /// </summary>
        internal override ViewBase OnViewSetup()
        {
            ApplicationContext.Instance.Session.ShowSpeakerNameForCaptionersChanged += Session_ShowSpeakerNameForCaptionersChanged;
            CaptioningResetEventArgs.OnCaptioningResetEvent += CaptioningResetEventArgs_OnCaptioningResetEvent;

            CaptionerChangeDetectedEventArgs.OnScreenSpeakerChangeDetectedEvent += CaptionerChangeDetectedEventArgs_OnScreenSpeakerChangeDetectedEvent;

            CaptionerChangeDetectedEventArgs.OnScreenStatusChangeDetectedEvent += CaptionerChangeDetectedEventArgs_OnScreenStatusChangeDetectedEvent;

            ApplicationContext.Instance.MainController.KeyboardProcessor.CaptionerInputDetected += KeyboardProcessor_CaptionerInputDetected;
            // Runs before the CaptioningView is constructed so that _model already holds an
            // AreaViewModel for each online area.
            UpdateCaptioningAreas(true);
            var captioningView = new CaptioningView(_model, ViewAreaTypes.Center);

            ApplicationContext.Instance.MainController.KeyboardProcessor.CancelAbbreviationKeyPressed += KeyboardProcessor_CancelAbbreviationKeyPressed;
            ApplicationContext.Instance.MainController.KeyboardProcessor.AbbreviationKeyPressed += KeyboardProcessor_AbbreviationKeyPressed;
            ApplicationContext.Instance.Session.SpeakerMarkedAsDeleted += Session_SpeakerMarkedAsDeleted;
            return captioningView;
        }

        /// <summary>
        /// Rebuilds the area view models first, so each line's text gains or loses its "Name: "
        /// prefix. Then each box whose suffix does not match the setting reloads its text from
        /// those models.
        /// </summary>
        private void Session_ShowSpeakerNameForCaptionersChanged(object sender, System.EventArgs e)
        {
            UpdateCaptioningAreas();
            var show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;
            foreach (ExtendedRichTextBox box in GetAll(View, typeof(ExtendedRichTextBox)))
            {
                // && binds tighter than ||. The test therefore means: names are shown but the
                // suffix is not ": ", or names are hidden but the suffix is not empty. Boxes that
                // already match are left alone.
                if (show && box.PredefinedTextSuffix != ": " || !show && box.PredefinedTextSuffix != "")
                {
                    // An exception from one box is swallowed so that the remaining boxes are still
                    // updated.
                    try
                    {
                        UpdateTextAndCursor(box, show);
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Reloads the box from its area view model and keeps the caret at the same distance from
        /// the end of the active line. Example: the active line reads "Hello world" without prefix
        /// (11 characters) and the caret is at column 6, so stepsMovedBack is 5; after the reload
        /// the caret goes to the line's last position minus 5.
        /// </summary>
        private void UpdateTextAndCursor(ExtendedRichTextBox extendedRichTextBox, bool isShowSpeakerNameForCaptioners)
        {
            int virtualLineLengthWithoutPreDef = extendedRichTextBox.GetTextWithoutPreDefinitionFromLine(
                        extendedRichTextBox.ActiveLinePosition
                    ).Length;
            int currentPosition = extendedRichTextBox.ActiveColumnPositionWithoutPreDefinition;
            int stepsMovedBack = virtualLineLengthWithoutPreDef - currentPosition;

            // The suffix is set before the text is reloaded, so GetLastPositionInLine measures the
            // line with the new prefix.
            extendedRichTextBox.PredefinedTextSuffix = isShowSpeakerNameForCaptioners ? ": " : "";

            AreaViewModel? newLines = null;
            // Only an area that has a view model is reloaded; any other box keeps its old text and
            // only gets the new suffix.
            if (_model.CurrentViewModelContainer[extendedRichTextBox.AreaId.ToString()] != null)
            {
                newLines = _model.CurrentViewModelContainer[extendedRichTextBox.AreaId.ToString()];
            }

            if (newLines != null)
            {
                var lines = extendedRichTextBox.ActiveLinePosition >= newLines.Lines.Count ? newLines.Lines.Count - 1 : extendedRichTextBox.ActiveLinePosition;
                // Every LineModel.Text already ends in "\n" (see UpdateOrAddArea), so joining with
                // an empty separator keeps the line breaks.
                extendedRichTextBox.Text = string.Join("", newLines.Lines.Select(l => l.Text));
                int activeColumnPosUpdated = extendedRichTextBox.GetLastPositionInLine(lines) - stepsMovedBack;

                extendedRichTextBox.SelectionStart = activeColumnPosUpdated;
                extendedRichTextBox.ScrollToCaret();
                extendedRichTextBox.RedrawVirtualCaret();
            }
        }
        /// <summary>
        /// When the deleted speaker is assigned to a captioner, this removes that captioner's entry
        /// and notifies that captioner by name. Single expects at most one captioner to hold a
        /// given speaker and throws if two do.
        /// </summary>
        private void Session_SpeakerMarkedAsDeleted(object? sender, SpeakerDeletedEventArgs e)
        {
            if (_speakerDictionary.Any(s => s.Value != null && s.Value.SpeakerId == e.DeletedSpeakerId))
            {
                var speaker = _speakerDictionary.Single(s => s.Value?.SpeakerId == e.DeletedSpeakerId);
                // With the key gone, GetSpeakerByCaptionerId returns null. On the next keystroke
                // the input handler assigns a speaker again from the captioner's ActiveSpeakerId,
                // if a speaker with that ordinal still exists.
                _speakerDictionary.Remove(speaker.Key);

                //Show notification that Captioner's Speaker has been just deleted
                var captioner = ApplicationContext.Instance.Model.Captioners.Items.SingleOrDefault(x => x.Id == speaker.Key);
                ApplicationContext.Instance.Model.SendNotification(captioner.Name, "'s speaker has just bean deleted.");
            }
        }

        /// <summary>
        /// Always clears the boxes. A full reinitialisation happens only when the sender is a
        /// FileNavigationController; any other sender only gets the clear.
        /// </summary>
        private void CaptioningResetEventArgs_OnCaptioningResetEvent(object? sender, System.EventArgs e)
        {
            var controller = sender as FileNavigationController;

            Reset();
            // This handler detaches itself first. Both branches then leave exactly one
            // subscription: the else branch re-attaches it directly, and OnViewSetup re-attaches
            // it together with all the others.
            CaptioningResetEventArgs.OnCaptioningResetEvent -= CaptioningResetEventArgs_OnCaptioningResetEvent;
            if (controller != null)
            {
                ApplicationContext.Instance.Session.ShowSpeakerNameForCaptionersChanged -= Session_ShowSpeakerNameForCaptionersChanged;

                CaptionerChangeDetectedEventArgs.OnScreenStatusChangeDetectedEvent -= CaptionerChangeDetectedEventArgs_OnScreenStatusChangeDetectedEvent;

                CaptionerChangeDetectedEventArgs.OnScreenSpeakerChangeDetectedEvent -= CaptionerChangeDetectedEventArgs_OnScreenSpeakerChangeDetectedEvent;

                ApplicationContext.Instance.MainController.KeyboardProcessor.CaptionerInputDetected -= KeyboardProcessor_CaptionerInputDetected;

                ApplicationContext.Instance.MainController.KeyboardProcessor.CancelAbbreviationKeyPressed -= KeyboardProcessor_CancelAbbreviationKeyPressed;
                ApplicationContext.Instance.MainController.KeyboardProcessor.AbbreviationKeyPressed -= KeyboardProcessor_AbbreviationKeyPressed;
                ApplicationContext.Instance.Session.SpeakerMarkedAsDeleted -= Session_SpeakerMarkedAsDeleted;
                // Clears the area view models so that UpdateCaptioningAreas rebuilds every area
                // from the session instead of patching stale entries.
                var oldModel = GetSessionItemsAndClearModelContainer();
                UpdateCaptioningAreas();
                // Reloads the speaker assignments, because the session may now hold a different
                // speaker list.
                _speakerDictionary = Speaker.FromDomainModel();
                _model.ApplicationSettings = ApplicationContext.Instance.Model.Settings.ApplicationSettings;

                // Re-attaches every handler removed above and builds the areas once more from the
                // freshly loaded data.
                OnViewSetup();
                SecondaryScreenResetEventArgs.TriggerSecondaryScreenResetEvent(this, System.EventArgs.Empty);
            }
            //Reset should not unsubscribe some events
            else
            {
                CaptioningResetEventArgs.OnCaptioningResetEvent += CaptioningResetEventArgs_OnCaptioningResetEvent;
            }
        }

        /// <summary>
        /// Keeps exactly one area view model for each distinct ActiveAreaId among online
        /// captioners, in ascending order. Example: captioners in areas 2, 1 and 2 are online, so
        /// areas 1 and 2 are kept and a stale key "3" is removed. Keys that do not parse as an int
        /// are never removed.
        /// </summary>
        internal void UpdateCaptioningAreas(bool isInitial = false)
        {
            // This is a deferred LINQ query: Contains, the foreach and Count each run it again
            // against the current captioner list.
            var areaIds = ApplicationContext.Instance.Model.Captioners.Items
                .Where(c => c.OnlineStatus == OnlineStatusType.Online)
                .Select(c => c.ActiveAreaId)
                .Distinct()
                .OrderBy(a => a);

            var sessionReplayDictionary = GetSessionItems();
            foreach (var key in _model.CurrentViewModelContainer.Keys)
            {
                if (int.TryParse(key, out int areaIdOutKey))
                {
                    if (!areaIds.Contains(areaIdOutKey))
                    {
                        _ = _model.CurrentViewModelContainer.Remove(key);
                    }
                }
            }

            var show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;
            foreach (var areaId in areaIds)
            {
                UpdateOrAddArea(sessionReplayDictionary, areaId, show, isInitial);
            }

            // Set to true when no captioner is online. The next typed character then triggers a
            // rebuild before it is processed.
            _noAreaExist = areaIds.Count() == 0;
        }

        /// <summary>
        /// Fills or refreshes the view model for one area. If the session has items for the area,
        /// the newest entry per LineId replaces the lines; otherwise an empty model is added only
        /// when none exists yet.
        /// </summary>
        private void UpdateOrAddArea(Dictionary<int, IEnumerable<ReplayModel>> sessionReplayDictionary, int areaId, bool showSpeakersName, bool isInitial)
        {
            if (sessionReplayDictionary.ContainsKey(areaId))
            {
                var areaContentLastChanges = sessionReplayDictionary[areaId]
                    .GroupBy(r => r.LineId)
                    .Select(r => r.OrderByDescending(x => x.ChangeTimeStamp).First())
                    .Where(r => r.Text is not null)
                    .ToList();

                // Lines keep the order in which each LineId first appears in the session items; no
                // sort by LineId happens here.
                var lines = areaContentLastChanges.Select(r => new LineModel
                {
                    LineId = r.LineId,
                    SpeakerId = r.SpeakerId,
                    Text = showSpeakersName ? GetSpeakerById(r.SpeakerId).Name + ": " + r.Text + "\n" : r.Text + "\n",
                }).ToList();

                // An existing model keeps its other fields, such as ActiveLineId and SpeakerId;
                // only Lines is replaced.
                if (_model.CurrentViewModelContainer.ContainsKey(areaId.ToString()))
                {
                    var extendedRichTextBox = _model.CurrentViewModelContainer[areaId.ToString()];
                    extendedRichTextBox.Lines = lines;
                }
                else
                {
                    _model.CurrentViewModelContainer.Add(
                        areaId.ToString(),
                        new AreaViewModel { Lines = lines }
                        );
                }
            }
            else
            {
                // An area with no session items keeps whatever view model it already has.
                if (!_model.CurrentViewModelContainer.ContainsKey(areaId.ToString()))
                {
                    _model.CurrentViewModelContainer.Add(
                            areaId.ToString(),
                            new AreaViewModel { Lines = [] }
                        );
                }
            }
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Runs when a speaker is changed on another screen, and only while speaker names are
        /// shown. In every line tagged with that speaker id, the first occurrence of the sender's
        /// name is replaced by the name the session now stores for the same Id. Each box that
        /// changed is then reloaded and its active line queued for replay.
        /// </summary>
        private void CaptionerChangeDetectedEventArgs_OnScreenSpeakerChangeDetectedEvent(object? sender, System.EventArgs e)
        {

            if (sender is SpeakerDomainModel speaker)
            {
                var show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;
                if (show)
                {
                    var oldSpeaker = ApplicationContext.Instance.Session.Speakers.Items.SingleOrDefault(x => x.Id == speaker.Id);
                    if (oldSpeaker != null)
                    {
                        string oldName = speaker.Name;
                        string newName = oldSpeaker.Name;

                        //Update timeLine
                        foreach (ExtendedRichTextBox box in GetAll(View, typeof(ExtendedRichTextBox)))
                        {
                            // Boxes are matched to models by AreaId, turned into the same string
                            // key used when the container was filled.
                            var viewModel = _model.CurrentViewModelContainer[box.AreaId.ToString()];
                            bool updated = false;
                            if (viewModel != null)
                            {
                                foreach (var line in viewModel.Lines)
                                {
                                    if (line.SpeakerId == speaker.Id)
                                    {
                                        // Only the first occurrence is replaced. The name prefix
                                        // comes first in the line, so a name repeated later in the
                                        // spoken text stays as it is.
                                        line.Text = ReplaceFirst(line.Text, oldName, newName);
                                        updated = true;
                                    }
                                }
                            }
                            if (updated)
                            {
                                UpdateTextAndCursor(box, show);
                                // Called without a captioner id, UpdateReplayModel queues the
                                // active line only if the session already stores a line at that
                                // position.
                                UpdateReplayModel(box);
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Replaces only the first match found by string.IndexOf, which compares
        /// culture-sensitively. Example: ("Ann: Ann left", "Ann", "Bo") gives "Bo: Ann left". With
        /// no match, the text comes back unchanged.
        /// </summary>
        private string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
        /// <summary>
        /// A captioner going online, going offline or switching area changes which areas exist, so
        /// the area set is rebuilt.
        /// </summary>
        private void CaptionerChangeDetectedEventArgs_OnScreenStatusChangeDetectedEvent(object? sender, System.EventArgs e)
        {
            UpdateCaptioningAreas();
        }

        /// <summary>
        /// Groups the session's stored line entries by area and turns them into ReplayModels, with
        /// LineIndex set to LineId - 1. The inner Select is lazy, so each dictionary value is
        /// projected again every time it is enumerated.
        /// </summary>
        private Dictionary<int, IEnumerable<ReplayModel>> GetSessionItems()
            => ApplicationContext.Instance.MainController.Session.SessionLocal.Items
            .GroupBy(x => x.AreaId, y => y)
            .ToDictionary(k => k.Key, v => v.Select(r => new ReplayModel
            {
                LineId = r.LineId,
                LineIndex = r.LineId - 1,
                CaptionerId = r.CaptionerId,
                AreaId = r.AreaId,
                SpeakerId = r.SpeakerId,
                Text = r.Text!,
                ChangeTimeStamp = r.ChangeTimestamp,
                Start = r.Start,
                IsDeleted = r.IsDeleted,
            }));

        /// <summary>
        /// The container is cleared before the session is read, so a following
        /// UpdateCaptioningAreas adds every area fresh.
        /// </summary>
        private Dictionary<int, IEnumerable<ReplayModel>> GetSessionItemsAndClearModelContainer()
        {
            _model.CurrentViewModelContainer.Clear();
            return GetSessionItems();
        }

        /// <summary>
        /// Entry point for every keystroke from a captioner keyboard. The captioner is found by the
        /// device that sent the key. Keys from a script-playing device go to the script handler; a
        /// shortcut bound in Captioner mode goes to the command handler. Anything left over goes to
        /// the command handler if it is a special command key, and otherwise to typing.
        /// </summary>
        private void KeyboardProcessor_CaptionerInputDetected(object? sender, KeyboardDeviceEventArgs e)
        {
            if (e.IsHandled)
            {
                return;
            }

            // SingleOrDefault expects each keyboard device to belong to at most one captioner.
            var captioner = ApplicationContext.Instance.Model.Captioners.Items
                .SingleOrDefault(x => x.KeyboardCollection.Contains(e.KeyboardDevice));

            // Only bindings whose mode flags include the event's mode are scanned.
            var items = ApplicationContext.Instance.Model.KeyBindings
                .Where(x => x.KeyBindingModeType.HasFlag(e.KeyboardModeType));
            foreach (var item in items)
            {
                // If this captioner plays a script in preview mode, the device is switched to
                // ScriptCaptioner mode, so this key and later keys reach the script handler. This
                // check runs inside the loop, so it happens only when at least one binding matches
                // the event's mode.
                var isCurrentCaptionerIsPlayingTheScript = CheckIfCurrentCaptionerIsPlayingTheScript(captioner);
                if (isCurrentCaptionerIsPlayingTheScript)
                {
                    e.KeyboardDevice.KeyboardModeType = KeyBindingModeType.ScriptCaptioner;
                }

                if (e.KeyboardDevice.KeyboardModeType.HasFlag(KeyBindingModeType.ScriptCaptioner))
                {
                    // Script mode takes every key, bound or not, and nothing else in this handler
                    // runs after it.
                    CaptioningController_ScriptCaptionerCommandDetected(captioner, e);
                    return;
                }
                else if (e.KeyboardShortcut.EqualsIgnoreLockKeys(item.KeyboardShortcut) && item.KeyBindingModeType.HasFlag(KeyBindingModeType.Captioner))
                {
                    CaptioningController_CaptionerCommandDetected(captioner, e, out var captionerActionTaken);
                    if (captionerActionTaken)
                    {
                        return;
                    }

                    // When the command handler did not consume the key, scanning continues, and
                    // after the loop the key can still be typed as text.
                    continue;
                }
            }

            // Keys listed in ExtendedRichTextBox.SpecialCommandKeys go to the command handler even
            // when no binding matched; all other keys are typed as characters.
            if (e.KeyboardShortcut.KeyCode.HasValue && ExtendedRichTextBox.SpecialCommandKeys.Contains(e.KeyboardShortcut.KeyCode.Value))
            {
                CaptioningController_CaptionerCommandDetected(
                captioner,
                e,
                out var captionerActionTaken);
            }
            else
            {
                CaptioningControllerCaptionerInputDetected(captioner, e);
            }
        }

        /// <summary>
        /// True when any script is played by this captioner and is in preview mode.
        /// </summary>
        private bool CheckIfCurrentCaptionerIsPlayingTheScript(CaptionerDomainModel captioner)
            => ApplicationContext.Instance.Model.Scripts.Items.Any(x => x.PlayingByCaptionerId == captioner.Id && x.IsInPreviewMode);

        /// <summary>
        /// Types one character for a captioner. Control characters are swallowed. The captioner's
        /// speaker is refreshed or a first speaker is created, then the character goes into the box
        /// of the captioner's active area. The area view model and the replay entry for the active
        /// line are updated afterwards.
        /// </summary>
        private void CaptioningControllerCaptionerInputDetected(CaptionerDomainModel captioner, KeyboardDeviceEventArgs e)
        {
            if (e.IsHandled)
            {
                return;
            }
            if (Char.IsControl(e.KeyChar))
            {
                // IsHandled stops other handlers from processing the same key as well.
                e.IsHandled = true;
                return;
            }

            var show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;
            var captionerCode = e.KeyboardDevice.Code;

            var speaker = GetSpeakerByCaptionerId(captioner.Id);

            // Active Speaker can be deleted - speaker remains assigned until next key press or captioner is removed from the area
            // This block renews the speaker information
            var speakers = ApplicationContext.Instance.Session.Speakers.Items.Where(x => x.Ordinal != null).ToList();
            // ActiveSpeakerId stores a speaker's ordinal (1–9), so it is matched against Ordinal,
            // not against the speaker's Id.
            var activeSpeaker = speakers.FirstOrDefault(x => x.Ordinal == captioner.ActiveSpeakerId);
            if (activeSpeaker is not null)
            {
                speaker = new Speaker
                {
                    SpeakerId = activeSpeaker.Id,
                    Color = activeSpeaker.Color,
                    Name = activeSpeaker.Name,
                };
                // Refreshed on every keystroke, so a renamed or recoloured speaker takes effect
                // with the next character.
                _speakerDictionary.CreateNewOrUpdateExisting(captioner.Id, speaker);
            }

            //Create default speaker
            if (speaker is null && !speakers.Any())
            {
                if (speakers.Count == 9)
                {
                    ApplicationContext.Instance.Model.SendNotification(captioner.Name, "You can't add more than 9 speakers.");
                    e.IsHandled = true;
                    return;
                }
                // The new speaker's Id is one more than the highest existing Id, counting speakers
                // without an ordinal as well. Example: Ids 1 and 4 give 5; an empty list gives 1.
                int activeSpeakerIndex = 1;

                if (ApplicationContext.Instance.Session.Speakers.Items.Any())
                {
                    activeSpeakerIndex = ApplicationContext.Instance.Session.Speakers.Items.Max(x => x.Id) + 1;
                }
                // The ordinal is the lowest free value from 1 to 9, and it also appears in the
                // default name, for example "Speaker 1".
                var activeSpeakerId = CalculateActiveSpeakerId();
                var speakerDomainModel = new SpeakerDomainModel
                {
                    Id = activeSpeakerIndex,
                    Name = $"Speaker {activeSpeakerId}",
                    Color = Color.Yellow,
                    Ordinal = activeSpeakerId,
                    Captioners = new CaptionerCollectionDomainModel()
                };

                // The captioner stores the ordinal, matching the lookup at the top of this method.
                captioner.ActiveSpeakerId = activeSpeakerId;
                speakerDomainModel.Captioners.Add(captioner);
                ApplicationContext.Instance.Session.Speakers.Add(speakerDomainModel);
                // The session is saved before the dictionary update and the notification, so the
                // new speaker is stored first.
                ApplicationContext.Instance.Session.Save();
                speaker = new Speaker
                {
                    SpeakerId = speakerDomainModel.Id,
                    Color = speakerDomainModel.Color,
                    Name = speakerDomainModel.Name,
                };
                _speakerDictionary.CreateNewOrUpdateExisting(captioner.Id, speaker);
                ApplicationContext.Instance.Model.SendNotification(
                          speakerDomainModel.Name,
                          "created.");
                speaker.Name = speakerDomainModel.Name;
                // Raised so that views showing the speaker list can rebuild it.
                SpeakerListResetEventArgs.TriggerSpeakerListResetEvent(this, System.EventArgs.Empty);
            }

            // Still null when numbered speakers exist but none has the captioner's
            // ActiveSpeakerId; the captioner must then pick a speaker before typing.
            if (GetSpeakerByCaptionerId(captioner.Id) == null)
            {

                ApplicationContext.Instance.Model.SendNotification(captioner.Name, "please connect to some speaker.");
                e.IsHandled = true;
                return;
            }
            if (_noAreaExist)
            {
                //Timeline is not originally empty, we need first to show it up
                //Before processing the key input
                _noAreaExist = false;
                // Rebuilds the areas with isInitial set, so the box for this captioner's area has
                // a model before the character is processed.
                UpdateCaptioningAreas(true);
            }

            // Null when the view has no parent form or no box carries the captioner's
            // ActiveAreaId; the key is then dropped.
            var extendedRichTextBox = GetExtendedRichTextBoxRelatedToArea(captioner.ActiveAreaId);
            if (extendedRichTextBox == null)
            {
                e.IsHandled = true;
                return;
            }

            // ProcessChar gets the speaker name to use as the line prefix, or an empty string when
            // names are hidden. A false result means the box did not take the character, so
            // nothing is recorded.
            if (!extendedRichTextBox.ProcessChar(
                show ? speaker.Name : "",
                e.KeyChar
                ))
            {
                e.IsHandled = true;
                return;
            }

            // The area model is rebuilt from the box first; after that the active line's text is
            // queued for saving and Bluetooth.
            UpdateAreaModel(extendedRichTextBox, captioner.Id);
            UpdateReplayModel(extendedRichTextBox, captioner.Id);
        }

        /// <summary>
        /// Returns the lowest ordinal from 1 to 9 that no session speaker uses. Example: ordinals
        /// 1, 2 and 4 in use give 3. If all nine are taken, the list is empty and indexing it
        /// throws ArgumentOutOfRangeException, so callers need a free ordinal.
        /// </summary>
        private int CalculateActiveSpeakerId()
        {
            var activeSpeakerId = _possibleIds.ToList();
            activeSpeakerId.RemoveAll(x => ApplicationContext.Instance.Session.Speakers.Items.Where(i => i.Ordinal != null).Select(i => i.Ordinal).Contains(x));
            return activeSpeakerId[0];
        }

        /// <summary>
        /// Captioner Command Detected
        /// </summary>
        /// <param name="captioner">Captioner Device for which command was detected</param>
        /// <param name="e">Raw Input Device EventArgs</param>
        /// <param name="captionerActionTaken">True: command detected -> stop; False: command not found -> proceed with keyboard input</param>
        private void CaptioningController_CaptionerCommandDetected(CaptionerDomainModel captioner, KeyboardDeviceEventArgs e, out bool captionerActionTaken)
        {
            // Starts as true, so every early return below counts as consumed. Only the mode check
            // reports false, which lets the caller go on with typing.
            captionerActionTaken = true;
            if (e.IsHandled)
            {
                return; //Command already handled by other controller
            }

            // This is an exact comparison, not a flag test: a device in ScriptCaptioner mode, or
            // one with combined flags, is reported as not handled.
            if (e.KeyboardModeType != KeyBindingModeType.Captioner)
            {
                captionerActionTaken = false;
                return;
            }

            // Can be null, and the branches below use it without checking, so commands need a box
            // for the captioner's area.
            var extendedRichTextBox = GetExtendedRichTextBoxRelatedToArea(captioner.ActiveAreaId);

            // Null when the shortcut has no Captioner binding. The raw-key branches below (arrows,
            // Return, Home, End) still work without a binding.
            var keyBindingModel = ApplicationContext.Instance.Model.GetKeyBindingByCommandAndKeyBindingModeType(e.KeyboardShortcut, KeyBindingModeType.Captioner);
            var keyCode = e.KeyboardShortcut.KeyCode;
            var show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;

            // Speaker selection. An exception from it is written to Debug output, and execution
            // then goes on into the branch chain below.
            if (keyBindingModel != null && _changeSpeakerKeyBindingTypes.Contains(keyBindingModel.Name))
            {
                try
                {
                    // 1–9 for the numbered selections and 0 for deselect.
                    var speakerIdToChange = GetSpeakerIdFromKeyBindingType(keyBindingModel.Name);
                    // With no numbered speakers at all, the pressed number creates that speaker.
                    // Example: SelectSpeaker3 on an empty list creates "Speaker 3" with ordinal 3
                    // and Id max + 1, and connects it to this captioner.
                    if (!AnySpeakerExists())
                    {
                        int activeSpeakerId = 1;

                        if (ApplicationContext.Instance.Session.Speakers.Items.Any())
                        {
                            activeSpeakerId = ApplicationContext.Instance.Session.Speakers.Items.Max(x => x.Id) + 1;
                        }

                        var speaker = new SpeakerDomainModel
                        {
                            Id = activeSpeakerId,
                            Name = $"Speaker {speakerIdToChange}",
                            Color = Color.Yellow,
                            Ordinal = speakerIdToChange,
                            Captioners = new CaptionerCollectionDomainModel()
                        };
                        speaker.Captioners.Add(captioner);
                        captioner.ActiveSpeakerId = speaker.Ordinal.Value;
                        ApplicationContext.Instance.Session.Speakers.Add(speaker);
                        ApplicationContext.Instance.Session.Save();
                        _speakerDictionary.CreateNewOrUpdateExisting(captioner.Id, new Speaker { SpeakerId = speaker.Id, Color = speaker.Color, Name = speaker.Name });
                        ApplicationContext.Instance.Model.SendNotification(captioner.Name, "Just created and connected to " + speaker.Name + ".");
                        return;
                    }
                    // speakerFound is true when the dictionary now holds a different speaker, or
                    // after a deselect. When there is no change and the speaker is not reported as
                    // in use, nothing else happens.
                    var speakerFound = ChangeSpeaker(captioner.Id, keyBindingModel.Name, out var speakerInUse);
                    if (!speakerFound && !speakerInUse)
                    {
                        return;
                    }
                    var speakerId = GetSpeakerIdFromKeyBindingType(keyBindingModel.Name);
                    if (!speakerFound)
                    {
                        var spkr = GetSpeakerByCaptionerId(captioner.Id);
                        if (spkr != null && spkr.SpeakerId == speakerId)
                        {
                            ApplicationContext.Instance.Model.SendNotification(captioner.Name, $"Speaker {speakerId} already assigned to this captioner.");
                        }
                        else
                        {
                            var speaker = GetSpeakerById(speakerIdToChange);
                            _speakerDictionary.CreateNewOrUpdateExisting(captioner.Id, speaker);
                            captioner.ActiveSpeakerId = spkr.SpeakerId;
                            ApplicationContext.Instance.Session.Save();
                        }

                        return;
                    }

                    var currentSpeaker = GetSpeakerByCaptionerId(captioner.Id);

                    // After a deselect, the dictionary value is null, so the captioner's ordinal
                    // is reset to 0 and the session is saved.
                    if (currentSpeaker == null)
                    {
                        captioner.ActiveSpeakerId = 0;
                        ApplicationContext.Instance.Model.SendNotification(captioner.Name, "Speaker removed.");
                        ApplicationContext.Instance.Session.Save();
                        return;
                    }
                    // Stores the pressed ordinal as the captioner's ActiveSpeakerId so that the
                    // typing path finds the same speaker again.
                    if (!speakerInUse)
                    {
                        captioner.ActiveSpeakerId = speakerId;
                        ApplicationContext.Instance.Model.SendNotification(captioner.Name, $"Switched to speaker {speakerId}.");
                        ApplicationContext.Instance.Session.Save();
                    }
                    // Swaps the name prefix of the current line, then queues that line with its
                    // new speaker.
                    extendedRichTextBox.ChangePredefinedText(
                            show ? currentSpeaker.Name : string.Empty
                        );
                    UpdateReplayModel(extendedRichTextBox, captioner.Id);
                    return;
                }
                catch (Exception exc)
                {
                    Debug.WriteLine(exc.Message);
                }
            }

            // Cycles the captioner through the numbered speakers in ordinal order and then to no
            // speaker. Example with ordinals 1, 2 and 3: 1 goes to 2, 2 to 3, 3 to no speaker
            // (ActiveSpeakerId 0), and the next press from 0 goes to 1.
            if (keyBindingModel != null && keyBindingModel.Name.Equals(KeyBindingType.CyclingBetweenSpeakers) && e.KeyboardModeType.HasFlag(KeyBindingModeType.Captioner))
            {
                if (!AnySpeakerExists())
                {
                    ApplicationContext.Instance.Model.SendNotification(captioner.Name, "No speakers.");
                    return;
                }


                var currentSpeaker = GetSpeakerByCaptionerId(captioner.Id);
                var speakers = ApplicationContext.Instance.Session.Speakers.Items.Where(s => s.Ordinal != null).ToList();

                // A captioner with no speaker starts from the first numbered speaker in list
                // order. ActiveSpeakerId stays 0, so the search below picks the lowest ordinal.
                if (currentSpeaker == null && speakers.Any())
                {
                    var speakerInitial = speakers.FirstOrDefault();
                    currentSpeaker = new Speaker
                    {
                        SpeakerId = speakerInitial.Id,
                        Name = speakerInitial.Name,
                        Color = speakerInitial.Color
                    };
                }
                // The current speaker's ordinal is looked up by its Id among the numbered
                // speakers; a speaker without an ordinal stops the cycle.
                var currentSpeakerOrdinalNumber = speakers.SingleOrDefault(s => s.Id == currentSpeaker.SpeakerId)?.Ordinal;

                if (currentSpeakerOrdinalNumber is null)
                {
                    ApplicationContext.Instance.Model.SendNotification(captioner.Name, "Current speaker does not have assigned number.");
                    return;
                }

                // A captioner with no active ordinal keeps 0; otherwise ActiveSpeakerId is set to
                // the current speaker's ordinal, so "above" is measured from there.
                captioner.ActiveSpeakerId = captioner.ActiveSpeakerId > 0 ? currentSpeakerOrdinalNumber.Value : 0;
                var firstSpeakerAboveActiveSpeakerOrdinalNumber = speakers.OrderBy(x => x.Ordinal).FirstOrDefault(s => s.Ordinal > captioner.ActiveSpeakerId);
                if (firstSpeakerAboveActiveSpeakerOrdinalNumber is null)
                {
                    // Past the highest ordinal, the search wraps round to the lowest one.
                    firstSpeakerAboveActiveSpeakerOrdinalNumber = speakers.OrderBy(x => x.Ordinal).First();
                }
                var keyboardActiveSpeaker = firstSpeakerAboveActiveSpeakerOrdinalNumber;

                _currentSpeakerForCaptionerDictionary.TryGetValue(captioner.Id, out var previousSpeaker);
                // Records the ordinal the captioner had before this step.
                _currentSpeakerForCaptionerDictionary.CreateNewOrUpdateExisting(captioner.Id, captioner.ActiveSpeakerId);
                var highestSpeaker = speakers.OrderByDescending(x => x.Ordinal).FirstOrDefault();
                // On the highest ordinal with an active speaker, the step goes to no speaker
                // instead of wrapping round.
                if ((!speakers.Any() || highestSpeaker is not null && highestSpeaker.Ordinal == currentSpeakerOrdinalNumber.Value) && captioner.ActiveSpeakerId > 0)
                {
                    var speakerFound = ChangeSpeaker(captioner.Id, KeyBindingType.DeselectSpeaker, out var speakerInUse);
                    if (!speakerFound && !speakerInUse)
                    {
                        return;
                    }

                    var deselectedSpeaker = GetSpeakerByCaptionerId(captioner.Id);

                    if (deselectedSpeaker == null || highestSpeaker.Ordinal == currentSpeakerOrdinalNumber.Value)
                    {
                        captioner.ActiveSpeakerId = 0;
                        ApplicationContext.Instance.Model.SendNotification(captioner.Name, "Speaker removed.");
                        ApplicationContext.Instance.Session.Save();
                    }
                }
                else
                {
                    // Returns false when the target is already this captioner's speaker with the
                    // same name and colour, or when no speaker has that ordinal.
                    bool changedToKeyboardActiveSpeaker = ChangeSpeakerByOrdinalNumber(captioner.Id, keyboardActiveSpeaker.Ordinal.Value, out var speakerInUseWhenCaptionerActiveSpeakerdDiffers);

                    if (!changedToKeyboardActiveSpeaker)
                    {
                        ApplicationContext.Instance.Model.SendNotification(captioner.Name, "Speaker not changed.");
                        return;
                    }
                    captioner.ActiveSpeakerId = keyboardActiveSpeaker.Ordinal.Value;
                    ApplicationContext.Instance.Session.Save();
                    extendedRichTextBox.ChangePredefinedText(
                            show ? keyboardActiveSpeaker.Name : string.Empty
                        );
                    UpdateReplayModel(extendedRichTextBox, captioner.Id);
                    ApplicationContext.Instance.Model.SendNotification(captioner.Name, "Assigned speaker: " + keyboardActiveSpeaker.Name);
                }
            }
            else if (keyCode != null &&
                (e.KeyboardShortcut.RawModifierKeys == null ||
                    e.KeyboardShortcut.RawModifierKeys.Count == 0)
                && e.KeyboardModeType.HasFlag(KeyBindingModeType.Captioner)
                && keyCode.Value is Keys.Left or Keys.Right or Keys.Up or Keys.Down)
            {
                // Unmodified arrow keys move the caret one step. This branch is reached only when
                // the key is not the speaker-cycling binding.
                var keyCodeValue = keyCode.Value;

                switch (keyCodeValue)
                {
                    case Keys.Left:
                        extendedRichTextBox.MoveCaret(MoveCaretEnum.Left);
                        break;

                    case Keys.Right:
                        extendedRichTextBox.MoveCaret(MoveCaretEnum.Right);
                        break;

                    case Keys.Up:
                        extendedRichTextBox.MoveCaret(MoveCaretEnum.Up);
                        break;

                    case Keys.Down:
                        extendedRichTextBox.MoveCaret(MoveCaretEnum.Down);
                        break;

                    default:
                        break;
                }
            }
            else if (keyCode != null && keyCode == Keys.Return)
            {
                // A line break needs a speaker, because the new line gets that speaker's prefix.
                var speaker = GetSpeakerByCaptionerId(captioner.Id);

                if (speaker is not null)
                {
                    bool isLineBreakAdded = extendedRichTextBox.ProcessLineBreak(
                            show ? speaker.Name : string.Empty
                        );
                    // AddLineToReplayModel re-queues the split line, the new line and every later
                    // stored line moved down by one.
                    if (isLineBreakAdded)
                    {
                        AddLineToReplayModel(extendedRichTextBox, captioner.Id);
                    }
                }
            }
            else if (keyBindingModel != null && keyBindingModel.Name.Equals(KeyBindingType.EraseAllText) && (e.KeyboardModeType & KeyBindingModeType.Captioner) != 0)
            {
                var speaker = GetSpeakerByCaptionerId(captioner.Id);
                if (speaker is null)
                {
                    return;
                }
                var isDelete = extendedRichTextBox.ProcessEraseAllText(
                        show
                        ? speaker.Name
                        : string.Empty,
                        out var linesRemoved
                    );
                if (!isDelete)
                {
                    return;
                }
                // When lines were merged away, the lines below must move up in the replay data;
                // otherwise only the current line changed.
                if (linesRemoved > 0)
                {
                    RemoveLinesFromReplayModel(extendedRichTextBox, captioner.Id, linesRemoved);
                }
                else
                {
                    UpdateReplayModel(extendedRichTextBox, captioner.Id);
                }
            }
            else if (keyBindingModel != null && keyBindingModel.Name.Equals(KeyBindingType.EraseLetter) && e.KeyboardModeType.HasFlag(KeyBindingModeType.Captioner))
            {
                // Same pattern as erase-all: the box reports whether it deleted anything and how
                // many lines disappeared.
                var speaker = GetSpeakerByCaptionerId(captioner.Id);
                if (speaker is null)
                {
                    return;
                }
                var isDelete = extendedRichTextBox.ProcessBackspace(
                        show
                        ? speaker.Name
                        : string.Empty,
                        out var linesRemoved
                    );
                if (!isDelete)
                {
                    return;
                }

                if (linesRemoved > 0)
                {
                    RemoveLinesFromReplayModel(extendedRichTextBox, captioner.Id, linesRemoved);
                }
                else
                {
                    UpdateReplayModel(extendedRichTextBox, captioner.Id);
                }
            }
            else if (keyCode != null && e.KeyboardShortcut.RawModifierKeys != null && e.KeyboardShortcut.RawModifierKeys.Count == 1
                && e.KeyboardModeType.HasFlag(KeyBindingModeType.Captioner)
                && e.KeyboardShortcut.RawModifierKeys.First() == Keys.LControlKey
                && keyCode.Value is Keys.Left or Keys.Right or Keys.Home or Keys.End)
            {
                // Only left Control with a single modifier is accepted. Ctrl+Left and Ctrl+Right
                // do nothing here, while Ctrl+Home and Ctrl+End jump to the start or end of the
                // whole text.
                var modifierKey = e.KeyboardShortcut.RawModifierKeys.First();
                if (modifierKey == Keys.LControlKey)
                {
                    switch (keyCode.Value)
                    {
                        case Keys.Left:
                            break;

                        case Keys.Right:
                            break;

                        case Keys.Home:
                            extendedRichTextBox.MoveCaret(MoveCaretEnum.TextBegin);
                            break;

                        case Keys.End:
                            extendedRichTextBox.MoveCaret(MoveCaretEnum.TextEnd);
                            break;

                        default:
                            break;
                    }
                }
            }
            else if (keyBindingModel != null && keyBindingModel.Name.Equals(KeyBindingType.EraseWord) && e.KeyboardModeType.HasFlag(KeyBindingModeType.Captioner))
            {
                // Does nothing on the first line when that line holds nothing but whitespace
                // beyond the prefix.
                var positionActiveLine = extendedRichTextBox.ActiveLinePosition;
                var remainingText = extendedRichTextBox.GetTextWithoutPreDefinitionFromLine(positionActiveLine);
                if (positionActiveLine == 0 && string.IsNullOrEmpty(remainingText.Trim()))
                {
                    return;
                }
                var speaker = GetSpeakerByCaptionerId(captioner.Id);
                if (speaker is null)
                {
                    return;
                }
                var isDelete = extendedRichTextBox.ProcessEraseWord(
                        show
                        ? speaker.Name
                        : string.Empty,
                        out var linesRemoved
                    );
                if (!isDelete)
                {
                    return;
                }
                if (linesRemoved > 0)
                {
                    RemoveLinesFromReplayModel(extendedRichTextBox, captioner.Id, linesRemoved);
                }
                else
                {
                    UpdateReplayModel(extendedRichTextBox, captioner.Id);
                }
            }
            else if (keyBindingModel != null && keyBindingModel.Name.Equals(KeyBindingType.Delete))
            {
                // Unlike the other erase branches, this one does not test the mode flags; a Delete
                // binding found for Captioner mode is enough.
                var speaker = GetSpeakerByCaptionerId(captioner.Id);
                if (speaker is null)
                {
                    return;
                }
                var isDelete = extendedRichTextBox.ProcessDelete(
                        show
                        ? speaker.Name
                        : string.Empty,
                        out var linesRemoved
                    );
                if (!isDelete)
                {
                    return;
                }
                if (linesRemoved > 0)
                {
                    RemoveLinesFromReplayModel(extendedRichTextBox, captioner.Id, linesRemoved);
                }
                else
                {
                    UpdateReplayModel(extendedRichTextBox, captioner.Id);
                }
            }
            else if (keyCode != null && (e.KeyboardShortcut.RawModifierKeys == null || !e.KeyboardShortcut.RawModifierKeys.Any())
                && e.KeyboardModeType.HasFlag(KeyBindingModeType.Captioner))
            {
                // Unmodified Home and End move within the current line; any other unbound key
                // without modifiers does nothing here.
                var keyCodeValue = keyCode.Value;
                switch (keyCodeValue)
                {
                    case Keys.Home:
                        extendedRichTextBox.MoveCaret(MoveCaretEnum.LineBegin);
                        break;

                    case Keys.End:
                        extendedRichTextBox.MoveCaret(MoveCaretEnum.LineEnd);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Searches every control on the parent form, top-level and nested, for an
        /// ExtendedRichTextBox with the given AreaId. The type test is exact, so subclasses are not
        /// found. SingleOrDefault throws when two boxes share an area id.
        /// </summary>
        private ExtendedRichTextBox GetExtendedRichTextBoxRelatedToArea(int areaId)
        {
            if (View.ParentForm is null)
            {
                return null;
            }

            var allContainers = View.ParentForm.Controls.Cast<Control>();

            var extendedRichTextBox = allContainers
                .SelectMany(ctrl => GetAll(ctrl, typeof(ExtendedRichTextBox)))
                .Concat(allContainers)
                .Where(c => c.GetType() == typeof(ExtendedRichTextBox))
                .Cast<ExtendedRichTextBox>()
                .SingleOrDefault(rtb => rtb.AreaId == areaId);

            return extendedRichTextBox;
        }

        /// <summary>
        /// Lists every descendant of control whose exact type is type, with nested matches before
        /// the direct children. The result is deferred, so it reflects the controls present when it
        /// is enumerated.
        /// </summary>
        private IEnumerable<Control> GetAll(Control control, Type type)
        {
            if (control is null)
            {
                return [];
            }

            var allContainers = control.Controls.Cast<Control>();
            return allContainers
                .SelectMany(ctrl => GetAll(ctrl, type))
                .Concat(allContainers)
                .Where(c => c.GetType() == type);
        }

        /// <summary>
        /// Rebuilds the area's lines from the text box, each as shown and ended by its line break as
        /// the session's lines are, and tags every line with the typing captioner's current
        /// speaker, then replaces the stored area model.
        /// </summary>
        private void UpdateAreaModel(ExtendedRichTextBox extendedRichTextBox, int captionerId)
        {
            // Expects the captioner to have a speaker in _speakerDictionary; the typing and
            // command paths check this before they edit the box.
            var speakerId = GetSpeakerByCaptionerId(captionerId).SpeakerId;

            var areaKey = extendedRichTextBox.AreaId.ToString();

            // Example: box lines "Ann: hi" and "Ann: there" become LineIds 1 and 2 with "\n"
            // appended, both tagged with the same speaker. ActiveLineId, however, stays
            // zero-based.
            var lines = extendedRichTextBox.Lines
                .Select((line, i) => new LineModel
                {
                    LineId = i + 1,
                    SpeakerId = speakerId,
                    Text = line + "\n",
                })
                .ToList();

            var areaModel = new AreaViewModel
            {
                ActiveLineId = extendedRichTextBox.ActiveLinePosition,
                ActivePosition = extendedRichTextBox.ActiveColumnPosition,
                SpeakerId = speakerId,
                Lines = lines,
            };
            // Replaces the area's entry, or adds it when missing.
            _model.CurrentViewModelContainer.SetItem(areaKey, areaModel);
        }

        /// <summary>
        /// Queues the active line's text, without prefix, when it differs from what the session
        /// stores. The line's owner is kept: if the session has the line, its stored CaptionerId
        /// wins over currentCaptionerId. The line's Start is kept too; only ChangeTimeStamp becomes
        /// now.
        /// </summary>
        private void UpdateReplayModel(ExtendedRichTextBox extendedRichTextBox, int currentCaptionerId = 0)
        {
            var lineId = extendedRichTextBox.ActiveLinePosition;
            var areaId = extendedRichTextBox.AreaId;
            var text = extendedRichTextBox.TextWithoutPreDefinitionCurrentLine;

            // The caret's zero-based line index maps to LineId index + 1; the newest stored entry
            // for that LineId is compared with the box.
            var sessionLine = ApplicationContext.Instance.MainController.Session.SessionLocal.Items
                .Where(i => i.AreaId == areaId && i.LineId == lineId + 1)
                .OrderByDescending(x => x.ChangeTimestamp)
                .FirstOrDefault();
            // With no stored line and no captioner id there is no owner to record, so nothing is
            // queued.
            if (sessionLine == null && currentCaptionerId < 1)
            {
                return;
            }

            var captionerId = sessionLine?.CaptionerId ?? currentCaptionerId;

            // An owner who has no speaker now leaves the line with its stored speaker.
            var speaker = GetSpeakerByCaptionerId(captionerId) ?? GetSpeakerById(sessionLine.SpeakerId);

            // A line whose text and speaker equal the stored entry is not queued again.
            if (sessionLine != null && sessionLine.Text is not null && sessionLine.Text.Equals(text) && sessionLine.SpeakerId == speaker.SpeakerId)
            {
                return;
            }

            // An empty line that the session has never stored is not queued.
            if (string.IsNullOrEmpty(text) && sessionLine == null)
            {
                return;
            }

            var replayModel = new ReplayModel
            {
                CaptionerId = captionerId,
                AreaId = areaId,
                LineId = lineId + 1,
                LineIndex = lineId,
                SpeakerId = speaker.SpeakerId,
                Start = sessionLine?.Start ?? DateTime.Now.Ticks,
                ChangeTimeStamp = DateTime.Now.Ticks,
                Text = text,
            };

            // Example: the caret on line index 2 of area 1 gives LineId 3 and the key (2, 1).
            var tupleKey = new Tuple<int, int>(lineId, areaId);
            _replayContainer.CreateNewOrUpdateExisting(tupleKey, replayModel);
        }

        /// <summary>
        /// Updates the replay data after lines below the caret were merged into it. The removed
        /// LineIds get deletion entries, the stored lines below move up by linesRemoved, and the
        /// current line is re-queued when its text changed. The area model is rebuilt at the end.
        /// </summary>
        private void RemoveLinesFromReplayModel(ExtendedRichTextBox extendedRichTextBox, int captionerId, int linesRemoved)
        {
            var areaId = extendedRichTextBox.AreaId;
            // Newest entry per LineId in this area, sorted by LineId.
            var sessionItems = ApplicationContext.Instance.MainController.Session.SessionLocal.Items
                .Where(i => i.AreaId == areaId)
                .GroupBy(r => r.LineId)
                .Select(r => r.OrderByDescending(x => x.ChangeTimestamp).First())
                .OrderBy(r => r.LineId)
                .ToList();

            // Example: the caret on index 1 (LineId 2) with linesRemoved 2 marks LineIds 3 and 4
            // as deleted, each with Text null and IsDeleted set, if the session stores them.
            for (int i = 1; i <= linesRemoved; i++)
            {
                var lineToRemoveIndex = extendedRichTextBox.ActiveLinePosition + i;
                var sessionItem = sessionItems.SingleOrDefault(item => item.LineId == lineToRemoveIndex + 1);
                if (sessionItem == null)
                {
                    continue;
                }
                var replayModel = new ReplayModel
                {
                    CaptionerId = captionerId,
                    AreaId = areaId,
                    LineId = lineToRemoveIndex + 1,
                    LineIndex = lineToRemoveIndex,
                    SpeakerId = sessionItem.SpeakerId,
                    ChangeTimeStamp = DateTime.Now.Ticks,
                    Start = sessionItem.Start,
                    Text = null,
                    IsDeleted = true
                };
                var tupleKey = new Tuple<int, int>(lineToRemoveIndex, areaId);
                _replayContainer.CreateNewOrUpdateExisting(tupleKey, replayModel);
            }

            // Skip counts list positions, not LineIds. With stored LineIds 1 to 6 and the example
            // above, 4 items are skipped, and LineIds 5 and 6 move to 3 and 4. This lines up only
            // while the stored LineIds run without gaps from 1.
            var itemsToFix = extendedRichTextBox.ActiveLinePosition + linesRemoved + 1;
            var itemsToUpdate = sessionItems
                .Skip(itemsToFix);

            foreach (var item in itemsToUpdate)
            {
                // The moved copy is stamped one tick before the deletion marker of its old LineId,
                // so the two entries of each move have distinct, ordered timestamps.
                var changeTimestampOfLine = DateTime.Now.Ticks;
                var replayModel = new ReplayModel
                {
                    CaptionerId = item.CaptionerId,
                    AreaId = item.AreaId,
                    LineId = item.LineId - linesRemoved,
                    LineIndex = item.LineId - linesRemoved - 1,
                    SpeakerId = item.SpeakerId,
                    ChangeTimeStamp = changeTimestampOfLine - 1,
                    Start = item.Start,
                    Text = item.Text,
                    IsDeleted = false
                };
                // This key is the same as the one the deletion loop above used for that line
                // index, so the moved line and the deletion entry for the same index share one
                // slot.
                var tupleKey = new Tuple<int, int>(item.LineId - linesRemoved - 1, item.AreaId);
                _replayContainer.CreateNewOrUpdateExisting(tupleKey, replayModel);
                var replayModelRemove = new ReplayModel
                {
                    CaptionerId = item.CaptionerId,
                    AreaId = item.AreaId,
                    LineId = item.LineId,
                    LineIndex = item.LineId - 1,
                    SpeakerId = item.SpeakerId,
                    ChangeTimeStamp = changeTimestampOfLine,
                    Start = item.Start,
                    Text = null,
                    IsDeleted = true
                };
                tupleKey = new Tuple<int, int>(item.LineId - 1, item.AreaId);
                _replayContainer.CreateNewOrUpdateExisting(tupleKey, replayModelRemove);
            }
            // The current line took text from the merged lines, so it is re-queued when it now
            // differs from its stored text.
            var currentLineInDomainModel = sessionItems.SingleOrDefault(item => item.LineId == extendedRichTextBox.ActiveLinePosition + 1);
            if (currentLineInDomainModel != null && !extendedRichTextBox.TextWithoutPreDefinitionCurrentLine.Equals(currentLineInDomainModel.Text))
            {
                UpdateReplayModel(extendedRichTextBox, captionerId);
            }

            UpdateAreaModel(extendedRichTextBox, captionerId);
        }

        /// <summary>
        /// Updates the replay data after a line break, with the caret now on the new line. The
        /// split line is re-queued with its remaining text and the new line is queued. Every later
        /// stored line moves down by one, keeping its captioner and speaker. Example: breaking
        /// LineId 2 of 1–4 rewrites LineId 2, puts the text after the caret into LineId 3, and
        /// moves the old 3 and 4 to 4 and 5.
        /// </summary>
        private void AddLineToReplayModel(ExtendedRichTextBox extendedRichTextBox, int captionerId)
        {
            var areaId = extendedRichTextBox.AreaId;

            // The typing captioner's speaker is used for both halves of the split line, replacing
            // the speaker stored for the broken line.
            var speakerId = GetSpeakerByCaptionerId(captionerId).SpeakerId;

            var brokenLinePosition = extendedRichTextBox.ActiveLinePosition - 1;
            var sessionItems = ApplicationContext.Instance.MainController.Session.SessionLocal.Items
                .Where(i => i.AreaId == areaId)
                .GroupBy(r => r.LineId)
                .Select(r => r.OrderByDescending(x => x.ChangeTimestamp).First())
                .OrderBy(r => r.LineId)
                .ToList();
            var brokenLineDomainModel = sessionItems.SingleOrDefault(i => i.LineId == brokenLinePosition + 1);

            // The broken line keeps its stored Start when one exists, so only its change time
            // moves.
            var brokenLineModel = new ReplayModel
            {
                LineId = brokenLinePosition + 1,
                LineIndex = brokenLinePosition,
                SpeakerId = speakerId,
                CaptionerId = captionerId,
                AreaId = areaId,
                Start = brokenLineDomainModel?.Start ?? DateTime.Now.Ticks,
                ChangeTimeStamp = DateTime.Now.Ticks,
                Text = extendedRichTextBox.GetTextWithoutPreDefinitionFromLine(brokenLinePosition),
            };

            var tupleKeyBrokenLine = new Tuple<int, int>(brokenLinePosition, areaId);
            _replayContainer.CreateNewOrUpdateExisting(tupleKeyBrokenLine, brokenLineModel);

            var newLineModel = new ReplayModel
            {
                LineId = extendedRichTextBox.ActiveLinePosition + 1,
                LineIndex = extendedRichTextBox.ActiveLinePosition,
                SpeakerId = speakerId,
                CaptionerId = captionerId,
                AreaId = areaId,
                Start = DateTime.Now.Ticks,
                ChangeTimeStamp = DateTime.Now.Ticks,
                Text = extendedRichTextBox.GetTextWithoutPreDefinitionFromLine(extendedRichTextBox.ActiveLinePosition),
            };

            // The same variable now holds the key of the new line.
            tupleKeyBrokenLine = new Tuple<int, int>(extendedRichTextBox.ActiveLinePosition, areaId);

            // Deferred query over the lines after the split line that still have text.
            var itemsToUpdate = sessionItems
                .Where(i => i.LineId > brokenLinePosition + 1 && i.Text is not null);

            // An empty new line at the end of the area is not queued; only the area model is
            // refreshed.
            if (!itemsToUpdate.Any())
            {
                if (String.IsNullOrEmpty(newLineModel.Text))
                {
                    UpdateAreaModel(extendedRichTextBox, captionerId);
                    return;
                }
            }
            _replayContainer.CreateNewOrUpdateExisting(tupleKeyBrokenLine, newLineModel);

            foreach (var item in itemsToUpdate)
            {
                var replay = new ReplayModel
                {
                    LineId = item.LineId + 1,
                    LineIndex = item.LineId,
                    SpeakerId = item.SpeakerId,
                    CaptionerId = item.CaptionerId,
                    AreaId = areaId,
                    Start = item.Start,
                    ChangeTimeStamp = DateTime.Now.Ticks,
                    Text = item.Text,
                };

                var tupleKeyModel = new Tuple<int, int>(replay.LineIndex, replay.AreaId);

                _replayContainer.CreateNewOrUpdateExisting(tupleKeyModel, replay);
            }

            UpdateAreaModel(extendedRichTextBox, captionerId);
        }

        #endregion Private Methods

        #region Timer Methods

        /// <summary>
        /// Both are Windows Forms timers, so their Tick handlers run on the UI thread and never
        /// overlap the keystroke handlers.
        /// </summary>
        private void InitTimer()
        {
            _timerDomainSave = new Timer();
            _timerDomainSave.Tick += new EventHandler(TimerDomainSave_Tick);
            _timerDomainSave.Interval = 15000;
            _timerDomainSave.Start();

            //Bluetooth timer
            _timerBluetooth = new Timer();
            _timerBluetooth.Tick += new EventHandler(TimerBluetooth_Tick);
            _timerBluetooth.Interval = 500;
            _timerBluetooth.Start();
        }

        /// <summary>
        /// Skips the tick when DictionaryEquals reports the pending entries equal to the batch
        /// saved last time. Otherwise it adds the pending entries to the session, saves, keeps a
        /// copy as the previous batch and empties the pending set.
        /// </summary>
        private void TimerDomainSave_Tick(object? sender, System.EventArgs e)
        {
            if (_replayContainer.ReplayModelSave.DictionaryEquals(_replayContainer.PreviousReplayModelSave))
            {
                return;
            }
            if (_replayContainer.ReplayModelSave.Any())
            {
                UpdateDomainModel(_replayContainer.ReplayModelSave);
            }

            ApplicationContext.Instance.MainController.Session.Save();

            // A copy is kept because ReplayModelSave is cleared on the next line.
            _replayContainer.PreviousReplayModelSave = new Dictionary<Tuple<int, int>, ReplayModel>(_replayContainer.ReplayModelSave);
            _replayContainer.ReplayModelSave.Clear();
        }

        /// <summary>
        /// Copies both dictionaries on the UI thread, then sends the copy on a thread-pool task.
        /// Clearing the pending set afterwards does not change the batch being sent.
        /// </summary>
        private void TimerBluetooth_Tick(object? sender, System.EventArgs e)
        {
            var replayContainerReplayModelBluetooth =
                new Dictionary<Tuple<int, int>, ReplayModel>(_replayContainer.ReplayModelBluetooth);
            var replayContainerPreviousReplayModelBluetooth =
                new Dictionary<Tuple<int, int>, ReplayModel>(_replayContainer.PreviousReplayModelBluetooth);
            if (replayContainerReplayModelBluetooth.DictionaryEquals(replayContainerPreviousReplayModelBluetooth))
            {
                return;
            }
            Task.Run(() => { SendToBluetooth(replayContainerReplayModelBluetooth); });

            _replayContainer.PreviousReplayModelBluetooth = new Dictionary<Tuple<int, int>, ReplayModel>(replayContainerReplayModelBluetooth);
            _replayContainer.ReplayModelBluetooth.Clear();
        }

        /// <summary>
        /// Each pending entry becomes a new session item. Nothing is updated in place, which is why
        /// readers take the newest entry per LineId.
        /// </summary>
        private void UpdateDomainModel(Dictionary<Tuple<int, int>, ReplayModel> replayModel)
        {
            foreach (var item in replayModel)
            {
                var session = new ReplayDomainModel
                {
                    ChangeTimestamp = item.Value.ChangeTimeStamp,
                    AreaId = item.Value.AreaId,
                    CaptionerId = item.Value.CaptionerId,
                    LineId = item.Value.LineId,
                    SpeakerId = item.Value.SpeakerId,
                    Start = item.Value.Start,
                    Text = item.Value.Text,
                    IsDeleted = item.Value.IsDeleted
                };
                ApplicationContext.Instance.MainController.Session.Session.Items.Add(session);
            }

            ApplicationContext.Instance.MainController.Session.Save();
        }

        /// <summary>
        /// Builds one line-changed message per entry and queues them all at once. The colour
        /// becomes six hex digits in R, G, B order, for example Color.Yellow (255, 255, 0) gives
        /// "FFFF00". The LineId is sent zero-based, and the entry's ticks become the message
        /// timestamp.
        /// </summary>
        private void SendToBluetooth(Dictionary<Tuple<int, int>, ReplayModel> replayModel)
        {
            var messages = new List<Models.Bluetooth.Message>();
            foreach (var item in replayModel)
            {
                var speaker = GetSpeakerById(item.Value.SpeakerId);
                Models.Bluetooth.Speaker convertedSpeaker = new()
                {
                    Name = speaker.Name,
                    SpeakerId = speaker.SpeakerId,
                    Color = speaker.Color.R.ToString("X2") + speaker.Color.G.ToString("X2") + speaker.Color.B.ToString("X2"),
                };
                LineChangedMessage lineChangedMessage = new((new Line()
                {
                    CaptionerId = item.Value.CaptionerId,
                    Speaker = convertedSpeaker,
                    LineId = item.Value.LineId - 1,
                    SessionId = 1,
                    Text = item.Value.Text,
                    Timestamp = new DateTime(item.Value.ChangeTimeStamp),
                    IsDeleted = item.Value.IsDeleted
                }));
                messages.Add(lineChangedMessage);
            }

            Bluetooth.QueueMessages(messages);
        }
        #endregion Timer Methods

        #region Private Methods - ChangeSpeaker
        /// <summary>
        /// Undoes an expansion: it finds the full text that ends just before the caret, erases as
        /// many words as that text has and types the abbreviation back. It then sets the keyboard
        /// handle to IntPtr.Zero, which makes KeyboardProcessor_AbbreviationKeyPressed skip its
        /// next expansion once, so the restored abbreviation is not expanded again.
        /// </summary>
        private void KeyboardProcessor_CancelAbbreviationKeyPressed(object? sender, AbbreviationKeyPressedEventArgs e)
        {
            if (sender is not KeyboardProcessor keyboardBind)
            {
                return;
            }
            var keyboard = ApplicationContext.Instance.Model.Keyboards.Items.SingleOrDefault(x => x.Code == e.KeyboardCode);
            var captioner = ApplicationContext.Instance.Model.Captioners.Items.SingleOrDefault(x => x.KeyboardCollection.Contains(keyboard));
            var assigned = ApplicationContext.Instance.Model.Lists.Items.SingleOrDefault(x => x.Name.Equals(captioner.ListName));
            var rtb = GetExtendedRichTextBoxRelatedToArea(captioner.ActiveAreaId);
            var lastWord = rtb.GetWordBeforeCurrentPosition();
            // An expansion of several words is found by the text that ends before the caret.
            var textBeforeCaret = " " + rtb.Text.Substring(0, rtb.SelectionStart).TrimEnd();
            var abbreviation = "";
            var expandedText = lastWord;
            
            // Category overrides are checked first, and there is no break, so the last matching
            // override across all categories wins.
            foreach (var category in ApplicationContext.Instance.Model.Categories.Items)
            {
                foreach (var selectedOverride in category.Overrides.Items)
                {
                    if (textBeforeCaret.EndsWith(" " + selectedOverride.FullText))
                    {
                        abbreviation = selectedOverride.Abbreviation;
                        expandedText = selectedOverride.FullText;
                    }
                }
            }

            if (string.IsNullOrEmpty(abbreviation) && assigned != null)
            {
                foreach (var sublist in assigned.SubLists.Items)
                {
                    // Every sublist needs an entry for its ActivePresetName, because the result of
                    // SingleOrDefault is dereferenced here. The first abbreviation whose full text
                    // ends the text wins.
                    var preset = sublist.Presets.Items.SingleOrDefault(x => x.Name.Equals(sublist.ActivePresetName)).Abbreviations.Items.FirstOrDefault(x => textBeforeCaret.EndsWith(" " + x.FullText));
                    if (preset != null)
                    {
                        abbreviation = preset.Abbreviation;
                        expandedText = preset.FullText;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(abbreviation))
            {
                return;
            }

            bool show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;
            var speaker = GetSpeakerByCaptionerId(captioner.Id);
            if (speaker is null)
            {
                return;
            }
            // One word erase for each space-separated word of the full text. Example: "as soon as
            // possible" has four words, so four erases.
            for (int i = 0; i < expandedText.Split(' ').Length; i++)
            {
                rtb.ProcessEraseWord(show ? speaker.Name : string.Empty, out var linesRemoved);
            }
            var predifinedText = show ? speaker.Name : string.Empty;

            // A space is added after the abbreviation unless the triggering key was Space.
            var text = e.KeyboardShortcut.KeyCode != Keys.Space ? abbreviation + " " : abbreviation;

            rtb.ProcessString(predifinedText, text);

            UpdateReplayModel(rtb, captioner.Id);

            keyboardBind.KeyboardInput.Handle = IntPtr.Zero;
        }
        /// <summary>
        /// Expands the word before the caret when a captioner's abbreviation key is pressed. A zero
        /// handle, left by the cancel handler, is only restored, so exactly one expansion is
        /// skipped. A press of the cancel-abbreviation binding is left to the cancel handler. A
        /// trailing space means there is no word to expand.
        /// </summary>
        private void KeyboardProcessor_AbbreviationKeyPressed(object? sender, AbbreviationKeyPressedEventArgs e)
        {
            if (sender is KeyboardProcessor keyboardBind)
            {
                var keyboard = ApplicationContext.Instance.Model.Keyboards.Items.SingleOrDefault(x => x.Code == e.KeyboardCode);

                if (keyboardBind.KeyboardInput.Handle == IntPtr.Zero)
                {
                    keyboardBind.KeyboardInput.Handle = keyboard.Handle;
                    return;
                }

                var isCancelAbbreviationPressed = ApplicationContext.Instance.Model.GetKeyBindingByCommandAndKeyBindingModeType(e.KeyboardShortcut, KeyBindingModeType.Captioner);
                if (isCancelAbbreviationPressed is not null && isCancelAbbreviationPressed.Name == KeyBindingType.CancelAbbreviation)
                {
                    keyboardBind.KeyboardInput.Handle = keyboard.Handle;
                    return;
                }

                var keyboardCode = e.KeyboardCode;
                var captioner = ApplicationContext.Instance.Model.Captioners.Items.SingleOrDefault(x => x.KeyboardCollection.Contains(keyboard));

                var rtb = GetExtendedRichTextBoxRelatedToArea(captioner.ActiveAreaId);
                if (rtb.CheckIfRTBLastCharIsSpace())
                {
                    keyboardBind.KeyboardInput.Handle = keyboard.Handle;
                    return;
                }

                ApplyAbbreviation(captioner, keyboardCode, rtb);

                // The handle is restored after the expansion, so the next press is processed
                // normally.
                keyboardBind.KeyboardInput.Handle = keyboard.Handle;
            }
        }

        /// <summary>
        /// Tries the replacements in a fixed order and applies the first match to the word before
        /// the caret: script shortcodes, then category overrides, then the captioner's assigned
        /// list in the order ShortForms, AutoCorrections, Events.
        /// </summary>
        private void ApplyAbbreviation(
            CaptionerDomainModel captioner,
            string keyboardCode,
            ExtendedRichTextBox rtb)
        {
            var keyboardSettings = ApplicationContext.Instance.Model.Keyboards.Items.SingleOrDefault(i => i.Code.Equals(keyboardCode));

            // The captioner is looked up again through the keyboard; this lookup is used only for
            // the list name, while the captioner argument is used for scripts.
            var captionerDomainModel = ApplicationContext.Instance.Model.Captioners.Items.SingleOrDefault(x => x.KeyboardCollection.Contains(keyboardSettings));
            if (keyboardSettings != null)
            {
                var lastWord = rtb.GetWordBeforeCurrentPosition();
                var show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;

                // A script shortcode consumes the word even when the script cannot start, so no
                // text replacement follows.
                var playScriptResult = PlayScript(captioner, keyboardCode, rtb, keyboardSettings, lastWord, show);
                if (playScriptResult)
                {
                    return;
                }
                var listName = captionerDomainModel?.ListName;

                var assignedList = ApplicationContext.Instance.Model.Lists.Items.SingleOrDefault(i => i.Name.Equals(listName));

                var category = ApplicationContext.Instance.Model.Categories;

                // Category list replacements
                if (ShouldReplaceWithFullTextFromCategoriesOverrides(lastWord, category, out var fullText))
                {
                    // GetPositionBeforeLastWord returns the caret's absolute index; subtracting
                    // the word's length gives the index where the word starts.
                    int overridePosition = GetPositionBeforeLastWord(rtb);
                    rtb.ReplaceText(overridePosition - lastWord.Length, fullText, lastWord.Length);
                    return;
                }
                if (assignedList == null)
                {
                    return;
                }

                if (!ShouldReplaceWithFullTextFromList(lastWord, assignedList, SubListType.ShortForms, out fullText))
                {
                    if (!ShouldReplaceWithFullTextFromList(lastWord, assignedList, SubListType.AutoCorrections, out fullText))
                    {
                        if (!ShouldReplaceWithFullTextFromList(lastWord, assignedList, SubListType.Events, out fullText))
                        {
                            return;
                        }
                    }
                }
                int position = GetPositionBeforeLastWord(rtb);

                rtb.ReplaceText(position - lastWord.Length, fullText, lastWord.Length);
            }
        }

        /// <summary>
        /// Returns true when lastWord is a script's shortcode, and always erases that shortcode
        /// from the box. A script being edited shows a warning, and one played by another captioner
        /// triggers a notification. Otherwise any other preview script is cancelled, this script is
        /// marked as played by the captioner, and the device switches to ScriptCaptioner mode so
        /// that later keys drive the script.
        /// </summary>
        private bool PlayScript(
            CaptionerDomainModel captioner,
            string keyboardCode,
            ExtendedRichTextBox rtb,
            KeyboardDevice keyboardSettings,
            string lastWord,
            bool isShowSpeakerNameForCaptioners)
        {
            // SingleOrDefault needs shortcodes to be unique across scripts.
            var script = ApplicationContext.Instance.Model.Scripts.Items.SingleOrDefault(x => x.Shortcode.Equals(lastWord));

            if (script != null)
            {
                var speaker = GetSpeakerByCaptionerId(captioner.Id);

                var scriptInPreviewMode = ApplicationContext.Instance.Model.Scripts.Items
                    .SingleOrDefault(x => x.IsInPreviewMode && !x.Shortcode.Equals(lastWord));
                if (script.IsInEditStatus)
                {
                    // Register and Unregister bracket the warning box shown here.
                    MessageBoxManager.Register();
                    rtb.ProcessEraseWord(isShowSpeakerNameForCaptioners ? speaker.Name : string.Empty, out int removedLines);
                    UpdateReplayModel(rtb, captioner.Id);
                    MessageBox.Show(rm.GetString("Script") + script.Name + rm.GetString("Script2"), rm.GetString("Warning"));
                    MessageBoxManager.Unregister();
                    return true;
                }
                else if (script.IsActive && script.PlayingByCaptionerId > 0 && script.PlayingByCaptionerId != captioner.Id)
                {
                    var anotherCaptioner = ApplicationContext.Instance.Model.Captioners.Items.SingleOrDefault(i => i.Id == script.PlayingByCaptionerId);
                    rtb.ProcessEraseWord(isShowSpeakerNameForCaptioners ? speaker.Name : string.Empty, out int removedLines);
                    UpdateReplayModel(rtb, captioner.Id);
                    ApplicationContext.Instance.Model.SendNotification(
                        keyboardSettings.Name,
                        $"script \"{script.Name}\" with shortcode \"{script.Shortcode}\" is already in play mode by {anotherCaptioner.Name} for speaker \"{speaker.Name}\""
                        );
                    return true;
                }
                else
                {
                    if (scriptInPreviewMode != null)
                    {
                        // Any other keyboard still in ScriptCaptioner mode is set back to
                        // Captioner, so its keys type text again.
                        var otherCaptioner = ApplicationContext.Instance.Model.Keyboards.Items
                            .SingleOrDefault(i => !i.Code.Equals(keyboardCode)
                            && i.KeyboardModeType == KeyBindingModeType.ScriptCaptioner);
                        if (otherCaptioner != null)
                        {
                            otherCaptioner.KeyboardModeType = KeyBindingModeType.Captioner;
                        }
                        var keyboardScriptCaptioner = ApplicationContext.Instance.Model.Keyboards.Items
                            .SingleOrDefault(i => i.Code.Equals(keyboardSettings.Code));

                        scriptInPreviewMode.ActiveLineId = 1;
                        scriptInPreviewMode.StartPosition = 0;
                        scriptInPreviewMode.IsActive = false;
                        scriptInPreviewMode.PlayingByCaptionerId = 0;
                        scriptInPreviewMode.IsInPreviewMode = false;
                        ApplicationContext.Instance.Model.Scripts.ActiveScriptShortcode = null;
                        ApplicationContext.Instance.MainController.View.ScriptPlayMode_StatusChangeDetected(false);
                        
                        ApplicationContext.Instance.Model.SendNotification(
                            keyboardScriptCaptioner?.Name,
                            $"is \"canceled\" script \"{scriptInPreviewMode.Name}\" with shortcode \"{scriptInPreviewMode.Shortcode}\" for the speaker \"{speaker.Name}\""
                        );
                        ApplicationContext.Instance.Model.Save();
                    }
                    // True when the caret's line has at least two lines after it
                    // (ActiveLinePosition < Lines.Length - 2). Then only the shortcode is erased
                    // and playback does not start.
                    if (rtb.ActiveLinePosition + 1 < rtb.Lines.Length - 1)
                    {
                        var isDeleted = rtb.ProcessEraseWord(isShowSpeakerNameForCaptioners ? speaker.Name : string.Empty, out int removedLines);
                        if (isDeleted)
                        {
                            UpdateReplayModel(rtb, captioner.Id);
                        }
                        return true;
                    }
                    rtb.ProcessEraseWord(isShowSpeakerNameForCaptioners ? speaker.Name : string.Empty, out int removedLinesWord);
                    UpdateReplayModel(rtb, captioner.Id);
                    // When a script starts from its beginning on a line that already has typed
                    // text, the script text begins on a fresh line.
                    if (script.ActiveLineId == 1 && script.StartPosition == 0 && rtb.ActiveColumnPositionWithoutPreDefinition > 0)
                    {
                        rtb.ProcessLineBreak(isShowSpeakerNameForCaptioners ? speaker.Name : string.Empty);
                    }
                    if (script.ActiveLineId == 0)
                    {
                        script.ActiveLineId = 1;
                    }
                    script.PlayingByCaptionerId = captioner.Id;
                    script.IsActive = true;
                    ApplicationContext.Instance.Model.Scripts.ActiveScriptShortcode = script.Shortcode;
                    keyboardSettings.KeyboardModeType = KeyBindingModeType.ScriptCaptioner;
                    // The preview flag and the main view's play-mode indicator are set when the
                    // script was not in preview, or when another script's preview was just
                    // cancelled.
                    if (!script.IsInPreviewMode || scriptInPreviewMode != null)
                    {
                        script.IsInPreviewMode = true;
                        ApplicationContext.Instance.MainController.View.ScriptPlayMode_StatusChangeDetected(true);
                    }

                    ApplicationContext.Instance.Model.SendNotification(
                             keyboardSettings.Name,
                             $"is \"playing\" script \"{script.Name}\" with shortcode \"{script.Shortcode}\" for the speaker \"{speaker.Name}\""
                        );

                    return true;
                }
            }
            return false;
        }

        private int GetPositionBeforeLastWord(ExtendedRichTextBox rtb)
        {
            int position = 0;
            var allLinesFromRTB = rtb.Lines.ToList();
            var previousLinesFromRTB = allLinesFromRTB.Take(rtb.ActiveLinePosition);

            foreach (var line in previousLinesFromRTB)
            {
                position++;
                position += line.Length;
            }
            position += rtb.ActiveColumnPosition;

            return position;
        }

        /// <summary>
        /// Looks up the trimmed word in the assigned list's sublist named after subListType, using
        /// that sublist's active preset. The match is exact and case-sensitive. On false, fullText
        /// is the trimmed word.
        /// </summary>
        private static bool ShouldReplaceWithFullTextFromList(string lastWord, ListDomainModel? assignedList, SubListType subListType, out string fullText)
        {
            lastWord = lastWord.Trim();
            fullText = lastWord;

            var shortForms = assignedList.SubLists.Items.SingleOrDefault(x => x.Name == subListType.ToString());
            if (shortForms is null)
            {
                return false;
            }

            var assignedPreset = shortForms.Presets.Items.SingleOrDefault(i => i.Name.Equals(shortForms.ActivePresetName));
            if (assignedPreset is null)
            {
                return false;
            }

            var abbreviation = assignedPreset.Abbreviations.Items.FirstOrDefault(i => i.Abbreviation == lastWord);
            if (abbreviation is null)
            {
                return false;
            }

            fullText = abbreviation.FullText;

            return true;
        }

        /// <summary>
        /// The active category's overrides are searched first, then the overrides of all categories
        /// in order. The match uses string.Equals, which is ordinal and case-sensitive.
        /// </summary>
        private static bool ShouldReplaceWithFullTextFromCategoriesOverrides(string lastWord, CategoryCollectionDomainModel category, out string fullText)
        {
            lastWord = lastWord.Trim();
            fullText = lastWord;

            var abbreviation = category.ActiveCategory?.Overrides.Items.FirstOrDefault(i => i.Abbreviation.Equals(lastWord));
            if (abbreviation != null)
            {
                fullText = abbreviation.FullText;

                return true;
            }

            var abbreviation2 = category.Items
                    .SelectMany(i => i.Overrides.Items.Where(x => x.Abbreviation.Equals(lastWord)))
                    .FirstOrDefault();
            if (abbreviation2 is null)
            {
                return false;
            }

            fullText = abbreviation2.FullText;
            return true;
        }

        /// <summary>
        /// Looks the speaker up by Id, not ordinal, and returns a new Speaker built from the
        /// session data, or null when the Id is unknown.
        /// </summary>
        public Speaker? GetSpeakerById(int speakerId)
        {
            var speaker = ApplicationContext.Instance.Session.Speakers.Items.FirstOrDefault(x => x.Id == speakerId);


            if (speaker is null)
            {
                return null;
            }

            return new Speaker
            {
                SpeakerId = speaker.Id,
                Name = speaker.Name,
                Color = speaker.Color,
            };

        }

        /// <summary>
        /// Null both for a captioner with no entry and for one whose entry was set to null by a
        /// deselect.
        /// </summary>
        public Speaker? GetSpeakerByCaptionerId(int captionerId)
        {
            return _speakerDictionary.TryGetValue(captionerId, out var speaker) ? speaker : null;
        }

        /// <summary>
        /// Only speakers with an ordinal count, since only those can be selected by number.
        /// </summary>
        private bool AnySpeakerExists()
        {
            return ApplicationContext.Instance.Session.Speakers.Items.Any(x => x.Ordinal != null);
        }

        /// <summary>
        /// A deselect stores null for the captioner, keeping its key, and reports a change. Any
        /// other binding is mapped to its ordinal and handed to ChangeSpeakerByOrdinalNumber.
        /// </summary>
        private bool ChangeSpeaker(int captionerId, KeyBindingType keyBinding, out bool speakerInUse)
        {
            if (keyBinding == KeyBindingType.DeselectSpeaker)
            {
                var speakerFromDictionary = _speakerDictionary.FirstOrDefault(x => x.Key == captionerId);
                if (speakerFromDictionary.Value != null)
                {
                    ApplicationContext.Instance.Session.Save();
                }
                RemoveSpeakerForCaptioner(captionerId);
                speakerInUse = false;
                return true;
            }
            var speakerId = GetSpeakerIdFromKeyBindingType(keyBinding);
            return ChangeSpeakerByOrdinalNumber(captionerId, speakerId, out speakerInUse);
        }

        private void RemoveSpeakerForCaptioner(int captionerId)
        {
            _speakerDictionary.CreateNewOrUpdateExisting(captionerId, null);
        }

        /// <summary>
        /// Assigns the speaker with the given ordinal to the captioner. If no speaker has that
        /// ordinal and the captioner already has an active ordinal, a new speaker is created at the
        /// lowest free ordinal, which may differ from the one requested. Example: ordinals 1 and 2
        /// exist, the captioner is on 1 and presses 5, so "Speaker 3" is created. Both of these
        /// cases return false.
        /// </summary>
        private bool ChangeSpeakerByOrdinalNumber(
            int captionerId,
            int ordinalSpeakerId,
            out bool speakerInUse)
        {

            var speakerDomainModelForCaptioner = ApplicationContext.Instance.Session.Speakers.Items.FirstOrDefault(x => x.Ordinal == ordinalSpeakerId);
            speakerInUse = false;

            if (speakerDomainModelForCaptioner is null)
            {
                var captioner = ApplicationContext.Instance.Model.Captioners.Items.FirstOrDefault(x => x.Id == captionerId);
                if (captioner is null)
                {
                    throw new Exception(rm.GetString("CaptionerWithIdMessage1") + captionerId.ToString() + rm.GetString("CaptionerWithIdMessage2"));
                }
                int activeSpeakerId = 1;

                if (ApplicationContext.Instance.Session.Speakers.Items.Any())
                {
                    activeSpeakerId = ApplicationContext.Instance.Session.Speakers.Items.Max(x => x.Id) + 1;
                }
                if (captioner.ActiveSpeakerId > 0)
                {
                    var activeSpeakerIdOrdinal = CalculateActiveSpeakerId();
                    var speaker = new SpeakerDomainModel
                    {
                        Id = activeSpeakerId,
                        Name = $"Speaker {activeSpeakerIdOrdinal}",
                        Color = Color.Yellow,
                        Ordinal = activeSpeakerIdOrdinal,
                        Captioners = new CaptionerCollectionDomainModel()
                    };
                    captioner.ActiveSpeakerId = speaker.Ordinal.Value;
                    speaker.Captioners.Add(captioner);
                    ApplicationContext.Instance.Session.Speakers.Add(speaker);
                    ApplicationContext.Instance.Session.Save();
                    _speakerDictionary.CreateNewOrUpdateExisting(captioner.Id, new Speaker { SpeakerId = speaker.Id, Color = speaker.Color, Name = speaker.Name });
                    ApplicationContext.Instance.Model.SendNotification(
                            captioner.Name,
                            $":created {speaker.Name} and connected."
                        );
                // Here the new speaker is the event sender, while other callers pass this
                // controller.
                SpeakerListResetEventArgs.TriggerSpeakerListResetEvent(speaker, System.EventArgs.Empty);

                }
                return false;
            }
            var newSpeaker = new Speaker
            {
                SpeakerId = speakerDomainModelForCaptioner.Id,
                Color = speakerDomainModelForCaptioner.Color,
                Name = speakerDomainModelForCaptioner.Name
            };

            var oldSpeaker = GetSpeakerByCaptionerId(captionerId);
            // Selecting the speaker the captioner already has, with unchanged name and colour,
            // counts as no change.
            if (oldSpeaker != null && newSpeaker.SpeakerId == oldSpeaker.SpeakerId && newSpeaker.Name.Equals(oldSpeaker.Name) && newSpeaker.Color == oldSpeaker.Color)
            {
                return false;
            }

            ApplicationContext.Instance.Session.Save();
            _speakerDictionary.CreateNewOrUpdateExisting(captionerId, newSpeaker);

            return true;
        }

        /// <summary>
        /// Maps the selection bindings to ordinals 1–9 and deselect to 0; any other binding throws
        /// with a localized message.
        /// </summary>
        private int GetSpeakerIdFromKeyBindingType(KeyBindingType keyBinding)
        {
            switch (keyBinding)
            {
                case KeyBindingType.SelectSpeaker1:
                    return 1;
                case KeyBindingType.SelectSpeaker2:
                    return 2;
                case KeyBindingType.SelectSpeaker3:
                    return 3;
                case KeyBindingType.SelectSpeaker4:
                    return 4;
                case KeyBindingType.SelectSpeaker5:
                    return 5;

                case KeyBindingType.SelectSpeaker6:
                    return 6;

                case KeyBindingType.SelectSpeaker7:
                    return 7;

                case KeyBindingType.SelectSpeaker8:
                    return 8;

                case KeyBindingType.SelectSpeaker9:
                    return 9;

                case KeyBindingType.DeselectSpeaker:
                    return 0;

                default:
                    throw new Exception(rm.GetString("SpeakerNotFoundMessage1") + " " + keyBinding.ToString() + rm.GetString("SpeakerNotFoundMessage2"));
            }
        }
        #endregion

        #region Script handling
        /// <summary>
        /// Handles keys from a device in ScriptCaptioner mode, looking bindings up in that mode for
        /// the script named by ActiveScriptShortcode. Each handled command ends with a save of the
        /// model; unknown bindings return without saving.
        /// </summary>
        private void CaptioningController_ScriptCaptionerCommandDetected(CaptionerDomainModel captioner, KeyboardDeviceEventArgs e)
        {
            if (e.IsHandled)
            {
                return; //Command already handled by other controller
            }

            var keyBindingModel = ApplicationContext.Instance.Model.GetKeyBindingByCommandAndKeyBindingModeType(
                e.KeyboardShortcut,
                KeyBindingModeType.ScriptCaptioner);
            if (keyBindingModel is null)
            {
                return;
            }

            var extendedRichTextBox = GetExtendedRichTextBoxRelatedToArea(captioner.ActiveAreaId);
            var activeScriptShortCode = ApplicationContext.Instance.Model.Scripts.ActiveScriptShortcode;
            var script = ApplicationContext.Instance.Model.Scripts.Items.SingleOrDefault(s => s.Shortcode == activeScriptShortCode);

            if (script is null)
            {
                return;
            }
            var isInStartOfScript = script.ActiveLineId == 1 && script.StartPosition == 0;
            var speaker = GetSpeakerByCaptionerId(captioner.Id);

            var show = ApplicationContext.Instance.Session.ShowSpeakerNameForCaptioners;
            string predefinedText = show ? speaker.Name : string.Empty;

            switch (keyBindingModel.Name)
            {
                case KeyBindingType.ResumeScript:
                    script.PlayingByCaptionerId = captioner.Id;
                    script.IsActive = true;
                    ApplicationContext.Instance.Model.SendNotification(captioner.Name, $"\"resumed\" the script \"{script.Name}\" with shortcode \"{script.Shortcode}\" for the speaker \"{speaker.Name}\"");
                    break;

                // Pausing returns the device to typing and sets the owner to -1; PlayScript's
                // "played by another" check needs an owner above 0, so any captioner can take the
                // script over.
                case KeyBindingType.PauseScript:
                    e.KeyboardDevice.KeyboardModeType = KeyBindingModeType.Captioner;
                    script.IsActive = false;
                    script.PlayingByCaptionerId = -1;
                    ApplicationContext.Instance.Model.SendNotification(captioner.Name, $"\"paused\" the script \"{script.Name}\" with shortcode \"{script.Shortcode}\" for the speaker \"{speaker.Name}\"");
                    break;

                case KeyBindingType.CancelScript:
                    e.KeyboardDevice.KeyboardModeType = KeyBindingModeType.Captioner;
                    script.ActiveLineId = 1;
                    script.StartPosition = 0;
                    script.IsActive = false;
                    script.PlayingByCaptionerId = 0;
                    script.IsInPreviewMode = false;
                    ApplicationContext.Instance.Model.Scripts.ActiveScriptShortcode = null;
                    ApplicationContext.Instance.MainController.View.ScriptPlayMode_StatusChangeDetected(false);
                    ApplicationContext.Instance.Model.SendNotification(captioner.Name, $"is \"canceled\" script \"{script.Name}\" with shortcode \"{script.Shortcode}\" for the speaker \"{speaker.Name}\"");
                    break;

                case KeyBindingType.RemoveScriptWordByWord:
                    RemoveScriptWordByWord(isInStartOfScript, extendedRichTextBox, script, predefinedText);
                    break;

                case KeyBindingType.RemoveScriptLineByLine:
                    RemoveScriptLineByLine(isInStartOfScript, extendedRichTextBox, script, predefinedText);
                    break;

                case KeyBindingType.PlayScriptWordByWord:
                    PlayScriptWordByWord(extendedRichTextBox, script, predefinedText);
                    break;

                case KeyBindingType.PlayScriptLineByLine:
                    PlayScriptLineByLine(extendedRichTextBox, script, predefinedText);
                    break;

                default:
                    return;
            }

            ApplicationContext.Instance.Model.Save();
        }

        /// <summary>
        /// Removes the last played script word from the box and moves the script position back
        /// before it. It acts only when the caret is on the box's last line and the word before the
        /// caret equals the script's last played word. Example: on "good morning all" at position
        /// 13, the removed word is "morning" and the position becomes 5.
        /// </summary>
        private void RemoveScriptWordByWord(bool isBeginningOfScript, ExtendedRichTextBox rtb, ScriptDomainModel script, string predefinedText)
        {
            if (isBeginningOfScript)
            {
                return;
            }

            var currentWord = rtb.GetWordBeforeCurrentPosition();

            var isWordRemoveable = GetWordToBeDeletedFromScript(
                script,
                rtb.GetTextWithoutPreDefinitionFromLine(rtb.ActiveLinePosition),
                out var lineId,
                out var lineText);
            if (!isWordRemoveable)
            {
                return;
            }

            if (rtb.ActiveLinePosition < rtb.Lines.Length - 1)
            {
                return;
            }

            if (!currentWord.Equals(lineText))
            {
                return;
            }

            var isDeleted = rtb.ProcessEraseWord(predefinedText, out var linesRemoved);
            if (!isDeleted)
            {
                return;
            }
            // When the erase joined the line to the one above, a second erase removes the word
            // that now stands before the caret.
            if (linesRemoved == 1)
            {
                rtb.ProcessEraseWord(predefinedText, out _);
            }

            bool increaseActiveLine = false;
            var wholeScriptCurrentLineText = GetWholeScriptCurrentLineText(script);
            if (wholeScriptCurrentLineText == null)
            {
                return;
            }
            // If everything before StartPosition on the current script line is whitespace, the
            // removed word belongs to the previous script line.
            var tempPhrase = wholeScriptCurrentLineText
                .Substring(0, script.StartPosition)
                .Split((char[]?)null);
            var allEmpty = tempPhrase.All(string.IsNullOrWhiteSpace);
            // The non-short-circuit & evaluates both sides; the result is the same as with &&.
            if (script.ActiveLineId > 1 & allEmpty)
            {
                increaseActiveLine = true;
            }

            script.ActiveLineId = lineId;
            wholeScriptCurrentLineText = GetWholeScriptCurrentLineText(script);
            if (wholeScriptCurrentLineText == null)
            {
                return;
            }
            if (increaseActiveLine)
            {
                // After stepping back a line, the position starts at the end of that line, before
                // it is moved back past its last word.
                script.StartPosition = wholeScriptCurrentLineText.Length;
            }

            if (!(script.StartPosition < 0 || script.StartPosition > wholeScriptCurrentLineText.Length))
            {
                var tempPhraseOld = wholeScriptCurrentLineText
               .Substring(0, script.StartPosition)
               .Split((char[]?)null);
                var lastWordInPhrase = tempPhraseOld.LastOrDefault(x => !string.IsNullOrWhiteSpace(x));

                if (lastWordInPhrase is not null)
                {
                    // Moves the position to where the last word before it starts. Example: "good
                    // morning " in front of position 13 gives "morning" at index 5.
                    var startPosition = wholeScriptCurrentLineText
                        .Substring(0, script.StartPosition)
                        .LastIndexOf(lastWordInPhrase);
                    script.StartPosition = startPosition;
                }
            }

            if (!increaseActiveLine) //Just one word was deleted - we don't know the LineId
            {
                UpdateReplayModel(rtb, script.PlayingByCaptionerId);
            }
            else //Any number of lines could be deleted
            {
                RemoveLinesFromReplayModel(rtb, script.PlayingByCaptionerId, linesRemoved);
            }
        }
        private void RemoveScriptLineByLine(bool isBeginningOfScript, ExtendedRichTextBox rtb, ScriptDomainModel script, string predefinedText)
        {
            var actualLine = rtb.TextWithoutPreDefinitionCurrentLine.Trim();

            // This call also clamps script.StartPosition to the line's range.
            var textInActiveLine = GetPreviousTextInScriptActiveLine(script)?.Trim();
            if (textInActiveLine is null)
            {
                return;
            }

            var isActualAndScriptLinesTheSame = actualLine.Equals(textInActiveLine);

            // Single throws when the script has no line with ActiveLineId.
            var lineInScript = script.Lines.Items.Single(x => x.Id == script.ActiveLineId);
            var lineTextInScript = lineInScript.Text;

            if (!lineTextInScript.Contains(actualLine))
            {
                return;
            }

            if ((rtb.ActiveLinePosition < rtb.Lines.Length - 1 || rtb.ActiveColumnPositionWithoutPreDefinition < script.StartPosition)
               || isBeginningOfScript || !isActualAndScriptLinesTheSame)
            {
                return;
            }

            if (script.ActiveLineId > 1)
            {
                rtb.ProcessCurrentLineRemoved(predefinedText, out var linesRemoved);
                script.ActiveLineId--;
                var scriptLineText = GetWholeScriptCurrentLineText(script);
                script.StartPosition = scriptLineText?.Length ?? 0;
                RemoveLinesFromReplayModel(rtb, script.PlayingByCaptionerId, linesRemoved);
                return;
            }

            rtb.ProcessCurrentLineClearText(predefinedText);
            script.StartPosition = 0;
            UpdateReplayModel(rtb, script.PlayingByCaptionerId);
        }
        /// <summary>
        /// Types the next script word. If the caret is not at the end of the text, the first press
        /// only moves it there. Example on "good morning all" (16 characters) at position 5:
        /// "morning " is typed and the position becomes 13; next "all" is typed without a space and
        /// the position becomes 16. The press after that moves to the next script line.
        /// </summary>
        private void PlayScriptWordByWord(ExtendedRichTextBox rtb, ScriptDomainModel script, string predefinedText)
        {
            //not last uscript line || position is in the middle of line in which script ends
            if (rtb.ActiveLinePosition < rtb.Lines.Length - 1 ||
                (rtb.ActiveColumnPositionWithoutPreDefinition < script.StartPosition && rtb.ActiveLinePosition == script.ActiveLineId)
                )
            {
                rtb.MoveCaret(MoveCaretEnum.TextEnd);
                return;
            }
            var lineInScript = script.Lines.Items.SingleOrDefault(x => x.Id == script.ActiveLineId);

            if (lineInScript is null)
            {
                return;
            }
            bool isActiveLineIncreased = false;
            var lineTextLength = lineInScript.Text.Length;
            // A position past the line's end is pulled back by one.
            if (script.StartPosition > lineTextLength)
            {
                script.StartPosition--;
            }
            
            // At the end of a line that is not the last one, the script moves to its next line and
            // the box gets a line break. The last-line test assumes script line Ids run from 1 to
            // the line count.
            if (script.StartPosition == lineTextLength && !(lineInScript.Id == script.Lines.Items.Count))
            {
                script.StartPosition = 0;
                script.ActiveLineId++;
                lineInScript = GetWholeScriptCurrentLine(script);
                if (lineInScript is null)
                {
                    return;
                }
                rtb.ProcessLineBreak(predefinedText);
                lineTextLength = lineInScript.Text.Length;
                isActiveLineIncreased = true;
            }

            var wordWithoutScript = rtb.GetWordBeforeCurrentPosition();
            var wordPreviousInScript = GetPreviousWordFromScript(script);
            if (wordPreviousInScript != null)
            {
                if (script.ActiveLineId > 1 && script.StartPosition > 0 && (wordPreviousInScript == string.Empty || !wordWithoutScript.Equals(wordPreviousInScript)))
                {
                    lineTextLength = rtb.TextWithoutPreDefinitionCurrentLine.Length;
                }
            }

            var currentScriptLine = lineInScript.Text;

            currentScriptLine = currentScriptLine.Substring(script.StartPosition, currentScriptLine.Length - script.StartPosition);
            var nextPhrase = GetNextWordFromScript(currentScriptLine);

            var nextPhraseAppendWithSpace = nextPhrase;
            if (script.StartPosition + nextPhrase.Length < lineTextLength)
            {
                nextPhraseAppendWithSpace += " ";
            }

            rtb.ProcessString(predefinedText, nextPhraseAppendWithSpace);

            // The position advances by the word's length, plus one when a space was typed after
            // it.
            script.StartPosition += (script.StartPosition + nextPhrase.Length) < lineTextLength ? nextPhrase.Length + 1 : nextPhrase.Length;

            // After a line break, both lines and every later line must be re-queued; otherwise
            // only the current line changed.
            if (isActiveLineIncreased)
            {
                AddLineToReplayModel(rtb, script.PlayingByCaptionerId);
            }
            else
            {
                UpdateReplayModel(rtb, script.PlayingByCaptionerId);
            }
        }

        private void PlayScriptLineByLine(ExtendedRichTextBox rtb, ScriptDomainModel script, string predefinedText)
        {
            //not last line in script || position is in the middle of line in which script ends
            if (rtb.ActiveLinePosition < rtb.Lines.Length - 1 ||
                (rtb.ActiveColumnPositionWithoutPreDefinition < script.StartPosition && rtb.ActiveLinePosition == script.ActiveLineId))
            {
                rtb.MoveCaret(MoveCaretEnum.TextEnd);
                return;
            }
            if (script.ActiveLineId == 0)
            {
                script.ActiveLineId = 1;
            }

            var scriptCurrentLine = GetWholeScriptCurrentLine(script);
            if (scriptCurrentLine is null)
            {
                return;
            }

            bool isScriptLineInsertedInOneStep = false;
            var scriptCurrentLineText = scriptCurrentLine.Text;
            var actualLineText = rtb.GetTextWithoutPreDefinitionFromLine(rtb.ActiveLinePosition);
            var remainingInActiveLineText = GetRemainingTextInScriptActiveLine(script);

            //Script line was changed - new line was added and executed in one step
            if (!scriptCurrentLineText.Contains(actualLineText) && !string.IsNullOrEmpty(actualLineText))
            {
                if (!scriptCurrentLineText.Equals(remainingInActiveLineText))
                {
                    rtb.ProcessString(predefinedText, remainingInActiveLineText.TrimStart());
                }

                script.StartPosition = 0;
                script.ActiveLineId = scriptCurrentLine.Id + 1;
                rtb.ProcessLineBreak(predefinedText);
                AddLineToReplayModel(rtb, script.PlayingByCaptionerId);
                isScriptLineInsertedInOneStep = true;
            }

            // Types whatever is still missing from the current script line.
            if (!actualLineText.Trim().Equals(remainingInActiveLineText.Trim()) && !isScriptLineInsertedInOneStep)
            {
                //continue current line flow
                rtb.ProcessString(predefinedText, remainingInActiveLineText);

                script.StartPosition += remainingInActiveLineText.Length;
                script.ActiveLineId = scriptCurrentLine.Id;
                UpdateReplayModel(rtb, script.PlayingByCaptionerId);
            }

            //move to next script line or set caret to the end in case of last line in script
            if (scriptCurrentLine.Id == script.Lines.Items.Count)
            {
                script.StartPosition = scriptCurrentLine.Text.Length;
                script.ActiveLineId = scriptCurrentLine.Id;
                rtb.MoveCaret(MoveCaretEnum.LineEnd);
            }
            else if (!isScriptLineInsertedInOneStep)
            {
                script.StartPosition = 0;
                script.ActiveLineId = scriptCurrentLine.Id + 1;
                rtb.ProcessLineBreak(predefinedText);
                AddLineToReplayModel(rtb, script.PlayingByCaptionerId);
            }
        }

        private bool GetWordToBeDeletedFromScript(ScriptDomainModel script, string remainingText, out int lineId, out string lineText)
        {
            var lineToPop = script.Lines.Items.FirstOrDefault(x => x.Id == (string.IsNullOrEmpty(remainingText.Trim()) && script.ActiveLineId > 1 ? script.ActiveLineId - 1 : script.ActiveLineId));

            var startPosition = script.StartPosition;
            if (lineToPop == null || lineToPop.Text == null)
            {
                lineId = -1;
                lineText = string.Empty;
                return false;
            }
            if (lineToPop.Text.Length < startPosition || startPosition < 0)
            {
                startPosition = startPosition >= 0 ? lineToPop.Text.Length : 0;
            }

            if (string.IsNullOrEmpty(remainingText.Trim()) && script.ActiveLineId > 1)
            {
                startPosition = lineToPop.Text.Length;
                lineToPop.Text.Trim();
            }

            var s = lineToPop.Text.Substring(0, startPosition);
            lineId = lineToPop.Id;
            lineText = s.Trim().Split(' ').LastOrDefault();
            return true;
        }

        private string? GetPreviousWordFromScript(ScriptDomainModel script)
        {
            var lineToPop = script.Lines.Items.
                 FirstOrDefault(x => x.Id == (x.Text.TakeWhile(c => Char.IsWhiteSpace(c)).Count() > script.StartPosition ? script.ActiveLineId - 1 : script.ActiveLineId))?.Text;
            var startPosition = script.StartPosition;
            if (lineToPop is null)
            {
                return lineToPop;
            }

            if (lineToPop.Length < startPosition || startPosition < 0)
            {
                startPosition = startPosition >= 0 ? lineToPop.Length : 0;
            }

            if (startPosition == 0 && script.ActiveLineId > 1)
            {
                lineToPop = script.Lines.Items.First(x => x.Id == script.ActiveLineId - 1).Text;
                startPosition = lineToPop.Length;
                lineToPop.Trim();
            }
            var s = lineToPop.Substring(0, startPosition);

            return s.Trim().Split(' ').LastOrDefault();
        }

        /// <summary>
        /// ActiveLineId 0 means no line is active; line Ids start at 1.
        /// </summary>
        private ScriptLineDomainModel? GetWholeScriptCurrentLine(ScriptDomainModel script)
        {
            if (script.ActiveLineId == 0)
            {
                return null;
            }
            var lineToPop = script.Lines.Items
                .SingleOrDefault(x => x.Id == script.ActiveLineId);

            return lineToPop;
        }

        private string? GetWholeScriptCurrentLineText(ScriptDomainModel script)
        {
            var lineToPop = GetWholeScriptCurrentLine(script);
            var text = lineToPop?.Text;
            return text;
        }

        /// <summary>
        /// Returns the text from StartPosition to the end of the active script line. At or past the
        /// end, it returns the whole line, not an empty string. Example: "Hello all." at position 6
        /// gives "all."; at position 10 it gives "Hello all.".
        /// </summary>
        private string? GetRemainingTextInScriptActiveLine(ScriptDomainModel script)
        {
            var lineToPopText = GetWholeScriptCurrentLineText(script);
            if (lineToPopText is null)
            {
                return null;
            }

            if (script.StartPosition >= lineToPopText.Length)
            {
                return lineToPopText;
            }

            return lineToPopText.Substring(script.StartPosition, lineToPopText.Length - script.StartPosition);
        }

        /// <summary>
        /// Returns the script line's text before StartPosition. It clamps script.StartPosition in
        /// place: a value past the end becomes the line length, a negative one becomes 0.
        /// </summary>
        private string? GetPreviousTextInScriptActiveLine(ScriptDomainModel script)
        {
            var lineToPopText = GetWholeScriptCurrentLineText(script);
            if (lineToPopText is null)
            {
                return null;
            }

            if (lineToPopText.Length < script.StartPosition || script.StartPosition < 0)
            {
                script.StartPosition = script.StartPosition >= 0 ? lineToPopText.Length : 0;
            }

            return lineToPopText.Substring(0, script.StartPosition);
        }

        /// <summary>
        /// The first space-separated token after trimming; a blank line gives an empty string,
        /// since splitting "" yields one empty element.
        /// </summary>
        private string GetNextWordFromScript(string line)
        {
            return line.Trim().Split(' ').FirstOrDefault();
        }
        #endregion
    }
}
