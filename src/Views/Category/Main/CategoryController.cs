/*
 * Connects the category screen to the application's domain data. The constructor takes a snapshot
 * of the active category as a CategoryModel, and OnViewSetup builds the view over it and
 * subscribes handlers to the view's events. Each handler writes the user's change into the domain
 * category the snapshot keeps. It then links the new domain object to the event's view model so
 * later edits reach it. Edits to the override the view marks as active are copied through a
 * property-change subscription that follows whichever override is active.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Category.Main.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;
using System;
using System.Linq;
using System.ComponentModel;
using ExtendedPropertyChangedEventArgs = BeltaFen.Desktop.EventArgs.ExtendedPropertyChangedEventArgs;

namespace BeltaFen.Desktop.Views.Category.Main
{
    internal class CategoryController : ControllerBase
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor, so the view and every handler work on the same snapshot
        /// of the category that was active then.
        /// </summary>
        private readonly CategoryModel Model;

        #endregion

        #region Internal Events

        internal event EventHandler<ControllerActionEventArgs> GoBackActivated;
        internal event EventHandler<ControllerActionEventArgs> AddCategoryActivated;

        #endregion

        #region Public Constructors

        public CategoryController() => Model = CategoryModel.FromDomainModel();

        #endregion

        #region Internal Methods

        internal override ViewBase OnViewSetup()
        {
            CategoryView view = new CategoryView(Model, ViewAreaTypes.Left);

            view.GoBackActivated += View_GoBackActivated;
            view.AddReminderActivated += View_AddReminderActivated;
            view.AddOverrideActivated += View_AddOverrideActivated;
            view.MoveReminderActivated += View_MoveReminderActivated;
            view.MoveOverrideActivated += View_MoveOverrideActivated;
            view.OverrideAbbreviationChanged += View_OverrideAbbreviationChanged;
            view.RemoveOverrideActivated += View_RemoveOverrideActivated;
            view.RemoveReminderActivated += View_RemoveReminderActivated;

            return view;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Moves the single property-change subscription from the previous active override to the
        /// new one, so edits are copied only for the override now active. Unsubscribing first stops
        /// the old override from still writing into its domain object. A null in the event data
        /// leaves no override subscribed.
        /// </summary>
        private void View_OverrideAbbreviationChanged(object sender, OverrideModelEventArgs e)
        {
            if(Model.ActiveOverride != null)
            {
                Model.ActiveOverride.PropertyChanged -= ActiveOverride_PropertyChanged;
            }
            Model.ActiveOverride = e.Data;
            if (Model.ActiveOverride != null)
            {
                Model.ActiveOverride.PropertyChanged += ActiveOverride_PropertyChanged;
            }
        }

        private void ActiveOverride_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes announced with the extended event arguments are copied; plain
            // PropertyChangedEventArgs raised on the override are ignored.
            if(e is ExtendedPropertyChangedEventArgs arg)
            {
                OverrideModel model = Model.ActiveOverride;
                OverrideDomainModel domainModel = model.DomainModel;
                // An active override with no domain object has nothing to write into, so the
                // change is dropped.
                if(domainModel == null)
                {
                    return;
                }
                // Both texts are copied whatever property changed, and Name keeps the value it was
                // given when the domain object was created.
                domainModel.Abbreviation = model.Abbreviation;
                domainModel.FullText = model.FullText;
            }
        }

        private void View_RemoveOverrideActivated(object sender, ObjectNumberEventArgs e)
        {
            // The view gives the entry's own index in the domain list, whatever rows its grid
            // shows.
            Model.CategoryDomainModel.Overrides.Items.RemoveAt(e.Data);
        }

        private void View_RemoveReminderActivated(object sender, ObjectNumberEventArgs e)
        {
            Model.CategoryDomainModel.Reminders.Items.RemoveAt(e.Data);
        }

        private void View_MoveOverrideActivated(object sender, OverrideModelEventArgs e)
        {
            // A new domain object replaces whatever the view model held before, takes its Name
            // from the abbreviation, and is added through the collection's own Add rather than its
            // Items list.
            e.Data.DomainModel = new OverrideDomainModel()
            {
                Abbreviation = e.Data.Abbreviation,
                FullText = e.Data.FullText,
                Name = e.Data.Abbreviation
            };
            Model.CategoryDomainModel.Overrides.Add(e.Data.DomainModel);
        }

        private void View_MoveReminderActivated(object sender, ReminderModelEventArgs e)
        {
            ReminderDomainModel domainModel = new ReminderDomainModel()
            {
                Abbreviation = e.Data.Abbreviation,
                Name = e.Data.Abbreviation
            };
            Model.CategoryDomainModel.Reminders.Items.Add(domainModel);
            e.Data.DomainModel = domainModel;
        }

        private void View_AddOverrideActivated(object sender, OverrideModelEventArgs e)
        {
            OverrideDomainModel domainModel = new OverrideDomainModel()
            {
                Abbreviation = e.Data.Abbreviation,
                FullText = e.Data.FullText,
                Name = e.Data.Abbreviation
            };
            Model.CategoryDomainModel.Overrides.Items.Add(domainModel);
            e.Data.DomainModel = domainModel;
        }

        /// <summary>
        /// Adds a reminder and fills in its full text for the view. It looks first at the active
        /// category's overrides, then at the active preset of each sublist of each list in order,
        /// and the first match wins. For example, an abbreviation defined both as an override and
        /// in a preset shows the override's text. If nothing matches, the reminder is still added
        /// and the view model's full text is left unchanged.
        /// </summary>
        private void View_AddReminderActivated(object sender, ReminderModelEventArgs e)
        {
            OverrideDomainModel overrideDomainModel = ApplicationContext.Instance.Model.Categories.ActiveCategory.Overrides.Items
                .Where(x => x.Abbreviation == e.Data.Abbreviation)
                .FirstOrDefault();

            ReminderDomainModel reminderDomainModel = new ReminderDomainModel()
            {
                Abbreviation = e.Data.Abbreviation,
                Name = e.Data.Abbreviation
            };

            if (overrideDomainModel != null)
            {
                Model.CategoryDomainModel.Reminders.Items.Add(reminderDomainModel);
                e.Data.FullText = overrideDomainModel.FullText;
                e.Data.DomainModel = reminderDomainModel;
                return;
            }

            // The reminder is added before the search, so it stays in the category even when no
            // list holds the abbreviation.
            Model.CategoryDomainModel.Reminders.Items.Add(reminderDomainModel);
            e.Data.DomainModel = reminderDomainModel;

            foreach(ListDomainModel listItem in ApplicationContext.Instance.Model.Lists.Items)
            {
                foreach (SubListDomainModel subListItem in listItem.SubLists.Items)
                {
                    // This is null when the active preset name matches no preset; that sublist
                    // then holds nothing to find.
                    PresetDomainModel preset = subListItem.Presets.Items
                        .Where(x => x.Name == subListItem.ActivePresetName)
                        .FirstOrDefault();

                    AbbreviationDomainModel domainModel = preset?.Abbreviations.Items.Where(x => x.Abbreviation == e.Data.Abbreviation).FirstOrDefault();
                    if (domainModel != null)
                    {
                        // Because the match is by equality, Name receives the same text as the
                        // abbreviation; the entry is then removed by that abbreviation and added
                        // again.
                        reminderDomainModel.Name = domainModel.Abbreviation;
                        Model.CategoryDomainModel.Reminders.Remove(reminderDomainModel.Abbreviation);
                        Model.CategoryDomainModel.Reminders.Items.Add(reminderDomainModel);

                        e.Data.FullText = domainModel.FullText;
                        e.Data.DomainModel = reminderDomainModel;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Re-raises with the controller as sender and fresh event arguments, so listeners never
        /// see the view or its arguments.
        /// </summary>
        private void View_GoBackActivated(object sender, ControllerActionEventArgs e)
        {
            GoBackActivated?.Invoke(this, new ControllerActionEventArgs());
        }

        private void View_AddCategoryActivated(object sender, ControllerActionEventArgs e)
        {
            AddCategoryActivated?.Invoke(this, new ControllerActionEventArgs());
        }

        #endregion
    }
}
