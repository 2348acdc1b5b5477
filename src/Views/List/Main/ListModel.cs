/*
 * View model for the application's currently active list. It exposes the list name, its sub-lists
 * keyed by type, the sub-list being shown, and the names of all global categories. FromDomainModel
 * reads the active list from ApplicationContext, converts each sub-list and category, and attaches
 * the list domain model only at the end. ActiveSubListType is not stored locally: it reads and
 * writes the domain model and keeps ActiveSubList in step by looking the new type up in SubLists.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.List.Main.Validators;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.List.Main
{
    [Validator(typeof(ListAbbreviationMainModelValidator))]
    internal class ListModel : ModelBase
    {
        private string name;
        private SubListModel activeSubList;

        /// <summary>
        /// Must be set before ActiveSubListType is read or written, because both accessors
        /// dereference it.
        /// </summary>
        internal ListDomainModel ListDomainModel;

        public string Name
        {
            get => name;
            set
            {
                if (name == value)
                {
                    return;
                }

                var oldValue = Name;
                name = value;
                var newValue = Name;
                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        public SubListModel ActiveSubList
        {
            get => activeSubList;
            set
            {
                if (activeSubList == value)
                {
                    return;
                }

                var oldValue = ActiveSubList;
                activeSubList = value;
                var newValue = ActiveSubList;
                OnPropertyChanged(nameof(ActiveSubList), oldValue, newValue);
            }
        }

        public SubListType ActiveSubListType
        {
            get => ListDomainModel.ActiveSubListType;
            set
            {
                if (ActiveSubListType == value)
                {
                    return;
                }

                var oldValue = ActiveSubListType;
                // The domain value is written before the dictionary lookup, so a type missing from
                // SubLists throws KeyNotFoundException after the domain model has already changed.
                // Listeners receive the ActiveSubList notification before the ActiveSubListType
                // one.
                ListDomainModel.ActiveSubListType = value;
                ActiveSubList = SubLists[value];
                var newValue = ActiveSubListType;
                OnPropertyChanged(nameof(ActiveSubListType), oldValue, newValue);
            }
        }

        private Dictionary<SubListType, SubListModel> subLists;
        public Dictionary<SubListType, SubListModel> SubLists
        {
            get => subLists;
            set
            {
                if (subLists == value)
                {
                    return;
                }

                var oldValue = SubLists;
                subLists = value;
                var newValue = SubLists;
                OnPropertyChanged(nameof(SubLists), oldValue, newValue);
            }
        }

        private ObservableCollection<CategoryModel> categories;
        public ObservableCollection<CategoryModel> Categories
        {
            get => categories;
            set
            {
                if (categories == value)
                {
                    return;
                }

                var oldValue = Categories;
                categories = value;
                var newValue = Categories;
                OnPropertyChanged(nameof(Categories), oldValue, newValue);
            }
        }

        internal static ListModel FromDomainModel()
        {
            var list = ApplicationContext.Instance.Model.Lists.ActiveList;

            // ToDictionary throws if two sub-lists share a Type. Each CategoryModel copies only
            // the category name.
            var model = new ListModel
            {
                Name = list.Name,
                SubLists = list.SubLists.Items.Select(subList => SubListModel.FromModel(subList)).ToDictionary(x => x.Type),
                Categories = new(ApplicationContext.Instance.Model.Categories.Items
                    .Select(category => new CategoryModel { Name = category.Name })),
            };
            // Assigned directly rather than through ActiveSubListType, because ListDomainModel is
            // still null here. A type with no matching sub-list throws KeyNotFoundException.
            model.ActiveSubList = model.SubLists[list.ActiveSubListType];
            model.ListDomainModel = list;

            return model;
        }
    }
}
