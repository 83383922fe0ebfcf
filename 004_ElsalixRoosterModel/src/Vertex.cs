using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A bend point of a branch on the processing canvas. A move of a vertex of a stored branch
    /// is stored.
    /// </summary>
    public class Vertex : ObservableObject
    {
        #region Fields
        private Branch _parentBranch;
        private double _x;
        private double _y;
        #endregion

        internal Vertex(Branch parentBranch, double x, double y) : base(true)
        {
            _parentBranch = parentBranch;
            _x = x;
            _y = y;
        }

        #region Properties
        public double X
        {
            get { return _x; }
            set
            {
                _x = value;
                _parentBranch.updateVertex(this);
                RaisePropertyChanged("X");
            }
        }

        public double Y
        {
            get { return _y; }
            set
            {
                _y = value;
                _parentBranch.updateVertex(this);
                RaisePropertyChanged("Y");
            }
        }
        #endregion
    }
}
