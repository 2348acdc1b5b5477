/*
 * Shows the categories as a list of buttons, bound through two binding sources to the model's
 * Categories. Clicking a button raises ShowCategoryActivated with its text, and the create button
 * raises CreateCategoryActivated. An Import menu item loads one category from a .json file. It
 * raises CategoryModelRemove and CategoryModelAdd for the controller to apply to the global
 * collection, then updates this view's own list through RecreateButtonList. On a name clash the
 * user is asked before replacing, so the global collection and the button list are changed only
 * when the user agrees.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Properties;

namespace BeltaFen.Desktop.Views.Category.Navigation
{
    internal partial class CategoryNavigationView : ViewBase
    {
        #region Properties
        internal new CategoryNavigationModel Model => base.Model as CategoryNavigationModel;
        #endregion

        #region Data
        /// <summary>
        /// Supplies the localized message and title texts for the import dialogs.
        /// </summary>
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(CategoryNavigationView));
        #endregion

        #region Constructor
        public CategoryNavigationView (CategoryNavigationModel model, ViewAreaTypes areaType)
            : base (model, areaType, ErrorIconAlignment.MiddleRight)
        {
            InitializeComponent ();

            categoryButtonList.ItemActivated += CategoryButtonList_ItemActivated;
        }
        #endregion

        #region Events
        internal event EventHandler <ControllerActionEventArgs> CreateCategoryActivated;
        internal event EventHandler <ObjectIdentifierEventArgs> ShowCategoryActivated;
        internal event EventHandler <Category.Navigation.EventArgs.CategoryDomainModelEventArgs> CategoryModelAdd;
        internal event EventHandler <Category.Navigation.EventArgs.CategoryDomainModelEventArgs> CategoryModelRemove;
        #endregion

        #region Methods
        internal override void Bind ()
        {
            base.Bind ();

            modelBindingSource.DataSource = Model;
            // Mono's BindingSource drops a DataMember given before its parent's DataSource.
            categoriesBindingSource.DataMember = "Categories";
        }
        #endregion

        #region Helpers
        void CategoryButtonList_ItemActivated (object sender, ButtonListItemClickEventArgs e)
        {
            // The button's text is the category name, because the list's DataMember is Name.
            ShowCategoryActivated?.Invoke (this, new ObjectIdentifierEventArgs (e.Data.Text));
        }

        private void BtnCreateCategory_Click (object sender, System.EventArgs e)
        {
            CreateCategoryActivated?.Invoke (this, new ControllerActionEventArgs ());
        }

        private void BtnNavigationActions_Click (object sender, System.EventArgs e)
        {
            // The cast assumes the handler is only attached to a Button.
            var btn = (Button)sender;
            // This is the button's top-right corner in its own coordinates. For a button 40 wide
            // it is (39, 1), converted to screen coordinates so the menu opens there.
            var pos = new Point(btn.Width - 1, 1);
            pos = btn.PointToScreen(pos);
            cmsNavigation.Show(pos);
        }

        private void TsmiImport_Click(object sender, System.EventArgs e)
        {
            if (categoryOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                MessageBoxManager.Register();
                var cModel = new Models.CategoryDomainModel(null);
                // The check is case-insensitive through ToLower, so "cats.JSON" is accepted. A
                // file with no extension, such as "cats", gives an empty string and the
                // FileHasNoExtension message.
                var extension = System.IO.Path.GetExtension(categoryOpenFileDialog.FileName);
                if (!extension.ToLower().Equals(".json"))
                {
                    MessageBoxManager.Register();
                    MessageBox.Show(string.IsNullOrEmpty(extension) ? rm.GetString("FileHasNoExtension") : (rm.GetString("WrongExtesion1") + extension + rm.GetString("WrongExtension2")), rm.GetString("Warning"), MessageBoxButtons.OK);
                    MessageBoxManager.Unregister();
                }
                else
                {
                    try
                    {
                        // Any exception while loading shows a format warning naming the file.
                        // Execution then continues with whatever cModel holds.
                        cModel = Models.Serializer.Load<Models.CategoryDomainModel>(categoryOpenFileDialog.FileName);
                    }
                    catch
                    {
                        MessageBoxManager.Register();
                        MessageBox.Show(System.IO.Path.GetFileNameWithoutExtension(categoryOpenFileDialog.FileName) + rm.GetString("FileIsNotProperlyFormated"), rm.GetString("Warning"), MessageBoxButtons.OK);
                        MessageBoxManager.Unregister();
                    }
                    var addItem = new CategoryNavigationItemModel() { Name = cModel.Name };
                    // Whenever the loaded, or unreplaced, model has a null Name, the import stops
                    // without changing anything.
                    if (cModel.Name == null)
                    {
                        return;
                    }
                    var dialog = DialogResult.None;
                    // Matches with ordinal, case-sensitive ==, so "work" does not clash with
                    // "Work" and is added as a separate category.
                    var existingCategory = ApplicationContext.Instance.Model.Categories.Items.FirstOrDefault(x => x.Name == cModel.Name);
                    if (existingCategory != null)
                    {

                        MessageBoxManager.Register();
                        dialog = MessageBox.Show(rm.GetString("ThereIsAlreadyCategory") + cModel.Name + rm.GetString("ThereIsAlreadyCategory2"), rm.GetString("Warning"), MessageBoxButtons.YesNo);
                        MessageBoxManager.Unregister();
                        if (dialog == DialogResult.Yes)
                        {
                            // Remove is raised before Add, so the global collection never holds
                            // two categories with this name at once.
                            CategoryModelRemove?.Invoke(this, new Category.Navigation.EventArgs.CategoryDomainModelEventArgs(existingCategory));
                            CategoryModelAdd?.Invoke(this,new Category.Navigation.EventArgs.CategoryDomainModelEventArgs(cModel));
                            RecreateButtonList(addItem);
                        }
                    }
                    else
                    {
                        CategoryModelAdd?.Invoke(this, new Category.Navigation.EventArgs.CategoryDomainModelEventArgs(cModel));
                        // With no clash, the category is added without asking the user.
                        RecreateButtonList(addItem);
                    }
                }
            }
            
        }

        private void RecreateButtonList(CategoryNavigationItemModel model)
        {
            // The index is taken from Model.Categories and then used on categoriesBindingSource.
            // This works because that binding source's list is the model's Categories.
            var pos = Model.Categories.ToList().FindIndex(x => x.Name == model.Name);

            this.categoryButtonList.AutoSize = true;
            this.categoryButtonList.DataMember = "Name";
            // When model with the same name already exists 
            if (pos >= 0)
            {
                // An item with the same name is removed first, so a replaced category leaves a
                // single button.
                this.categoriesBindingSource.RemoveAt(pos);
            }
            // Appended at the end, so an imported or replaced category appears at the bottom
            // rather than in name order.
            this.categoriesBindingSource.Add(model);
            this.categoryButtonList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoryButtonList.Location = new System.Drawing.Point(8, 214);
            this.categoryButtonList.Name = "buttonList1";
            this.categoryButtonList.Padding = new System.Windows.Forms.Padding(24);
            this.categoryButtonList.Size = new System.Drawing.Size(306, 360);
            this.categoryButtonList.TabIndex = 2;
        }


        private void CategoryNavigationView_Load(object sender, System.EventArgs e)
        {

        }
        #endregion
    }
}
