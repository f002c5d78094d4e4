using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Entity.ActionLib;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Client.Entity.CategoryList
{
    /// <summary>Chooses categories: the ones checked are the answer to AddProjectTag.</summary>
    [Module("CategoryList.Modules.frmCategoryList")]
    public sealed class FrmCategoryList : BaseForm
    {
        /// <summary>
        /// The list holds the CategoryItem objects themselves, so checked items can be handed back
        /// as entities without a lookup.
        /// </summary>
        private readonly CheckedListBox lstCategories;

        public FrmCategoryList(LoadOptionsArgs options)
        {
            ClientSize = new Size(340, 309);
            // Without multi-select options nothing starts checked.
            var selected = options.MultiSelect?.SelectedItems ?? new List<IEntityItem>();
            lstCategories = new CheckedListBox
            {
                CheckOnClick = true,
                DisplayMember = nameof(CategoryItem.FullPathWithoutAllCategories),
                Location = new Point(12, 12),
                Size = new Size(316, 250),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            // A category starts checked only when a pre-selected item matches both its EntityType
            // and its Id.
            foreach (var category in CategoryDB.Categories)
                lstCategories.Items.Add(category, selected.Any(s => s.EntityType == category.EntityType && s.Id == category.Id));

            var btnOK = new SimpleButton { Text = LanguageService.GetString("OK"), DialogResult = DialogResult.OK, Location = new Point(172, 272), Size = new Size(75, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var btnCancel = new SimpleButton { Text = LanguageService.GetString("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(253, 272), Size = new Size(75, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.Add(lstCategories);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MinimizeBox = false;
            Text = LanguageService.GetString("Categories");
            // This must run after lstCategories exists, because the AddProjectTag handler reads
            // it.
            RegisterHandlers();
        }

        public override void RegisterHandlers()
        {
            base.RegisterHandlers();
            // The checked items are collected each time the action runs, so the answer reflects
            // the state of the checks at that moment, e.g. after the dialog closed with OK.
            AddSupportedAction(Actions.ActionTags.CategoryListActionTags.AddProjectTag,
                (action, sender, e) => new ParameterEventArgs<IList<IEntityItem>>(lstCategories.CheckedItems.Cast<IEntityItem>().ToList()),
                false);
        }
    }
}
