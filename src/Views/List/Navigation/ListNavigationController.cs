/*
 * Shows the application's lists in the left area and passes the view's requests on to the shared
 * domain list collection. Adding copies the incoming data into a new domain list, and removing
 * deletes the given item. Activating a list stores its name as the active list and then raises
 * ListActivated again from this controller. Create-list requests go on unchanged.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.EventArgs;
using System;

namespace BeltaFen.Desktop.Views.List.Navigation
{
	partial class ListNavigationController : ControllerBase
	{
		private ListNavigationModel Model;

		internal event EventHandler<ControllerActionEventArgs>? CreateListActivated;
		internal event EventHandler<ObjectIdentifierEventArgs>? ListActivated;

		public ListNavigationController() : base()
		{
			// The model is built once, from the lists as they stand when the controller is
			// created.
			Model = ListNavigationModel.FromDomainModel();
		}

		internal override ViewBase OnViewSetup()
		{
			ListNavigationView view = new(Model, ViewAreaTypes.Left);

			view.CreateListActivated += View_CreateListActivated;
			view.ListActivated += View_ListActivated;
			view.ListModelAdd += View_ListModelAdd;
			view.ListModelRemove += View_ListModelRemove;

			return view;
		}

		private void View_ListModelRemove(object? sender, BeltaFen.Desktop.Views.List.Navigation.EventArgs.ListDomainModelEventArgs e)
		{
			ApplicationContext.Instance.Model.Lists.Items.Remove(e.Data);
		}

		private void View_ListModelAdd(object? sender, BeltaFen.Desktop.Views.List.Navigation.EventArgs.ListDomainModelEventArgs e)
		{
			// A new domain object is built from the event data instead of adding e.Data itself,
			// copying only the name, sublists and active sublist type.
			ApplicationContext.Instance.Model.Lists.Add( new ListDomainModel(e.Data.Name)
			{ 
				SubLists = e.Data.SubLists,
				ActiveSubListType = e.Data.ActiveSubListType
			});
		}

		private void View_ListActivated(object? sender, ObjectIdentifierEventArgs e)
		{
			// The name is stored before the event is raised, so ListActivated handlers that read
			// ActiveListName see the new value.
			ApplicationContext.Instance.Model.Lists.ActiveListName = e.Data;
			ListActivated?.Invoke(this, e);
		}

		private void View_CreateListActivated(object? sender, ControllerActionEventArgs e)
		{
			CreateListActivated?.Invoke(this, e);
		}
	}
}
