/*
 * Holds the editable rows of a captioner setup list and the options for its status filter.
 * FromDomainModel turns each captioner in a domain collection into a row, copying its values in
 * and keeping a reference to both the collection and the source entry. Each property setter
 * compares the new value with the stored one and calls OnPropertyChanged with the old and new
 * values only when they differ. SetupNavigationCaptionerStatusModel builds the filter entries from
 * the localized resources of SetupNavigationView.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Setup.Navigation.Validators;

namespace BeltaFen.Desktop.Views.Setup.Navigation
{
    /// <summary>
    /// The FluentValidation attribute names the validator type that checks this model.
    /// </summary>
    [Validator(typeof(SetupNavigationCaptionerModelValidator))]
    internal class SetupNavigationCaptionerModel : ModelBase
    {

        /// <summary>
        /// Set to the owning collection by the first constructor and by FromDomainModel; the
        /// parameterless constructor leaves it null.
        /// </summary>
        internal CaptionerCollectionDomainModel CollectionDomainModel;
        internal CaptionerDomainModel DomainModel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int id;
        public int Id
        {
            get => id;
            set
            {
                // An equal value returns early, so setting the same value raises no change
                // notification.
                if (id == value) return;
                // The old value has to be read before the field is overwritten, because the
                // notification needs both values.
                object oldValue = Id;
                id = value;
                OnPropertyChanged("Id", oldValue, Id);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string name;
        public string Name
        {
            get => name;
            set
            {
                // Strings are compared ordinally, so a change in case alone counts as a change.
                if (string.Equals(name, value, System.StringComparison.Ordinal)) return;
                object oldValue = Name;
                name = value;
                OnPropertyChanged("Name", oldValue, Name);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string listName;
        public string ListName
        {
            get => listName;
            set
            {
                if (string.Equals(listName, value, System.StringComparison.Ordinal)) return;
                object oldValue = ListName;
                listName = value;
                OnPropertyChanged("ListName", oldValue, ListName);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int area;
        public int Area
        {
            get => area;
            set
            {
                if (area == value) return;
                object oldValue = Area;
                area = value;
                OnPropertyChanged("Area", oldValue, Area);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool isDefault;
        public bool IsDefault
        {
            get => isDefault;
            set
            {
                if (isDefault == value) return;
                object oldValue = IsDefault;
                isDefault = value;
                OnPropertyChanged("IsDefault", oldValue, IsDefault);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private OnlineStatusType statusType;
        public OnlineStatusType StatusType
        {
            get => statusType;
            set
            {
                if (statusType == value) return;
                object oldValue = StatusType;
                statusType = value;
                OnPropertyChanged("StatusType", oldValue, StatusType);
            }
        }


        /// <summary>
        /// Used for a new row, which gets a fresh empty CaptionerDomainModel of its own.
        /// </summary>
        internal SetupNavigationCaptionerModel(CaptionerCollectionDomainModel collectionDomainModel)
        {
            this.CollectionDomainModel = collectionDomainModel;
            this.DomainModel = new CaptionerDomainModel();
        }

        internal SetupNavigationCaptionerModel() { }

        internal static List<SetupNavigationCaptionerModel> FromDomainModel(CaptionerCollectionDomainModel collectionDomainModel)
        {
            // The object initializer runs after the constructor, so the DomainModel the
            // constructor creates is replaced by the existing captioner. Each setter may raise a
            // notification here, for example Id going from 0 to 5. Area takes the captioner's
            // ActiveAreaId. Rows are sorted by Id, so Ids 3, 1, 2 come out as 1, 2, 3, and an
            // empty Items gives an empty list.
            var items = collectionDomainModel.Items.Select(captioner => new SetupNavigationCaptionerModel(collectionDomainModel)
            {
                Id = captioner.Id,
                Name = captioner.Name,
                ListName = captioner.ListName,
                Area = captioner.ActiveAreaId,
                IsDefault = captioner.IsDefault,
                StatusType = captioner.OnlineStatus,
                CollectionDomainModel = collectionDomainModel,
                DomainModel = captioner
            }).OrderBy(x => x.Id).ToList();

            return items;
        }
    }


    internal class SetupNavigationCaptionerStatusModel
    {
        public string CaptionerStatus { get; set; }

        internal static List<SetupNavigationCaptionerStatusModel> FromEnum()
        {
            // Resource keys are looked up in SetupNavigationView's resources. The status keys are
            // the enum member names, so renaming a member needs a matching resource key.
            var rm = new System.ComponentModel.ComponentResourceManager(typeof(SetupNavigationView));

            // "Any" is first and wrapped in dashes, so a localized "Any" appears as "- Any -". The
            // Online and Offline entries follow.
            return new List<SetupNavigationCaptionerStatusModel>()
            {
                new SetupNavigationCaptionerStatusModel(){CaptionerStatus = $"- {rm.GetString("Any")} -"},
                new SetupNavigationCaptionerStatusModel(){CaptionerStatus = rm.GetString(OnlineStatusType.Online.ToString())},
                new SetupNavigationCaptionerStatusModel(){CaptionerStatus = rm.GetString(OnlineStatusType.Offline.ToString())}
            };
        }
    }
}
