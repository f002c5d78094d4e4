using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PELDEBEX.ServerCluster.Extension;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    /// <summary>
    /// The data behind the Custom Fields tab. Field edits are written back into
    /// Extension.Extensions.
    /// </summary>
    public class CustomFieldsData
    {
        public ProjectExtension Extension { get; set; }
        public IList<IEntityMeta> Metadatas { get; set; }
        /// <summary>The type whose fields are shown.</summary>
        public MetaType MetaType { get; set; }
    }

    /// <summary>The Custom Fields tab: one editor per custom field of the project's type.</summary>
    public class CtrlCustomFields : XtraUserControl
    {
        private readonly List<TextEdit> _editors = new List<TextEdit>();
        private CustomFieldsData _data;
        private bool _isEnabled = true;

        public event EventHandler Modified;

        public CtrlCustomFields()
        {
            AutoScroll = true;
        }

        public CustomFieldsData Data
        {
            get => _data;
            set
            {
                // Every assignment rebuilds all labels and editors. The value must not be null,
                // because LoadFields reads its members.
                _data = value;
                LoadFields();
            }
        }

        /// <summary>Whether the fields can be edited.</summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                // This changes only the editors that exist now. LoadFields reads _isEnabled, so
                // editors created later get the same state.
                _editors.ForEach(e => e.Properties.ReadOnly = !value);
            }
        }

        public void FocusInput()
        {
            _editors.FirstOrDefault()?.Focus();
        }

        private void LoadFields()
        {
            SuspendLayout();
            _editors.Clear();
            // Disposing a control removes it from Controls, so the loop ends once every old label
            // and editor is gone.
            while (Controls.Count > 0)
                Controls[0].Dispose();
            // When MetaType is null, no field is shown.
            var metas = _data.Metadatas.Where(m => _data.MetaType != null && m.MetaTypeId == _data.MetaType.Id).ToList();
            for (var i = 0; i < metas.Count; i++)
            {
                var name = metas[i].Name;
                // Rows are 30 px apart, and each label sits 3 px below its editor. For example,
                // row 2 puts the label at y=84 and the editor at y=81.
                Controls.Add(new LabelControl { Text = name + ":", Location = new Point(20, 24 + i * 30), Size = new Size(120, 13) });
                // When the key is missing, value stays null and the editor starts empty.
                _data.Extension.Extensions.TryGetValue(name, out var value);
                var editor = new TextEdit
                {
                    Name = name,
                    Text = value ?? string.Empty,
                    Location = new Point(150, 21 + i * 30),
                    Size = new Size(300, 20)
                };
                editor.Properties.ReadOnly = !_isEnabled;
                // The handler is attached after the initial Text is set, so building the editors
                // raises no Modified.
                editor.TextChanged += (sender, e) =>
                {
                    // Writing the value adds the key if it was absent.
                    _data.Extension.Extensions[name] = editor.Text;
                    Modified?.Invoke(this, EventArgs.Empty);
                };
                _editors.Add(editor);
                Controls.Add(editor);
            }
            ResumeLayout();
        }
    }
}
