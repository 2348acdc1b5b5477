/*
 * Shows one script as a grid of numbered lines, with name, shortcode and search controls, and
 * turns user actions into events for a controller. Bind connects the model to the binding sources
 * and subscribes to the application's keyboard processor. From then on, Delete and Return edit the
 * ScriptLines list in place: Delete removes or blanks a line and renumbers the rest, and Return
 * writes the row's text and inserts an empty line after it. After every edit the grid is rebound
 * to a fresh Id-ordered copy of ScriptLines and the cell focus is restored. Typing in the search
 * box rebinds the grid to the matching domain lines, and Dispose clears the script's edit flag and
 * unsubscribes.
 */
#region Using Directives
using BeltaFen.Desktop.Native;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.Script.Main.EventArgs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
#endregion

namespace BeltaFen.Desktop.Views.Script.Main
{
	internal class ScriptMainView : ViewBase
	{
		#region Private Fields

		private Panel panel1;
		private Button btnActions;
		private Button btnDelete;
		private Button btnBack;
		private Label lbScriptName;
		private Panel panel2;
		private Label label3;
		private Button btnClearSearch;
		private TextBox tbSearch;
		private Panel panel3;
		private Label lbShortcode;
		private TextBox tbShortcode;
		private Panel panel4;
		private Label lbMessage;
		private Button btnShortcode;
		private Panel panel5;
		private BindingSource mainBindingSource;
		/// <summary>
		/// Chained to mainBindingSource through ScriptLines at design time, but the edit and search
		/// handlers later replace its DataSource with plain ordered lists, so the grid then shows a
		/// snapshot rather than the model's own collection.
		/// </summary>
		private BindingSource linesBindingSource;
		private ContextMenuStrip scriptContextMenuStrip;
		private ToolStripMenuItem tsmiScriptExport;
		private SaveFileDialog scriptSaveFileDialog;
		private DataGridView linesDataGridView;
		private DataGridViewTextBoxColumn LineId;
		private DataGridViewTextBoxColumn Text;
		private DataGridViewTextBoxColumn errorDataGridViewTextBoxColumn;
		private DataGridViewCheckBoxColumn isValidDataGridViewCheckBoxColumn;
		/// <summary>
		/// Receives a fresh blank ScriptMainLineModel on Bind and after every edit or cleared
		/// search.
		/// </summary>
		private BindingSource newLinesBindingSource;

		#endregion

		#region Internal Events

		internal event EventHandler<ControllerActionEventArgs> GoBackActivated;

		/// <summary>
		/// Carries the model's numeric Id, not a file name.
		/// </summary>
		internal event EventHandler<ObjectNumberEventArgs> DeleteScriptActivated;

		internal event EventHandler<ObjectIdentifierEventArgs> ExportScriptActivated;

		internal event EventHandler<ScriptMainLineModelEventArgs> ActiveScriptLineChanged;

		/// <summary>
		/// Raised by Return, with the line model built from the grid row's cells.
		/// </summary>
		internal event EventHandler<ScriptMainLineModelEventArgs> ScriptLineAdded;

		/// <summary>
		/// Raised by Delete, including when the only line is blanked rather than removed.
		/// </summary>
		internal event EventHandler<ScriptMainLineModelEventArgs> ScriptLineRemoved;

		internal event EventHandler<ScriptMainLineModelEventArgs> ScriptLineChanged;

		internal event EventHandler<ObjectIdentifierEventArgs> ShortcodeButtonActivated;

		#endregion

		#region Internal Properties

		/// <summary>
		/// Null if the base model is not a ScriptMainModel.
		/// </summary>
		internal ScriptMainModel Model => base.Model as ScriptMainModel;

		#endregion

		/// <summary>
		/// Held for the whole Delete or Return edit, so the list changes, renumbering and rebinding
		/// of one key run as a unit.
		/// </summary>
		private readonly object editLock = new object();
		/// <summary>
		/// Used for runtime strings (search hint, Add/Update captions), apart from the designer's
		/// own resource manager.
		/// </summary>
		private ComponentResourceManager rm = new ComponentResourceManager(typeof(ScriptMainView));
		private System.ComponentModel.IContainer components = null;

