/*
 * Builds the navigation view's data from the domain lists. Items are ordered by name, and
 * ShowInstructions reports whether the list is empty.
 */
using BeltaFen.Desktop.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.List.Navigation
{
	internal class ListNavigationModel : ModelBase
	{
		private ObservableCollection<ListNavigationItemModel>? items;

		public ObservableCollection<ListNavigationItemModel> Items
		{
			get => items;
			set
			{
				// Assigning the same collection again returns early and adds no second
				// CollectionChanged handler.
				if (Equals(items, value)) return;

				var oldValue = Items;
				items = value;
				// An item added or removed, as an import adds one, can show or hide the instructions.
				if (items is not null) items.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(ShowInstructions), ShowInstructions, ShowInstructions);
				OnPropertyChanged(nameof(Items), oldValue, Items);
				OnPropertyChanged(nameof(ShowInstructions), ShowInstructions, ShowInstructions);
			}
		}

		public bool ShowInstructions
		{
			// This is true only for a collection that exists and is empty. A null collection gives
			// false.
			get => Items is not null && Items.Count == 0;
		}

		public ListNavigationModel(IEnumerable<ListNavigationItemModel> items)
		{
			Items = new(items);
		}

		internal static ListNavigationModel FromDomainModel()
		{
			ListCollectionDomainModel domainListCollection = ApplicationContext.Instance.Model.Lists;

			// Items are ordered by name, so lists named "b", "a" and "c" show as a, b, c.
			var domainListItems = domainListCollection.Items.OrderBy(x => x.Name);
			IEnumerable<ListNavigationItemModel> result = domainListItems
				.Select(x => new ListNavigationItemModel
				{
					Name = x.Name
				});

			// The ObservableCollection built in the constructor enumerates this lazy query once,
			// so the model holds a snapshot of the lists.
			return new ListNavigationModel(result);
		}
	}
}
