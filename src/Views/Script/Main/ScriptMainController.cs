/*
 * Turns edits made in the script editing view into changes on the script's domain model, and saves
 * them through the application-wide model. The constructor loads the ScriptMainModel. OnViewSetup
 * builds the view from that model and subscribes to its events. Each handler finds the affected
 * line or script by Id, changes it, and several then call Save on
 * ApplicationContext.Instance.Model. Line Ids double as positions, so adding and removing lines
 * shifts or renumbers them to keep them 1..n. Going back, or a confirmed delete, ends by raising
 * the controller's own GoBackActivated.
 */
namespace BeltaFen.Desktop.Views.Script.Main
{
	using Desktop.Models;
	using Desktop.Views.Script.Main.EventArgs;
	using Properties;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;
	// System.Windows.Forms has an ApplicationContext too: this one is the program's.
	using ApplicationContext = BeltaFen.Desktop.ApplicationContext;

	internal class ScriptMainController : ControllerBase
	{
		/// <summary>
		/// Loads the view model for the script with this Id once; every handler below works on its
		/// DomainModel.
		/// </summary>
		public ScriptMainController(int id)
		{
			this.Model = ScriptMainModel.FromDomainModel(id);
		}
		private ScriptMainModel Model;
		/// <summary>
		/// Raised after the user goes back, or after a confirmed delete that found the script, so
		/// the owner can leave this screen.
		/// </summary>
		internal event EventHandler<Views.EventArgs.ControllerActionEventArgs> GoBackActivated;
		#region " Base methods "

		/// <summary>
		/// The confirmation texts come from ScriptMainView's resources, not from resources of this
		/// class.
		/// </summary>
		private ComponentResourceManager rm = new ComponentResourceManager(typeof(ScriptMainView));
		/// <summary>
		/// Creates the view for the left area and subscribes a handler to each of its eight events;
		/// the handler for ActiveScriptLineChanged does nothing.
		/// </summary>
		internal override ViewBase OnViewSetup()
		{
			var view = new ScriptMainView(this.Model, ViewAreaTypes.Left);

			view.GoBackActivated += this.View_GoBackActivated;
			view.DeleteScriptActivated += this.View_DeleteScriptActivated;
			view.ExportScriptActivated += this.View_ExportScriptActivated;
			view.ActiveScriptLineChanged += this.View_ActiveScriptLineChanged;
			view.ScriptLineAdded += this.View_ScriptLineAdded;
			view.ScriptLineRemoved += this.View_ScriptLineRemoved;
			view.ShortcodeButtonActivated += this.View_ShortcodeButtonActivated;
			view.ScriptLineChanged += this.View_ScriptLineChanged;

			return view;
		}
		#region " Views events "

		/// <summary>
		/// Copies the edited text onto the domain line with the same Id and saves. An Id with no
		/// matching line changes nothing and saves nothing.
		/// </summary>
		private void View_ScriptLineChanged(object sender, ScriptMainLineModelEventArgs e)
		{
			ScriptLineDomainModel scriptLine = this.Model.DomainModel.Lines.Items.SingleOrDefault(x => x.Id == e.Data.Id);
			if (scriptLine != null)
			{
				scriptLine.Text = e.Data.Text;
				ApplicationContext.Instance.Model.Save();
			}
		}

		/// <summary>
		/// Stores the shortcode sent by the view on the script and saves at once.
		/// </summary>
		private void View_ShortcodeButtonActivated(object sender, Views.EventArgs.ObjectIdentifierEventArgs e)
		{
			this.Model.DomainModel.Shortcode = e.Data;

			ApplicationContext.Instance.Model.Save();
		}

