using System.Windows.Controls;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Hosts a workspace and hands it the keys pressed while the host has the focus
    /// (OnWorkspaceKeyDown, OnWorkspaceKeyUp), so that a key works wherever the user clicked in it.
    /// </summary>
    public class WorkspaceNavControl : ContentControl
    {
        public event KeyEventHandler OnWorkspaceKeyDown;
        public event KeyEventHandler OnWorkspaceKeyUp;

        public WorkspaceNavControl()
        {
            Focusable = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            OnWorkspaceKeyDown?.Invoke(this, e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            OnWorkspaceKeyUp?.Invoke(this, e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }
    }
}
