using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    /// <summary>The Comment tab: the project's comment as multi-line text.</summary>
    public class CtrlComment : XtraUserControl
    {
        private readonly TextBox txtComment;
        private bool _isLoading;

        public event EventHandler Modified;

        public CtrlComment()
        {
            txtComment = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Dock = DockStyle.Fill };
            // Edits made by the user raise Modified; text set through Data does not.
            txtComment.TextChanged += (sender, e) =>
            {
                if (!_isLoading)
                    Modified?.Invoke(this, EventArgs.Empty);
            };
            Padding = new Padding(12);
            Controls.Add(txtComment);
        }

        public string Data
        {
            get => txtComment.Text;
            set
            {
                // The flag stays set only while the text is assigned from code. A null value
                // becomes empty text.
                _isLoading = true;
                txtComment.Text = value ?? string.Empty;
                _isLoading = false;
            }
        }
    }
}
