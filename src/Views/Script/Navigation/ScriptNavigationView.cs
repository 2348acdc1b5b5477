/*
 * Shows the scripts of a ScriptNavigationModel as a list of buttons and turns user actions into
 * events: opening a script by its Id, creating one, and adding or removing a domain script during
 * import. The button list reads itemsBindingSource, which follows the model's Items. Bind must run
 * to give modelBindingSource the model instance in place of the design-time type. Import reads a
 * .json file through Serializer, gives it a free Id when needed, asks before replacing a script
 * with the same shortcode, and updates the button list through RecreateButtonScript.
 */
namespace BeltaFen.Desktop.Views.Script.Navigation
{
	using Desktop.Models;
	using Models;
	using Properties;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;
	// System.Windows.Forms has an ApplicationContext too: this one is the program's.
	using ApplicationContext = BeltaFen.Desktop.ApplicationContext;

	internal class ScriptNavigationView : ViewBase
	{
		internal ScriptNavigationView(ScriptNavigationModel model, ViewAreaTypes areaType)
			: base(model, areaType, ErrorIconAlignment.MiddleRight)
		{
			InitializeComponent();

			// Subscribed after InitializeComponent, which creates buttonScript.
			this.buttonScript.ItemActivated += this.ButtonScript_ItemActivated;
		}
		/// <summary>
		/// Null when the base model is not a ScriptNavigationModel.
		/// </summary>
		internal new ScriptNavigationModel Model => base.Model as ScriptNavigationModel;
		internal event EventHandler<Views.EventArgs.ControllerActionEventArgs> CreateScriptActivated;
		internal event EventHandler<Views.EventArgs.ObjectNumberEventArgs> ScriptActivated;
		/// <summary>
		/// The add and remove events leave changing the domain scripts to their handlers; the view
		/// only updates its own list.
		/// </summary>
		internal event EventHandler<Script.Navigation.EventArgs.ScriptDomainModelEventArgs> ScriptModelAdd;
		internal event EventHandler<Script.Navigation.EventArgs.ScriptDomainModelEventArgs> ScriptModelRemove;
		/// <summary>
		/// Replaces the design-time type set in InitializeComponent with the actual model.
		/// </summary>
		internal override void Bind()
		{
			base.Bind();

			this.modelBindingSource.DataSource = this.Model;
			// Mono's BindingSource drops a DataMember given before its parent's DataSource.
			this.itemsBindingSource.DataMember = "Items";
		}
		private void ButtonScript_ItemActivated(object sender, Views.EventArgs.ButtonListItemClickEventArgs e)
		{
			// The Tag holds the item's Id, bound from Items. A Tag that is not a number makes
			// int.Parse throw, and an Id missing from Items raises nothing.
			int id = int.Parse(e.Data.Tag.ToString());
			ScriptNavigationItemModel itemModel = this.Model.Items.SingleOrDefault(x => x.Id == id);
			if (itemModel != null)
			{
				this.ScriptActivated?.Invoke(this, new Views.EventArgs.ObjectNumberEventArgs(itemModel.Id));
			}
		}
		private void BtnCreateScript_Click(object sender, System.EventArgs e)
		{
			this.CreateScriptActivated?.Invoke(this, new Views.EventArgs.ControllerActionEventArgs());
		}
		private void BtnNavigationActions_Click(object sender, System.EventArgs e)
		{
			Button btn = (Button)sender;
			// Opens the menu at the button's top-right corner. For example, a button 40 wide gives
			// client point (39, 1), which is then converted to screen coordinates.
			System.Drawing.Point p = new System.Drawing.Point(btn.Width - 1, 1);
			p = btn.PointToScreen(p);
			this.cmsNavigation.Show(p);
		}

