/*
 * Holds the category screen's view state: the category name, the list names for a selector, and
 * view models for the category's reminders and overrides. FromDomainModel builds it from the
 * application's active category and keeps that domain object so the controller can write changes
 * back. Each property setter ignores a value equal to the current one and otherwise raises a
 * change notification carrying the old and new values.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Category.Main.Validators;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace BeltaFen.Desktop.Views.Category.Main
{
    [Validator(typeof(CategoryModelValidator))]
    internal class CategoryModel : ModelBase
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObservableCollection<ListModel> lists;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObservableCollection<ReminderModel> reminders;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OverrideModel activeOverride;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObservableCollection<OverrideModel> overrides;

        #endregion

        #region Internal Fields

        /// <summary>
        /// Holds the domain category this model was built from; the controller adds and removes
        /// entries through it, and assigning it raises no notification.
        /// </summary>
        internal CategoryDomainModel CategoryDomainModel;

        #endregion

        #region Internal Methods

        internal static CategoryModel FromDomainModel()
        {
            // Resources are read for the view type so the placeholder list entry uses the view's
            // localized text.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CategoryView));
            CategoryDomainModel categoryDomainModel = ApplicationContext.Instance.Model.Categories.ActiveCategory;
            ObservableCollection<ListModel> listModels = new ObservableCollection<ListModel>(ApplicationContext.Instance.Model.Lists.Items.Select(list => new ListModel()
            {
                Name = list.Name
            }));
            // A placeholder entry is inserted at index 0, ahead of every real list, so with lists
            // A and B the entries are the placeholder, A, then B.
            listModels.Insert(0, new ListModel()
            {
                Name = "-- " + resources.GetString("AllLists") + " --"
            });
            // Reminders and overrides are copied into new observable collections, so adding to
            // these collections does not by itself change the domain category.
            CategoryModel model = new CategoryModel()
            {
                Name = categoryDomainModel.Name,
                Lists = listModels,
                Reminders = new ObservableCollection<ReminderModel>(ReminderModel.FromDomainModel(categoryDomainModel.Reminders)),
                Overrides = new ObservableCollection<OverrideModel>(OverrideModel.FromDomainModel(categoryDomainModel.Overrides)),
                CategoryDomainModel = categoryDomainModel
            };

            return model;
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get => name;
            set
            {
                if (object.Equals(name, value))
                    return;

                object oldValue = Name;
                name = value;
                object newValue = Name;

                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        public ObservableCollection<ListModel> Lists
        {
            get => lists;
            set
            {
                // ObservableCollection does not override Equals, so this compares references:
                // assigning the same instance is ignored, while a different collection with equal
                // contents still raises a notification.
                if (object.Equals(lists, value))
                    return;

                object oldValue = Lists;
                lists = value;
                object newValue = Lists;

                OnPropertyChanged(nameof(Lists), oldValue, newValue);
            }
        }

        public ObservableCollection<ReminderModel> Reminders
        {
            get => reminders;
            set
            {
                if (object.Equals(reminders, value))
                    return;

                object oldValue = Reminders;
                reminders = value;
                object newValue = Reminders;

                OnPropertyChanged(nameof(Reminders), oldValue, newValue);
            }
        }

        public OverrideModel ActiveOverride
        {
            get => activeOverride;
            set
            {
                // Setting the same override again raises no notification; null is accepted and
                // leaves no override active.
                if (object.Equals(activeOverride, value))
                    return;

                object oldValue = ActiveOverride;
                activeOverride = value;
                object newValue = ActiveOverride;

                OnPropertyChanged(nameof(ActiveOverride), oldValue, newValue);
            }
        }

        public ObservableCollection<OverrideModel> Overrides
        {
            get => overrides;
            set
            {
                if (object.Equals(overrides, value))
                    return;

                object oldValue = Overrides;
                overrides = value;
                object newValue = Overrides;

                OnPropertyChanged(nameof(Overrides), oldValue, newValue);
            }
        }

        #endregion
    }
}
