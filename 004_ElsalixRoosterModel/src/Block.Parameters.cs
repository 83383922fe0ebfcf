namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block's parameters that its property window sets (its ECM group: level, mute, ...) and
    /// its meters; a block of this slice has none unless its kind names them.
    /// </summary>
    public abstract partial class Block
    {
        private ControlParameterList _ecmParameters;
        private MeterGroup _meters;

        public ControlParameterList ECMParameters
        {
            get
            {
                if (_ecmParameters == null)
                {
                    _ecmParameters = new ControlParameterList();
                    createECMParameters(_ecmParameters);
                }
                return _ecmParameters;
            }
        }

        public MeterGroup Meters
        {
            get
            {
                if (_meters == null)
                {
                    _meters = new MeterGroup();
                    createMeters(_meters);
                }
                return _meters;
            }
        }

        protected virtual void createECMParameters(ControlParameterList parameters)
        {
        }

        protected virtual void createMeters(MeterGroup meters)
        {
        }

        /// <summary>
        /// A parameter of the block kept in a peripheral parameter of its device.
        /// </summary>
        protected ControlParameter createParameter(PeripheralParameter pp, ControlParameterType type, string name)
        {
            ControlParameter parameter = new ControlParameter(_configMgr, null, (uint)type, false);
            parameter.CPMessage.name = name;
            parameter.PeripheralParameter = pp;
            return parameter;
        }
    }
}