		/// <summary>
		/// Line Ids are positions 1..n. With more than one line, the line is removed and the rest
		/// are renumbered. With a single line, that line is kept but emptied, so a script never
		/// loses its last line.
		/// </summary>
		private void View_ScriptLineRemoved(object sender, Script.Main.EventArgs.ScriptMainLineModelEventArgs e)
		{
			ScriptLineDomainModel currentLineDomainModel = this.Model.DomainModel.Lines.Items.SingleOrDefault(x => x.Id == e.Data.Id);
			int currentId = currentLineDomainModel.Id;

			if (this.Model.DomainModel.Lines.Items.Count() > 1)
			{
				ScriptLineDomainModel removeFromList = this.Model.DomainModel.Lines.Items.SingleOrDefault(x => x.Id == currentLineDomainModel.Id);
				this.Model.DomainModel.Lines.Items.Remove(removeFromList);

				int count = 0;
				// Ids are renumbered 1..n in Id order, as the view renumbers them, so they stay
				// contiguous; e.g. removing line 2 of 4 leaves Ids 1, 2, 3.
				foreach (ScriptLineDomainModel line in this.Model.DomainModel.Lines.Items.OrderBy(x => x.Id).ToList())
				{
					count++;
					line.Id = count;
				}
			}
			else
			{
				ScriptLineDomainModel updateSingleScriptLine =
					this.Model.DomainModel.Lines.Items.SingleOrDefault(x => x.Id == currentLineDomainModel.Id);
				updateSingleScriptLine.Text = string.Empty;
			}
			this.Model.DomainModel.Lines.Items.OrderBy(x => x.Id);

			ApplicationContext.Instance.Model.Save();
		}
		private void View_ScriptLineAdded(object sender, Script.Main.EventArgs.ScriptMainLineModelEventArgs e)
		{
			ScriptLineDomainModel currentLine = this.Model.DomainModel.Lines.Items.SingleOrDefault(x => x.Id == e.Data.Id);
			currentLine.Text = e.Data.Text;
			// Skip(currentLine.Id) relies on Ids being 1..n, so it yields the lines after the
			// current one. The query is deferred, and OrderBy reads the whole list before the loop
			// below changes Ids.
			IEnumerable<ScriptLineDomainModel> scriptLinesTail = this.Model.DomainModel.Lines.Items.OrderBy(x => x.Id).Skip(currentLine.Id);
			if (scriptLinesTail.Any() && string.IsNullOrEmpty(e.Data.Name))
			{
				foreach (ScriptLineDomainModel scriptLine in scriptLinesTail)
				{
					scriptLine.Id += 1;
				}
				ScriptLineDomainModel newScriptLine = new ScriptLineDomainModel
				{
					Id = currentLine.Id + 1,
					Text = string.Empty
				};
				this.Model.DomainModel.Lines.Add(newScriptLine);
			}
			else
			{
				// Reached when the current line is the last one or the event has a Name. The line
				// found here is currentLine itself, so its text is already set.
				ScriptLineDomainModel lineToUpdate =  this.Model.DomainModel.Lines.Items.SingleOrDefault(x => x.Id == currentLine.Id);
				if (lineToUpdate != null)
				{
					lineToUpdate.Text = currentLine.Text;
					// Only without a Name is an empty line appended, taking the Id after the
					// current, last line.
					if (string.IsNullOrEmpty(e.Data.Name))
					{
						ScriptLineDomainModel newScriptLine = new ScriptLineDomainModel
						{
							Id = currentLine.Id + 1,
							Text = string.Empty
						};
						this.Model.DomainModel.Lines.Add(newScriptLine);
					}
						
				}
				else
				{
					lineToUpdate = currentLine;
					this.Model.DomainModel.Lines.Items.Add(lineToUpdate);
				}

					
			}
			ApplicationContext.Instance.Model.Save();
		}

		private void View_ActiveScriptLineChanged(object sender, Script.Main.EventArgs.ScriptMainLineModelEventArgs e)
		{

		}
		/// <summary>
		/// Writes the whole script domain model through Serializer, passing the identifier the view
		/// sends as the first argument.
		/// </summary>
		private void View_ExportScriptActivated(object sender, Views.EventArgs.ObjectIdentifierEventArgs e)
		{
			Serializer.Save(e.Data, this.Model.DomainModel);
		}

		/// <summary>
		/// Asks for confirmation using texts from rm. On Yes, it removes the script with the sent
		/// Id from the collection and raises GoBackActivated, but only when that script was found.
		/// </summary>
		private void View_DeleteScriptActivated(object sender, Views.EventArgs.ObjectNumberEventArgs e)
		{
			MessageBoxManager.Register();
			DialogResult result = MessageBox.Show(this.rm.GetString("DeleteScriptMessage"), this.rm.GetString("ConfirmDelete"), MessageBoxButtons.YesNo);
			MessageBoxManager.Unregister();

			if (result == DialogResult.Yes)
			{
				ScriptDomainModel itemToRemove = this.Model.CollectionDomainModel.Items.SingleOrDefault(x => x.Id == e.Data);
				if (itemToRemove != null)
				{
					this.Model.CollectionDomainModel.Items.Remove(itemToRemove);

					this.GoBackActivated?.Invoke(this, new Views.EventArgs.ControllerActionEventArgs());
				}
			}
		}

		/// <summary>
		/// Clears the edit status on the application-wide copy of this script, found by Model.Id.
		/// It saves before raising GoBackActivated, so whoever handles the event sees the script
		/// already out of editing.
		/// </summary>
		private void View_GoBackActivated(object sender, Views.EventArgs.ControllerActionEventArgs e)
		{
			ScriptDomainModel item = ApplicationContext.Instance.Model.Scripts.Items.SingleOrDefault(x => x.Id == this.Model.Id);
			item.IsInEditStatus = false;
			ApplicationContext.Instance.Model.Save();
			this.GoBackActivated?.Invoke(this, new Views.EventArgs.ControllerActionEventArgs());
		}
		#endregion
		#endregion
	}
}
