/*
 * View model for editing one captioner: its id and name, the chosen list name and the names to
 * pick from, the default flag, and the online status with all statuses to pick from. It also holds
 * references to the captioner and its collection in the application model. Each setter returns
 * early on an equal value and otherwise calls OnPropertyChanged with the name and the old and new
 * values. FromDomainModel builds the model for one captioner id, or returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Enums;

namespace BeltaFen.Desktop.Views.Setup.EditCaptioner
{
    /// <summary>
    /// The Validator attribute ties EditCaptionerModelValidator to this type, for lookup by
    /// attribute.
    /// </summary>
    [Validator(typeof(EditCaptionerModelValidator))]
    internal class EditCaptionerModel : ModelBase
    {
        private int id;

        /// <summary>
        /// These fields, like DomainModel below, are plain fields that report no change.
        /// FromDomainModel sets them so that callers reach the edited captioner and its collection.
        /// </summary>
        internal CaptionerCollectionDomainModel CollectionDomainModel;

        internal CaptionerDomainModel DomainModel;

        private string name;

        private string listName;
        private List<string> listNames;

        private bool isDefault;
        private OnlineStatusType status;
        private List<OnlineStatusType> statuses;

        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                var oldValue = Id;
                id = value;
                OnPropertyChanged(nameof(Id), oldValue, Id);
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                var oldValue = Name;
                name = value;
                OnPropertyChanged(nameof(Name), oldValue, Name);
            }
        }

        public string ListName
        {
            get => listName;
            set
            {
                if (string.Equals(listName, value, StringComparison.Ordinal)) return;
                var oldValue = ListName;
                listName = value;
                OnPropertyChanged(nameof(ListName), oldValue, ListName);
            }
        }

        public List<string> ListNames
        {
            get => listNames;
            set
            {
                // The static object.Equals compares these lists by reference. A new list with the
                // same contents reports a change, while edits inside the same list do not.
                if (Equals(listNames, value)) return;
                var oldValue = ListNames;
                listNames = value;
                OnPropertyChanged(nameof(ListNames), oldValue, ListNames);
            }
        }

        public bool IsDefault
        {
            get => isDefault;
            set
            {
                if (isDefault == value) return;
                var oldValue = IsDefault;
                isDefault = value;
                OnPropertyChanged(nameof(IsDefault), oldValue, IsDefault);
            }
        }

        public OnlineStatusType Status
        {
            get => status;
            set
            {
                if (status == value) return;  
                var oldValue = Status;
                status = value;
                OnPropertyChanged(nameof(Status), oldValue, Status);
            }
        }
        
        public List<OnlineStatusType> Statuses
        {
            get => statuses;
            set
            {
                if (Equals(statuses, value)) return;
                var oldValue = Statuses;
                statuses = value;
                OnPropertyChanged(nameof(Statuses), oldValue, Statuses);
            }
        }

        /// <summary>
        /// Select is lazy and FirstOrDefault stops at the first match, so models are built only up
        /// to the match, each one calling GetListNameFromDomainModel and Enum.GetValues. For
        /// example, with captioner ids 3, 7 and 9 and id 7, the code builds the models for 3 and 7
        /// and returns the one for 7. With duplicate ids, the first wins. A null or empty ListName
        /// is shown as "- None -".
        /// </summary>
        internal static EditCaptionerModel FromDomainModel(int id)
        {
            var captioners = ApplicationContext.Instance.Model.Captioners.Items;
            var editCaptionerModel = captioners
                .Select(captioner => new EditCaptionerModel 
                { 
                    Id = captioner.Id,
                    Name = captioner.Name, 
                    ListName = String.IsNullOrEmpty(captioner.ListName) ? "- None -" : captioner.ListName,
                    ListNames = EditCaptionerListModel.GetListNameFromDomainModel(),
                    IsDefault = captioner.IsDefault,
                    Status = captioner.OnlineStatus,
                    Statuses = Enum.GetValues(typeof(OnlineStatusType)).Cast<OnlineStatusType>().ToList(),
                    CollectionDomainModel = ApplicationContext.Instance.Model.Captioners,
                    DomainModel = captioner
                })
                .FirstOrDefault(x => x.Id == id);
            // The result is null when no captioner has the given id.
            return editCaptionerModel;
        }
    }
}
