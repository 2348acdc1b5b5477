/*
 * Navigation pane that shows the application's lists as buttons. modelBindingSource points at a
 * ListNavigationModel, and itemsBindingSource at its Items, which feed buttonList1 by Name.
 * Clicking a list button raises ListActivated with its text, and the create button raises
 * CreateListActivated. The chevron opens a menu whose Import item loads a JSON file into a
 * ListDomainModel. Import asks subscribers through ListModelRemove and ListModelAdd to change the
 * domain lists, while updating the bound navigation items itself. Bind must run after construction
 * to attach the live model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.List.Navigation.EventArgs;

namespace BeltaFen.Desktop.Views.List.Navigation
{
    internal class ListNavigationView : ViewBase
    {
        #region Components

        private Panel pnlNewList;
        private Label lbTitle;
        private Label lbMessage;
        private BindingSource modelBindingSource;
        private ButtonList buttonList1;
        private BindingSource itemsBindingSource;
        private Panel panel1;
        private Button btnCreateList;
        private Button btnNavigationActions;
        private ContextMenuStrip cmsNavigation;
        private ToolStripMenuItem tsmiImport;
        private OpenFileDialog listOpenFileDialog;

        #endregion

        #region Events

        internal event EventHandler<ControllerActionEventArgs> CreateListActivated;
        internal event EventHandler<ObjectIdentifierEventArgs> ListActivated;
        internal event EventHandler<ListDomainModelEventArgs> ListModelAdd;
        internal event EventHandler<ListDomainModelEventArgs> ListModelRemove;

        #endregion

        #region Properties
        internal new ListNavigationModel Model => base.Model as ListNavigationModel;

        #endregion


        /// <summary>
        /// Supplies the localized import warnings at runtime.
        /// </summary>
        ComponentResourceManager rm = new ComponentResourceManager(typeof(ListNavigationView));

        private IContainer components = null;


        internal ListNavigationView(ListNavigationModel model, ViewAreaTypes areaType) :
            base(model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, which is where buttonList1 is created.
            buttonList1.ItemActivated += ButtonList1_ItemActivated;
        }
        private void ButtonList1_ItemActivated(object sender, ButtonListItemClickEventArgs e)
        {
            // The button text is the bound Name, so lists are identified to listeners by name.
            ListActivated?.Invoke(this, new ObjectIdentifierEventArgs(e.Data.Text));
        }

        internal override void Bind()
        {
            base.Bind();
            // Swaps the design-time model type for the live model; itemsBindingSource follows it
            // through its chain.
            this.modelBindingSource.DataSource = this.Model;
            // Mono drops a DataMember set before its DataSource during init; set it again now that
            // the model is in place.
            this.itemsBindingSource.DataMember = "Items";
            // Under Mono a bound label does not follow its model's changes; the instructions read them again.
            this.Model.PropertyChanged += (sender, e) => this.lbMessage.DataBindings[0].ReadValue();
        }

        private void BtnCreateList_Click(object sender, System.EventArgs e)
        {
            CreateListActivated?.Invoke(this, new ControllerActionEventArgs());
        }

        private void BtnNavigationActions_Click(object sender, System.EventArgs e)
        {
            Button button = (Button)sender;
            // (Width - 1, 1) is the button's top-right corner in its own coordinates; converted to
            // screen space, the menu opens at the right edge. A 32-wide button at screen (100,
            // 200) gives (131, 201).
            Point menuLocation = new Point(button.Width - 1, 1);
            menuLocation = button.PointToScreen(menuLocation);
            cmsNavigation.Show(menuLocation);
        }

        /// <summary>
        /// Flow: pick a file, reject non-JSON extensions, load it, drop unnamed results, confirm
        /// any same-named overwrite, then raise the events and refresh the buttons.
        /// </summary>
        private void TsmiImport_Click(object sender, System.EventArgs e)
        {
            //Import File into list
            DialogResult result = listOpenFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                string extention = System.IO.Path.GetExtension(listOpenFileDialog.FileName);
                // Starts with a null name, so when Load throws, the name check below still ends
                // the method.
                ListDomainModel fileContent = new ListDomainModel(null);
                // GetExtension returns "" for a name without an extension, which gets its own
                // message; ".JSON" passes because case is ignored, while ".txt" is quoted between
                // two resource strings.
                if (extention != null && !string.Equals(extention, ".json", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBoxManager.Register();
                    MessageBox.Show(string.IsNullOrEmpty(extention) ? rm.GetString("FileHasNoExtension") :
                        rm.GetString("WrongExtesion1") + extention + rm.GetString("WrongExtension2"),
                                    rm.GetString("Warning"), MessageBoxButtons.OK);
                    MessageBoxManager.Unregister();
                    return;
                }
                try
                {
                    // Every load failure is caught; the warning names the file without its
                    // extension.
                    fileContent = Desktop.Models.Serializer.Load<ListDomainModel>(listOpenFileDialog.FileName);
                }
                catch
                {
                    MessageBoxManager.Register();
                    MessageBox.Show(Path.GetFileNameWithoutExtension(listOpenFileDialog.FileName) + rm.GetString("FileIsNotProperlyFormated"),
                                    rm.GetString("Warning"), MessageBoxButtons.OK);
                    MessageBoxManager.Unregister();
                }

                // A null result or a list without a name stops here, with no events raised.
                if (fileContent == null || fileContent.Name == null)
                    return;
                ListNavigationItemModel navigationItem = new ListNavigationItemModel() { Name = fileContent.Name };

                // == is an exact, case-sensitive match, so "Shopping" and "shopping" are treated
                // as different lists.
                ListDomainModel oldModel = ApplicationContext.Instance.Model.Lists.Items.FirstOrDefault(x => x.Name == fileContent.Name);
                if (oldModel != null)
                {
                    MessageBoxManager.Register();
                    DialogResult messageResult = MessageBox.Show(rm.GetString("ThereIsAlreadyList") +  fileContent.Name + rm.GetString("ThereIsAlreadyList2"),
                                                                rm.GetString("Warning"), MessageBoxButtons.YesNo);
                    MessageBoxManager.Unregister();
                    if (messageResult == DialogResult.Yes)
                    {
                        // Remove is raised before add, so subscribers never hold two lists of that
                        // name.
                        ListModelRemove?.Invoke(this, new ListDomainModelEventArgs(oldModel));
                        ListModelAdd?.Invoke(this, new ListDomainModelEventArgs(fileContent));

                        RecreateButtonList(navigationItem);
                        return;
                    }
                    else
                    {
                        // Declining the overwrite leaves both the lists and the buttons unchanged.
                        return;
                    }
                }
                // New name: only an add is raised.
                ListModelAdd?.Invoke(this, new ListDomainModelEventArgs(fileContent));

                RecreateButtonList(navigationItem);
            }
        }

        /// <summary>
        /// Removes the bound item whose Name matches, then appends the given item. This relies on
        /// itemsBindingSource order matching Model.Items. With items [A, B, C] and an imported B,
        /// index 1 is removed and B is appended, giving [A, C, B]. The rest of the method applies
        /// fixed layout values to buttonList1.
        /// </summary>
        private void RecreateButtonList(ListNavigationItemModel model)
        {
            List<ListNavigationItemModel> list = Model.Items.ToList();
            int index = list.FindIndex(x => x.Name == model.Name);

            buttonList1.AutoSize = true;
            buttonList1.DataMember = "Name";
            // Index -1 means no item has the name, so the item is only appended.
            if (index >= 0)
                itemsBindingSource.RemoveAt(index);
            itemsBindingSource.Add(model);
            buttonList1.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonList1.Location = new System.Drawing.Point(8, 214);
            buttonList1.Name = "buttonList1";
            buttonList1.Padding = new System.Windows.Forms.Padding(24);
            buttonList1.Size = new System.Drawing.Size(306, 360);
            buttonList1.TabIndex = 2;
        }

        /// <summary>
        /// The components container owns both binding sources and the context menu.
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
        /// itemsBindingSource is chained to modelBindingSource with DataMember Items, and
        /// lbMessage's Visible is bound to ShowInstructions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListNavigationView));
            this.pnlNewList = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCreateList = new System.Windows.Forms.Button();
            this.btnNavigationActions = new System.Windows.Forms.Button();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbMessage = new System.Windows.Forms.Label();
            this.modelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.buttonList1 = new ButtonList();
            this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmsNavigation = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiImport = new System.Windows.Forms.ToolStripMenuItem();
            this.listOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pnlNewList.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
            this.cmsNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlNewList
            // 
            resources.ApplyResources(this.pnlNewList, "pnlNewList");
            this.pnlNewList.Controls.Add(this.panel1);
            this.pnlNewList.Name = "pnlNewList";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnCreateList);
            this.panel1.Controls.Add(this.btnNavigationActions);
            this.panel1.Name = "panel1";
            // 
            // btnCreateList
            // 
            resources.ApplyResources(this.btnCreateList, "btnCreateList");
            this.btnCreateList.Name = "btnCreateList";
            this.btnCreateList.UseVisualStyleBackColor = true;
            this.btnCreateList.Click += new System.EventHandler(this.BtnCreateList_Click);
            // 
            // btnNavigationActions
            // 
            resources.ApplyResources(this.btnNavigationActions, "btnNavigationActions");
            this.btnNavigationActions.Image = global::BeltaFen.Desktop.Properties.Resources.down_chevron;
            this.btnNavigationActions.Name = "btnNavigationActions";
            this.btnNavigationActions.UseVisualStyleBackColor = true;
            this.btnNavigationActions.Click += new System.EventHandler(this.BtnNavigationActions_Click);
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // lbMessage
            // 
            this.lbMessage.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.modelBindingSource, "ShowInstructions", true));
            resources.ApplyResources(this.lbMessage, "lbMessage");
            this.lbMessage.Name = "lbMessage";
            // 
            // modelBindingSource
            // 
            this.modelBindingSource.DataSource = typeof(ListNavigationModel);
            // 
            // buttonList1
            // 
            resources.ApplyResources(this.buttonList1, "buttonList1");
            this.buttonList1.DataMember = "Name";
            this.buttonList1.DataSource = this.itemsBindingSource;
            this.buttonList1.Name = "buttonList1";
            // 
            // itemsBindingSource
            // 
            this.itemsBindingSource.DataMember = "Items";
            this.itemsBindingSource.DataSource = this.modelBindingSource;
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
            // listOpenFileDialog
            // 
            resources.ApplyResources(this.listOpenFileDialog, "listOpenFileDialog");
            // 
            // ListNavigationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonList1);
            this.Controls.Add(this.pnlNewList);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.lbTitle);
            this.Name = "ListNavigationView";
            this.pnlNewList.ResumeLayout(false);
            this.pnlNewList.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.modelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
            this.cmsNavigation.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
