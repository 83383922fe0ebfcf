/*
 * Code-behind for an expansion control that takes its behaviour from BaseEXP_BEControl and only
 * loads its markup through InitializeComponent.
 */
#region Using

using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel;

#endregion //using

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class Exp1Control_BE : BaseEXP_BEControl
    {
        #region Ctor

        public Exp1Control_BE()
        {
            InitializeComponent();
        }

        #endregion  //Ctor
    }
}