		#region Constructors
		public ScriptMainView(ScriptMainModel model, ViewAreaTypes areaType) : base(model, areaType, ErrorIconAlignment.MiddleRight)
		{
			this.InitializeComponent();
			// Mono binds the controls only when their binding context changes, which adding the
			// view to the window no longer does: the view gets its own context here, before any
			// handle is created.
			this.BindingContext = new BindingContext();
			User32.SendMessage(this.tbSearch.Handle, 0x1501, 0, rm.GetString("SearchScriptText"));
			// An empty shortcode shows Add; any stored one shows Update, matching what
			// BtnShortcode_Click sets after saving.
			btnShortcode.Text = String.IsNullOrEmpty(this.Model.Shortcode) ? rm.GetString("Add") : rm.GetString("Update");
		}
		
		#endregion

		#region Internal Methods

		internal override void Bind()
		{
			base.Bind();

			this.mainBindingSource.DataSource = Model;
			// Mono's BindingSource drops a DataMember given before its parent's DataSource.
			this.linesBindingSource.DataMember = "ScriptLines";
			// Mono maps the grid columns to the list once, so the grid is bound again to the lines
			// now in place.
			this.linesDataGridView.DataSource = null;
			this.linesDataGridView.DataSource = this.linesBindingSource;

			// Uses the domain model's Lines collection to build the model, as every later rebind
			// does.
			this.newLinesBindingSource.DataSource = new ScriptMainLineModel(this.Model.DomainModel.Lines);

			// Subscribed only after the sources are bound, so the initial binding does not raise
			// ActiveScriptLineChanged from a half-bound list.
			this.linesBindingSource.CurrentChanged += LinesBindingSource_CurrentChanged;

			// The processor is application-wide, so this handler answers keys pressed anywhere
			// while the view lives; Dispose removes it.
			ApplicationContext.Instance.MainController.KeyboardProcessor.CommandDetected += this.KeyboardProcessor_CommandDetected;
		}