		private void TsmiImport_Click(object sender, System.EventArgs e)
		{
			if (this.scriptOpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				ScriptDomainModel import = new ScriptDomainModel();
				string extension = System.IO.Path.GetExtension(this.scriptOpenFileDialog.FileName);
				// The extension is compared case-insensitively. An empty extension gets its own
				// message, and nothing is imported in either case.
				if (!extension.Equals(".json", StringComparison.OrdinalIgnoreCase))
				{
					MessageBoxManager.Register();
					MessageBox.Show(string.IsNullOrEmpty(extension) ? this.rm.GetString("FileHasNoExtension") : this.rm.GetString("WrongExtesion1") + extension + this.rm.GetString("WrongExtension2"), this.rm.GetString("Warning"), MessageBoxButtons.OK);
					MessageBoxManager.Unregister();
				}
				else
				{
					try
					{
						import = Serializer.Load<ScriptDomainModel>(this.scriptOpenFileDialog.FileName);
					}
					catch
					{
						MessageBoxManager.Register();
						MessageBox.Show(System.IO.Path.GetFileNameWithoutExtension(this.scriptOpenFileDialog.FileName)
						                + this.rm.GetString("FileIsNotProperlyFormated"), this.rm.GetString("Warning"), MessageBoxButtons.OK);
						MessageBoxManager.Unregister();

					}

					// If Load failed, import is still the object created above, so this check
					// decides whether anything is added.
					if (import != null && !string.IsNullOrEmpty(import.Name))
					{
						// A script is exported from its edit screen, so the file marks it as
						// being edited; like a loaded script, the imported one starts out of it.
						import.IsInEditStatus = false;
						// An Id held by another script than the one it may replace becomes the next
						// free one, as a new script gets.
						if (ApplicationContext.Instance.Model.Scripts.Items.Any(x => x.Id == import.Id && x.Shortcode != import.Shortcode))
						{
							import.Id = ApplicationContext.Instance.Model.Scripts.Items.Max(x => x.Id) + 1;
						}
						// Built after any Id change, so the button carries the script's final Id.
						ScriptNavigationItemModel model = new ScriptNavigationItemModel
						{
							Id = import.Id, Name = import.Name
						};

						DialogResult result = DialogResult.None;

						// Matches by shortcode, not by Id.
						ScriptDomainModel existingScript = ApplicationContext.Instance.Model.Scripts.Items.SingleOrDefault(x => x.Shortcode.Equals(import.Shortcode));
						if (existingScript != null)
						{
							MessageBoxManager.Register();
							result = MessageBox.Show(this.rm.GetString("ThereIsAlreadyShortcode") + import.Shortcode + this.rm.GetString("ThereIsAlreadyShortcode2"), this.rm.GetString("Warning"), MessageBoxButtons.YesNo);
							MessageBoxManager.Unregister();

							// Only on Yes is the existing script removed and the imported one
							// added, in that order. On No, the file is dropped.
							if (result == DialogResult.Yes)
							{
								this.ScriptModelRemove?.Invoke(this, new Views.Script.Navigation.EventArgs.ScriptDomainModelEventArgs(existingScript));
								this.ScriptModelAdd?.Invoke(this, new Views.Script.Navigation.EventArgs.ScriptDomainModelEventArgs(import));
								// Passes the existing script's Id so that its button entry is
								// replaced rather than duplicated.
								this.RecreateButtonScript(model, existingScript.Id);
							}
						}
						else
						{
							this.ScriptModelAdd?.Invoke(this, new Views.Script.Navigation.EventArgs.ScriptDomainModelEventArgs(import));
							// No replaced Id, so the new entry is only appended.
							this.RecreateButtonScript(model);
						}
					}
				}

			}
		}
		/// <summary>
		/// With no replacedId, FindIndex compares each int Id with null, finds nothing, gives -1,
		/// and removes nothing.
		/// </summary>
		private void RecreateButtonScript(ScriptNavigationItemModel model, int? replacedId = null)
		{
			// The replaced script's entry, if any, is found by its Id and removed.
			int index = this.Model.Items.ToList().FindIndex(x => x.Id == replacedId);

			this.buttonScript.AutoSize = true;
			this.buttonScript.Tag = model.Id;
			this.buttonScript.DataMember = "Name";
			if (index >= 0)
			{
				// The index comes from Model.Items but is used on itemsBindingSource, which lists
				// those same Items in the same order.
				this.itemsBindingSource.RemoveAt(index);
			}
			// Adding through the binding source adds to the model's Items.
			this.itemsBindingSource.Add(model);
			// The button list no longer follows this list's changes once it shows scripts, so it
			// is bound again.
			this.buttonScript.DataSource = null;
			this.buttonScript.DataSource = this.itemsBindingSource;
			this.buttonScript.Dock = DockStyle.Fill;
			this.buttonScript.Location = new System.Drawing.Point(8, 214);
			this.buttonScript.Name = "buttonScript";
			this.buttonScript.Padding = new Padding(24);
			this.buttonScript.Size = new System.Drawing.Size(306, 360);
			this.buttonScript.TabIndex = 2;
		}
		/// <summary>
		/// components owns the binding sources and the context menu, so they are disposed here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Used for message texts at run time, apart from the local resources in
		/// InitializeComponent.
		/// </summary>
		private ComponentResourceManager rm = new ComponentResourceManager(typeof(ScriptNavigationView));
		/// <summary>
		/// Builds the controls with layout suspended until the end. buttonScript shows each item's
		/// Name with its Tag bound to Id. itemsBindingSource is chained to modelBindingSource's
		/// Items, and its source is only a type until Bind runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ScriptNavigationView));
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbMessage = new System.Windows.Forms.Label();
			this.pnlNewScript = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCreateScript = new System.Windows.Forms.Button();
			this.btnNavigationActions = new System.Windows.Forms.Button();
			this.buttonScript = new BeltaFen.Desktop.Views.ButtonList();
			this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.modelBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.scriptOpenFileDialog = new OpenFileDialog();
			this.cmsNavigation = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiImport = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlNewScript.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).BeginInit();
			this.cmsNavigation.SuspendLayout();
			this.SuspendLayout();
			//
			// lbTitle
			//
			resources.ApplyResources(this.lbTitle, "lbTitle");
			this.lbTitle.Name = "lbTitle";

