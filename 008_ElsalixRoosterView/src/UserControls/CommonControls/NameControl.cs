using System.Windows.Controls;
using System.Windows.Data;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
    /// <summary>
    /// Shows and edits the name of the item in its DataContext (its NameVM); the name is written
    /// back when the box loses the focus.
    /// </summary>
    public class NameControl : UserControl
    {
        #region Constructor

        public NameControl()
        {
            TextBox textBox = new TextBox { MinWidth = 40 };
            textBox.SetBinding(TextBox.TextProperty, new Binding("NameVM.Name") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            textBox.SetBinding(TextBox.MaxLengthProperty, new Binding("NameVM.MaxLength") { Mode = BindingMode.OneWay });
            Content = textBox;
        }

        #endregion Constructor
    }
}