		/// <summary>
		/// Handles only Delete and Return, and acts on the first selected cell's row; other keys
		/// and an empty selection do nothing.
		/// </summary>
		private void KeyboardProcessor_CommandDetected(object sender, Desktop.EventArgs.CommandEventArgs e)
		{
			if (e.KeyboardShortcut.KeyCode != null && e.KeyboardShortcut.KeyCode == Keys.Delete)
			{
				lock (this.editLock)
				{
					if (linesDataGridView.SelectedCells.Count > 0)
					{
						var index = linesDataGridView.SelectedCells[0].RowIndex;
						// Mono's grid reads the binding position for the shorter list before
						// correcting it, so the position is moved to the top first.
						this.linesBindingSource.Position = 0;

						// With more than one line the row's line is removed; with a single line it
						// is only blanked, so the script always keeps at least one line.
						if (this.Model.ScriptLines.Count() > 1)
						{
							var isNewRow = linesDataGridView.Rows[index].IsNewRow;
							if (!isNewRow)
							{
								var currentRow = linesDataGridView.Rows[index];
								// The Id is parsed from the first column's displayed text, so the
								// row must show a number; int.Parse throws otherwise.
								var line = Model.ScriptLines.SingleOrDefault(x => x.Id == int.Parse(currentRow.Cells[0].EditedFormattedValue.ToString()));
								Model.ScriptLines.Remove(line);
								var orderedLines = this.Model.ScriptLines.OrderBy(x => x.Id);
								var count = 0;
								foreach (var item in orderedLines)
								{
									count++;
									item.Id = count;
								}
								this.ScriptLineRemoved?.Invoke(this, new ScriptMainLineModelEventArgs(line));
							}
						}
						else if (!linesDataGridView.Rows[index].IsNewRow)
						{
							var currentRow = linesDataGridView.Rows[index];
							var line = Model.ScriptLines.SingleOrDefault(x => x.Id ==
																		int.Parse(currentRow.Cells[0].EditedFormattedValue.ToString()));

							line.Text = String.Empty;
							ScriptLineRemoved?.Invoke(this, new ScriptMainLineModelEventArgs(line));

						}

						// Clearing raises TbSearch_TextChanged, which binds the grid to all domain
						// lines; the next lines rebind it to ScriptLines.
						this.tbSearch.Clear();
						var currentLines = (this.Model.ScriptLines.OrderBy(x => x.Id).ToList());
						this.linesBindingSource.DataSource = currentLines;
						this.newLinesBindingSource.DataSource = new ScriptMainLineModel(this.Model.DomainModel.Lines);
						// Focus moves to the row above the deleted one, or stays on row 0:
						// deleting at row 3 selects row 2's text cell.
						this.linesDataGridView.CurrentCell = linesDataGridView.Rows[index == 0 ? index : index - 1].Cells[1];
					}
				}
			}
			else if (e.KeyboardShortcut.KeyCode != null && e.KeyboardShortcut.KeyCode == Keys.Return)
			{
				lock (this.editLock)
				{
					if (linesDataGridView.SelectedCells.Count > 0)
					{
						var isNewRow = linesDataGridView.Rows[linesDataGridView.SelectedCells[0].RowIndex].IsNewRow;
						if (!isNewRow)
						{
							var currentRow = linesDataGridView.Rows[linesDataGridView.SelectedCells[0].RowIndex];
							var rowIndex = currentRow.Index;
							// A detached copy of the row's values; the search text goes into Name,
							// which marks a line entered while filtering.
							var newModel = new ScriptMainLineModel(this.Model.DomainModel.Lines)
							{
								Id = int.Parse(currentRow.Cells[0].EditedFormattedValue.ToString()),
								Text = currentRow.Cells[1].EditedFormattedValue.ToString(),
								Name = this.tbSearch.Text
							};

							var allLines = this.Model.ScriptLines.OrderBy(x => x.Id).ToList();

							var rows = allLines.Skip(newModel.Id);

							// Inserts in the middle only when later lines exist and no search is
							// active; otherwise the else branch updates or appends.
							if (rows.Any() && string.IsNullOrEmpty(this.tbSearch.Text))
							{
								foreach (var row in rows)
								{
									// Shifts every later line down one to free the Id right after
									// the current line: 4 and 5 become 5 and 6, leaving 4 for the
									// new empty line.
									row.Id += 1;
								}

								var newLine = this.Model.ScriptLines.SingleOrDefault(x => x.Id == newModel.Id);
								if (null != newLine)
								{
									newLine.Text = newModel.Text;
								}

								var line = new ScriptMainLineModel(this.Model.DomainModel.Lines)
								{
									Id = newModel.Id + 1,
									Text = string.Empty,
								};
								this.Model.ScriptLines.Add(line);
								// The event carries newModel, the copy read from the grid, not the
								// stored line whose text was just updated.
								ScriptLineAdded?.Invoke(this, new ScriptMainLineModelEventArgs(newModel));
							}
							else
							{
								var line = this.Model.ScriptLines.SingleOrDefault(x => x.Id == newModel.Id);
								if (null != line)
								{
									line.Text = newModel.Text;
									// Records the search text on the line; an empty search stores
									// an empty Name.
									line.Name = this.tbSearch.Text;

									// An empty line is appended only outside a search, so filtered
									// editing changes text without adding lines.
									if (string.IsNullOrEmpty(this.tbSearch.Text))
									{
										var newLine = new ScriptMainLineModel(this.Model.DomainModel.Lines)
										{
											Id = line.Id + 1,
											Text = string.Empty,
										};
										this.Model.ScriptLines.Add(newLine);
									}

								}
								else
								{
									// With no line of that Id, the grid copy is added as a new
									// line with no Name.
									newModel.Name = null;
									this.Model.ScriptLines.Remove(line);
									this.Model.ScriptLines.Add(newModel);
								}

								ScriptLineAdded?.Invoke(this, new ScriptMainLineModelEventArgs(line ?? newModel));

							}

							this.tbSearch.Clear();
							var currentLines = (this.Model.ScriptLines.OrderBy(x => x.Id).ToList());
							linesBindingSource.DataSource = currentLines;
							this.newLinesBindingSource.DataSource = new ScriptMainLineModel(this.Model.DomainModel.Lines);
							// Focus returns to the same row position, which after the Id-ordered
							// rebind holds the edited line when no search was active.
							this.linesDataGridView.CurrentCell = linesDataGridView.Rows[rowIndex].Cells[1];
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports the newly current line only while no search filter is active, so browsing search
		/// results does not change the active line.
		/// </summary>
		private void LinesBindingSource_CurrentChanged(object sender, System.EventArgs e)
		{
			if (this.linesBindingSource.CurrencyManager.Position >= 0)
			{
				if (string.IsNullOrEmpty(this.tbSearch.Text))
				{
					var line = linesBindingSource.CurrencyManager.Current as ScriptMainLineModel;
					this.ActiveScriptLineChanged?.Invoke(this, new ScriptMainLineModelEventArgs(line));
				}
			}
		}

		#endregion

		#region Private Methods

		private void BtnBack_Click(object sender, System.EventArgs e)
		{
			this.GoBackActivated?.Invoke(this, new ControllerActionEventArgs());
		}

		private void BtnDelete_Click(object sender, System.EventArgs e)
		{
			this.DeleteScriptActivated?.Invoke(this, new ObjectNumberEventArgs(this.Model.Id));
		}

		private void BtnActions_Click(object sender, System.EventArgs e)
		{
			this.OpenActionButtonMenu(sender, e, this.scriptContextMenuStrip);
		}

		/// <summary>
		/// Opens the menu at the button's top-right corner, converted to screen coordinates.
		/// </summary>
		private void OpenActionButtonMenu(object sender, System.EventArgs e, ContextMenuStrip cms)
		{
			var senderButton = (Button) sender;
			var point = new System.Drawing.Point(senderButton.Width, 0);
			point = senderButton.PointToScreen(point);
			cms.Show(point);
		}

		private void TsmiScriptExport_Click(object sender, System.EventArgs e)
		{
			// Raises the export event only when the user confirms a file name; cancelling does
			// nothing.
			if (scriptSaveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.ExportScriptActivated?.Invoke(this, new ObjectIdentifierEventArgs(this.scriptSaveFileDialog.FileName));
			}
		}

		private void BtnShortcode_Click(object sender, System.EventArgs e)
		{
			// Nothing is stored or raised while the model is invalid, and the button caption stays
			// as it was.
			if (false == this.Model.IsValid)
			{
				return;
			}

			this.Model.Shortcode = this.tbShortcode.Text;
			this.btnShortcode.Text = rm.GetString("Update");
			this.ShortcodeButtonActivated?.Invoke(this, new ObjectIdentifierEventArgs(this.Model.Shortcode));
		}

		private void LinesDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// A negative row index means a header cell, which has no line behind it.
			if (e.RowIndex < 0)
			{
				return ;
			}

			var currentLineId = linesDataGridView.Rows[e.RowIndex].Cells[0].EditedFormattedValue.ToString();
			var currentLineText = linesDataGridView.Rows[e.RowIndex].Cells[1].EditedFormattedValue.ToString();

			// Looks the line up by the Id shown in the row; a row without a matching line is
			// ignored and raises no event.
			var model = this.Model.ScriptLines.SingleOrDefault(x => x.Id == int.Parse(currentLineId));
			if (null == model)
			{
				return;
			}
			
				
			model.Text = currentLineText;
			this.ScriptLineChanged?.Invoke(this, new ScriptMainLineModelEventArgs(model));

			// The grid is rebound after each edit so it reflects the ordered model. The cell focus
			// is then restored to the cell that is current once the edit has ended: the edited
			// one, or the one the user moved to. Mono raises this event before the edit has
			// ended, and rebinding then would commit the cell again, so the rebinding waits for
			// the edit to end.
			BeginInvoke((Action)(() =>
			{
				// Read inside the deferred call, so it is the cell that is current after the edit
				// ended, which is what focus returns to.
				var currentCell = this.linesDataGridView.CurrentCellAddress;
				var currentLines = (this.Model.ScriptLines.OrderBy(x => x.Id).ToList());
				linesBindingSource.DataSource = currentLines;
				this.newLinesBindingSource.DataSource = new ScriptMainLineModel(this.Model.DomainModel.Lines);
				this.linesDataGridView.CurrentCell = linesDataGridView.Rows[currentCell.Y].Cells[currentCell.X];
			}));
			
		}

		/// <summary>
		/// Searches the domain model's lines rather than ScriptLines, matching the Id's digits or
		/// the text, case-insensitively; an empty search matches every line.
		/// </summary>
		internal void TbSearch_TextChanged(object sender, System.EventArgs e)
		{
			var foundLines = this.Model.DomainModel.Lines.Items.Where(x => x.Id.ToString().ToLower().Contains(this.tbSearch.Text.ToLower()) || x.Text.ToLower().Contains(this.tbSearch.Text.ToLower()))
				.OrderBy(x => x.Id).ToList();

			// Stays off until BtnClearSearch_Click turns it back on, so no new row can be added
			// from a filtered list.
			this.linesDataGridView.AllowUserToAddRows = false;
			this.linesBindingSource.DataSource = foundLines;
		}

		/// <summary>
		/// Restores the full Id-ordered line list and re-enables the new row that
		/// TbSearch_TextChanged turned off.
		/// </summary>
		private void BtnClearSearch_Click(object sender, System.EventArgs e)
		{
			this.tbSearch.Clear();
			var lines = this.Model.ScriptLines.OrderBy(x => x.Id).ToList();
			linesBindingSource.DataSource = lines;
			this.newLinesBindingSource.DataSource = new ScriptMainLineModel(this.Model.DomainModel.Lines);
			this.linesDataGridView.AllowUserToAddRows = true;
		}

		/// <summary>
		/// The script's edit flag is reset and saved whether or not disposing is true;
		/// unsubscribing and disposing components happen only when it is.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			var entity = ApplicationContext.Instance.Model.Scripts.Items.SingleOrDefault(x => x.Id == this.Model.Id);
			if (null != entity)
			{
				entity.IsInEditStatus = false;
				ApplicationContext.Instance.Model.Save();
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Detached with the view, so a closed view no longer answers Delete and Return.
			if (disposing)
			{
				ApplicationContext.Instance.MainController.KeyboardProcessor.CommandDetected -= this.KeyboardProcessor_CommandDetected;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptMainView));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnActions = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.lbScriptName = new System.Windows.Forms.Label();
			this.mainBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.linesDataGridView = new System.Windows.Forms.DataGridView();
			this.LineId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Text = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.errorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.isValidDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.linesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.panel4 = new System.Windows.Forms.Panel();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnClearSearch = new System.Windows.Forms.Button();
			this.lbMessage = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnShortcode = new System.Windows.Forms.Button();
			this.tbShortcode = new System.Windows.Forms.TextBox();
			this.lbShortcode = new System.Windows.Forms.Label();
			this.scriptContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiScriptExport = new System.Windows.Forms.ToolStripMenuItem();
			this.scriptSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.newLinesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.linesDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linesBindingSource)).BeginInit();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.scriptContextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.newLinesBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.btnActions);
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.btnBack);
			this.panel1.Controls.Add(this.lbScriptName);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// btnActions
			// 
			resources.ApplyResources(this.btnActions, "btnActions");
			this.btnActions.Image = global::BeltaFen.Desktop.Properties.Resources.down_chevron;
			this.btnActions.Name = "btnActions";
			this.btnActions.UseVisualStyleBackColor = true;
			this.btnActions.Click += new System.EventHandler(this.BtnActions_Click);
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
			// 
			// btnBack
			// 
			this.btnBack.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnBack, "btnBack");
			this.btnBack.FlatAppearance.BorderSize = 0;
			this.btnBack.ForeColor = System.Drawing.Color.Transparent;
			this.btnBack.Name = "btnBack";
			this.btnBack.UseVisualStyleBackColor = false;
			this.btnBack.Click += new System.EventHandler(this.BtnBack_Click);
			// 
			// lbScriptName
			// 
			resources.ApplyResources(this.lbScriptName, "lbScriptName");
			this.lbScriptName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mainBindingSource, "Name", true));
			this.lbScriptName.Name = "lbScriptName";
			// 
			// mainBindingSource
			// 
			this.mainBindingSource.DataSource = typeof(BeltaFen.Desktop.Views.Script.Main.ScriptMainModel);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.lbMessage);
			this.panel2.Controls.Add(this.panel3);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.linesDataGridView);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
			// 
			// linesDataGridView
			// 
			this.linesDataGridView.AllowDrop = true;
			this.linesDataGridView.AllowUserToOrderColumns = true;
			this.linesDataGridView.AutoGenerateColumns = false;
			this.linesDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
			this.linesDataGridView.CausesValidation = false;
			this.linesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.linesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LineId,
            this.Text,
            this.errorDataGridViewTextBoxColumn,
            this.isValidDataGridViewCheckBoxColumn});
			this.linesDataGridView.DataSource = this.linesBindingSource;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.linesDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.linesDataGridView, "linesDataGridView");
			this.linesDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.linesDataGridView.Name = "linesDataGridView";
			this.linesDataGridView.RowHeadersVisible = false;
			this.linesDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.linesDataGridView.ShowCellErrors = false;
			this.linesDataGridView.ShowCellToolTips = false;
			this.linesDataGridView.ShowRowErrors = false;
			this.linesDataGridView.VirtualMode = true;
			this.linesDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.LinesDataGridView_CellValueChanged);
			// 
			// LineId
			// 
			this.LineId.DataPropertyName = "Id";
			resources.ApplyResources(this.LineId, "LineId");
			this.LineId.Name = "LineId";
			this.LineId.ReadOnly = true;
			this.LineId.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Text
			// 
			this.Text.DataPropertyName = "Text";
			resources.ApplyResources(this.Text, "Text");
			this.Text.Name = "Text";
			// 
			// errorDataGridViewTextBoxColumn
			// 
			this.errorDataGridViewTextBoxColumn.DataPropertyName = "Error";
			resources.ApplyResources(this.errorDataGridViewTextBoxColumn, "errorDataGridViewTextBoxColumn");
			this.errorDataGridViewTextBoxColumn.Name = "errorDataGridViewTextBoxColumn";
			this.errorDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// isValidDataGridViewCheckBoxColumn
			// 
			this.isValidDataGridViewCheckBoxColumn.DataPropertyName = "IsValid";
			resources.ApplyResources(this.isValidDataGridViewCheckBoxColumn, "isValidDataGridViewCheckBoxColumn");
			this.isValidDataGridViewCheckBoxColumn.Name = "isValidDataGridViewCheckBoxColumn";
			this.isValidDataGridViewCheckBoxColumn.ReadOnly = true;
			// 
			// linesBindingSource
			// 
			this.linesBindingSource.DataMember = "ScriptLines";
			this.linesBindingSource.DataSource = this.mainBindingSource;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.tbSearch);
			this.panel4.Controls.Add(this.label3);
			this.panel4.Controls.Add(this.btnClearSearch);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// tbSearch
			// 
			resources.ApplyResources(this.tbSearch, "tbSearch");
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.TextChanged += new System.EventHandler(this.TbSearch_TextChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// btnClearSearch
			// 
			resources.ApplyResources(this.btnClearSearch, "btnClearSearch");
			this.btnClearSearch.Name = "btnClearSearch";
			this.btnClearSearch.UseVisualStyleBackColor = true;
			this.btnClearSearch.Click += new System.EventHandler(this.BtnClearSearch_Click);
			// 
			// lbMessage
			// 
			resources.ApplyResources(this.lbMessage, "lbMessage");
			this.lbMessage.Name = "lbMessage";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnShortcode);
			this.panel3.Controls.Add(this.tbShortcode);
			this.panel3.Controls.Add(this.lbShortcode);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// btnShortcode
			// 
			resources.ApplyResources(this.btnShortcode, "btnShortcode");
			this.btnShortcode.Name = "btnShortcode";
			this.btnShortcode.UseVisualStyleBackColor = true;
			this.btnShortcode.Click += new System.EventHandler(this.BtnShortcode_Click);
			// 
			// tbShortcode
			// 
			resources.ApplyResources(this.tbShortcode, "tbShortcode");
			this.tbShortcode.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mainBindingSource, "Shortcode", true));
			this.tbShortcode.Name = "tbShortcode";
			// 
			// lbShortcode
			// 
			resources.ApplyResources(this.lbShortcode, "lbShortcode");
			this.lbShortcode.Name = "lbShortcode";
			// 
			// scriptContextMenuStrip
			// 
			this.scriptContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.scriptContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiScriptExport});
			this.scriptContextMenuStrip.Name = "cmsListActions";
			this.scriptContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			resources.ApplyResources(this.scriptContextMenuStrip, "scriptContextMenuStrip");
			// 
			// tsmiScriptExport
			// 
			this.tsmiScriptExport.Image = global::BeltaFen.Desktop.Properties.Resources.export;
			this.tsmiScriptExport.Name = "tsmiScriptExport";
			resources.ApplyResources(this.tsmiScriptExport, "tsmiScriptExport");
			this.tsmiScriptExport.Click += new System.EventHandler(this.TsmiScriptExport_Click);
			// 
			// scriptSaveFileDialog
			// 
			resources.ApplyResources(this.scriptSaveFileDialog, "scriptSaveFileDialog");
			// 
			// newLinesBindingSource
			// 
			this.newLinesBindingSource.DataMember = "ScriptLines";
			this.newLinesBindingSource.DataSource = this.mainBindingSource;
			// 
			// ScriptMainView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "ScriptMainView";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainBindingSource)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.linesDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linesBindingSource)).EndInit();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.scriptContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.newLinesBindingSource)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
