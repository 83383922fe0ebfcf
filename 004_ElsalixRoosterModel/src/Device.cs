using System;
using System.Runtime.Serialization;

using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    [Serializable]
    public abstract class Device : ObservableRenamable, ISerializable
    {
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        protected ConfigManager _configMgr;

        internal Device(ConfigManager configMgr, DevicePort parentPort, uint model) : base(true)
        {
        }

        internal Device(ConfigManager configMgr, Elsalix.common.messages.model.Device deviceMessage) : base(true)
        {
        }

        internal Device(ConfigManager configMgr, Device deviceToCopy, bool deep) : base(true)
        {
        }

        internal Device(ConfigManager configMgr, DevicePort parentPort, Elsalix.common.messages.model.Device deviceMessage, bool paste) : base(true)
        {
        }

        protected Device(SerializationInfo info, StreamingContext context) : base(true)
        {
        }

        public override string Name
        {
            get { return null; }
            set { }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
