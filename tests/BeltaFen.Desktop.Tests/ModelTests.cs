/*
 * Unit-tests the domain models without the window. Covered are the named collection's lookup,
 * uniqueness check and change events, a serializer round trip of a main model, the observable
 * dictionary's events, key-binding lookup by key, modifiers and mode, shortcut equality, and
 * loading a session whose recorded file is gone. Each test builds its own models, except the
 * session test, which uses the shared workspace folder and restores session.json afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using Xunit;

namespace BeltaFen.Desktop.Tests
{
    public class ModelTests
    {
        [Fact]
        public void CollectionFindsRemovesAndChecksNamesAndFollowsReplacedItems()
        {
            var lists = new ListCollectionDomainModel();
            var first = lists.Add(new ListDomainModel("First"));
            lists.Add(new ListDomainModel("Second"));

            Assert.Same(first, lists["First"]);
            // Lookup is case-sensitive: "first" finds nothing.
            Assert.Null(lists["first"]);
            // IsUnique passes when the only match is the item itself. It fails for null or for a
            // different item with the same name.
            Assert.True(lists.IsUnique(first, "First"));
            Assert.False(lists.IsUnique(null, "Second"));
            Assert.False(lists.IsUnique(new ListDomainModel("x"), "First"));

            lists.Remove("First");
            Assert.Null(lists["First"]);

            var changes = new List<NotifyCollectionChangedAction>();
            lists.CollectionChanged += (sender, e) => changes.Add(e.Action);
            var replaced = new ObservableCollection<ListDomainModel>();
            // After Items is replaced, CollectionChanged must follow the new collection. Assigning
            // it raises nothing, and one Add on it raises exactly one Add.
            lists.Items = replaced;
            replaced.Add(new ListDomainModel("Third"));

            Assert.Equal(new[] { NotifyCollectionChangedAction.Add }, changes.ToArray());
        }

        [Fact]
        public void MainModelRoundTripsThroughTheSerializer()
        {
            var model = new MainDomainModel();
            var list = model.Lists.Add(new ListDomainModel("Medical"));
            // A new list comes with a ShortForms sub-list and a preset. After loading it must
            // still have three sub-lists.
            list.SubLists["ShortForms"].Presets.Items.First().Abbreviations.Add(new AbbreviationDomainModel { Abbreviation = "bp", FullText = "blood pressure" });
            model.Captioners.Add(new CaptionerDomainModel { Name = "Captioner 1", Id = 1, IsDefault = true, ListName = "Medical" });
            model.Keyboards.Add(new KeyboardDevice { Code = "kb1", Name = "01 Keyboard", KeyboardCaptionerName = "Captioner 1", KeyboardModeType = KeyBindingModeType.Admin });
            var file = Path.Combine(Workspace.Folder, "roundtrip.json");

            Serializer.Save(file, model);
            var loaded = Serializer.Load<MainDomainModel>(file);
            // LoadKeyboards reads only the keyboards from the same file. The tuple checks code,
            // captioner and mode in one assert.
            var keyboard = MainDomainModel.LoadKeyboards(file).Items.Single();
            Assert.Equal(("kb1", "Captioner 1", KeyBindingModeType.Admin), (keyboard.Code, keyboard.KeyboardCaptionerName, keyboard.KeyboardModeType));

            var subLists = loaded.Lists["Medical"].SubLists.Items;
            Assert.Equal(3, subLists.Count);
            Assert.Equal("blood pressure", subLists.First(x => x.Name == "ShortForms").Presets.Items.First().Abbreviations["bp"].FullText);
            Assert.Equal("Medical", loaded.Captioners["Captioner 1"].ListName);
            // A missing file yields null instead of an exception.
            Assert.Null(Serializer.Load<MainDomainModel>(Path.Combine(Workspace.Folder, "missing.json")));
        }

        [Fact]
        public void ObservableDictionaryReportsEachChange()
        {
            var dictionary = new ObservableDictionary<string, string>();
            var changes = new List<NotifyCollectionChangedAction>();
            dictionary.CollectionChanged += (sender, e) => changes.Add(e.Action);

            dictionary.SetItem("1", "a");
            // Setting an existing key raises Replace, not Add.
            dictionary.SetItem("1", "b");
            dictionary.Add("2", "c");
            // Both keys are removed, each raising its own Remove.
            foreach (var key in dictionary.Keys)
                dictionary.Remove(key);

            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Replace, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Remove }, changes.ToArray());
            // The indexer returns null for a missing key rather than throwing.
            Assert.Null(dictionary["1"]);
            Assert.Empty(dictionary);
        }

        [Fact]
        public void KeyBindingIsFoundByKeyModifiersAndMode()
        {
            var model = new MainDomainModel();

            var f1 = model.GetKeyBindingByCommandAndKeyBindingModeType(new KeyboardShortcut { KeyCode = Keys.F1 }, KeyBindingModeType.Admin);
            // With Ctrl added, nothing matches, so modifiers take part in the lookup and are not
            // ignored.
            var ctrlF1 = model.GetKeyBindingByCommandAndKeyBindingModeType(new KeyboardShortcut { KeyCode = Keys.F1, RawModifierKeys = new List<Keys> { Keys.LControlKey } }, KeyBindingModeType.Admin);

            Assert.Equal(KeyBindingType.F1, f1.Name);
            Assert.Null(ctrlF1);
        }

        [Fact]
        public void ShortcutsWithoutModifiersAreEqualWhetherTheirListIsNullOrEmpty()
        {
            var none = new KeyboardShortcut { KeyCode = Keys.F5 };
            var empty = new KeyboardShortcut { KeyCode = Keys.F5, RawModifierKeys = new List<Keys>() };
            var ctrl = new KeyboardShortcut { KeyCode = Keys.F5, RawModifierKeys = new List<Keys> { Keys.LControlKey } };

            // A null and an empty modifier list compare equal in both directions. Any modifier
            // makes the shortcuts differ.
            Assert.True(none.Equals(empty));
            Assert.True(empty.Equals(none));
            Assert.False(none.Equals(ctrl));
            Assert.False(ctrl.Equals(empty));
        }

        [Fact]
        public void SessionWhoseRecordedFileIsGoneLoadsWhatSessionJsonHolds()
        {
            _ = Workspace.Context;
            var file = Path.Combine(Workspace.Folder, "session.json");
            // Keeps the existing session.json text, or null when there is none, so finally can put
            // it back or delete the file.
            var kept = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                // The saved session points at a file that does not exist.
                Serializer.Save(file, new SessionDomainModel { SessionPath = Path.Combine(Workspace.Folder, "gone.json") });
                var session = new SessionDomainModel();
                session.Load();

                // Loading falls back to the default name "Session 1" and clears the path that is
                // gone.
                Assert.Equal("Session 1", session.SessionName);
                Assert.Null(session.SessionPath);
            }
            finally
            {
                if (kept == null)
                    File.Delete(file);
                else
                    File.WriteAllText(file, kept);
            }
        }
    }
}