			//
			// lbMessage
			//
			resources.ApplyResources(this.lbMessage, "lbMessage");
			this.lbMessage.Name = "lbMessage";

			//
			// pnlNewScript
			//
			resources.ApplyResources(this.pnlNewScript, "pnlNewScript");
			this.pnlNewScript.Controls.Add(this.panel1);
			this.pnlNewScript.Name = "pnlNewScript";

			//
			// panel1
			//
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.btnCreateScript);
			this.panel1.Controls.Add(this.btnNavigationActions);
			this.panel1.Name = "panel1";

			//
			// btnCreateScript
			//
			resources.ApplyResources(this.btnCreateScript, "btnCreateScript");
			this.btnCreateScript.Name = "btnCreateScript";
			this.btnCreateScript.UseVisualStyleBackColor = true;
			this.btnCreateScript.Click += new System.EventHandler(this.BtnCreateScript_Click);

			//
			// btnNavigationActions
			//
			resources.ApplyResources(this.btnNavigationActions, "btnNavigationActions");
			this.btnNavigationActions.Image = global::BeltaFen.Desktop.Properties.Resources.down_chevron;
			this.btnNavigationActions.Name = "btnNavigationActions";
			this.btnNavigationActions.UseVisualStyleBackColor = true;
			this.btnNavigationActions.Click += new System.EventHandler(this.BtnNavigationActions_Click);

			//
			// buttonScript
			//
			resources.ApplyResources(this.buttonScript, "buttonScript");
			this.buttonScript.DataBindings.Add(new Binding("Tag", itemsBindingSource,"Id", true));
			this.buttonScript.DataMember = "Name";
			this.buttonScript.DataSource = itemsBindingSource;
			this.buttonScript.Name = "buttonScript";

			//
			// itemsBindingSource
			//
			this.itemsBindingSource.DataMember = "Items";
			this.itemsBindingSource.DataSource = this.modelBindingSource;
			//
			// modelBindingSource
			//
			this.modelBindingSource.DataSource = typeof(ScriptNavigationModel);


			resources.ApplyResources(this.scriptOpenFileDialog, "scriptOpenFileDialog");

			//
			// cmsNavigation
			//
			this.cmsNavigation.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.cmsNavigation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiImport});
			this.cmsNavigation.Name = "contextMenuStrip1";
			resources.ApplyResources(this.cmsNavigation, "cmsNavigation");

			//
			// tsmiImport
			//
			this.tsmiImport.Image = global::BeltaFen.Desktop.Properties.Resources.import;
			this.tsmiImport.Name = "tsmiImport";
			resources.ApplyResources(this.tsmiImport, "tsmiImport");
			this.tsmiImport.Click += new System.EventHandler(this.TsmiImport_Click);

			//
			// ScriptNavigationView
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonScript);
			this.Controls.Add(this.pnlNewScript);
			this.Controls.Add(this.lbMessage);
			this.Controls.Add(this.lbTitle);
			this.Name = "ScriptNavigationView";
			this.pnlNewScript.ResumeLayout(false);
			this.pnlNewScript.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).EndInit();
			this.cmsNavigation.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region " Controls "
		private System.Windows.Forms.Label lbTitle;

		private System.Windows.Forms.Label lbMessage;

		private System.Windows.Forms.Panel pnlNewScript;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.Button btnCreateScript;

		private System.Windows.Forms.Button btnNavigationActions;

		/// <summary>
		/// Bound to itemsBindingSource; ButtonScript_ItemActivated reads the Tag of the activated
		/// item.
		/// </summary>
		private ButtonList buttonScript;

		/// <summary>
		/// Holds the model itself; itemsBindingSource reads its Items.
		/// </summary>
		private BindingSource modelBindingSource;

		private OpenFileDialog scriptOpenFileDialog;

		/// <summary>
		/// Opened under btnNavigationActions; it holds the import item.
		/// </summary>
		private ContextMenuStrip cmsNavigation;

		private ToolStripMenuItem tsmiImport;
		private BindingSource itemsBindingSource;
		#endregion

		/// <summary>
		/// Created first in InitializeComponent and disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
