/*
 * Holds the connected HAL's clock settings and state as observable properties. The zone, sync-mode
 * and NTP setters send a one-field TimeConfig without waiting, then record the value locally,
 * raising a change only when it differs. GetTime, SetTime and DoNTPUpdate instead wait for the
 * HAL's answer and throw when it carries an exception. Offline, the adapter answers at once with
 * an empty envelope, so readings keep their last known values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elsalix.common.messages;
using Elsalix.common.messages.hostcontrol;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The clock of the connected HAL: its time, time zone, sync mode and NTP server. Settings are
    /// sent to the HAL through the configuration's adapter; what the HAL reports comes back through
    /// the receive calls Host makes.
    /// </summary>
    public class HostClock : ObservableObject
    {
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "HostClock";

        private readonly ConfigManager _configMgr;
        /// <summary>
        /// Filled on first read of HostTimeZones; receiveHostTimeZone may append names the HAL
        /// reports that are not in it.
        /// </summary>
        private List<HostTimeZone> _hostTimeZones;
        /// <summary>
        /// Null until a zone is set or received, and setHostTimeZone treats null as a change.
        /// </summary>
        private HostTimeZone _hostTimeZone = null;
        private SyncType _clockSyncMode = SyncType.Unknown;
        private string _ntpServer = "";
        /// <summary>
        /// MinValue until the HAL reports a time or SetTime records one; GetTime returns it when
        /// the answer has none.
        /// </summary>
        private DateTime _hostTime = DateTime.MinValue;
        private TimeStatus.State _clockStatus = TimeStatus.State.Unknown;
        private DateTime _clockStatusTimestamp = DateTime.MinValue;

        internal HostClock(ConfigManager configMgr)
            : base(true)
        {
            _configMgr = configMgr;
        }

        #region Properties

        /// <summary>
        /// The zones the HAL can be set to (this machine's).
        /// </summary>
        public List<HostTimeZone> HostTimeZones
        {
            get
            {
                if (_hostTimeZones == null)
                    _hostTimeZones = HostTimeZone.GetSystemTimeZones();
                return _hostTimeZones;
            }
        }

        public HostTimeZone HostTimeZone
        {
            get { return _hostTimeZone; }
            // value must not be null, since its Name is read before sending; the local zone is
            // updated right after the send, whether or not the HAL accepts it.
            set
            {
                TimeConfig timeConfig = new TimeConfig();
                timeConfig.zone = new TimeZoneConfig();
                timeConfig.zone.timeZone = value.Name;
                sendTimeConfig(timeConfig);
                setHostTimeZone(value);
            }
        }

        public SyncType ClockSyncMode
        {
            get { return _clockSyncMode; }
            set
            {
                TimeConfig timeConfig = new TimeConfig();
                // The enum's numeric value is sent as the mode, and receiveClockSyncMode casts it
                // back the same way.
                timeConfig.mode = (uint)value;
                sendTimeConfig(timeConfig);
                receiveClockSyncMode((uint)value);
            }
        }

        public string NTPServer
        {
            get { return _ntpServer; }
            set
            {
                TimeConfig timeConfig = new TimeConfig();
                timeConfig.ntpServer = value;
                sendTimeConfig(timeConfig);
                receiveNTPServer(value);
            }
        }

        public TimeStatus.State ClockStatus
        {
            get { return _clockStatus; }
        }

        public DateTime ClockStatusTimestamp
        {
            get { return _clockStatusTimestamp; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the HAL's time; offline, the time last reported.
        /// </summary>
        public DateTime GetTime()
        {
            // With no HAL, the answer has no hostControlMessage, so _hostTime is returned
            // unchanged.
            Envelope answer = send(Envelope.Command.get, HostControlMessage.MessageType.ClockTime, null);
            if (answer.hostControlMessage != null && answer.hostControlMessage.timeSpecified)
                receiveHostTime(answer.hostControlMessage.time);
            return _hostTime;
        }

        public void SetTime(DateTime time)
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", time.ToString("s"));
            // Seconds since 1970-01-01, with any fraction dropped by the cast: 1970-01-02
            // 00:00:30.7 gives 86430.
            send(Envelope.Command.set, HostControlMessage.MessageType.ClockTime,
                m => m.time = (ulong)(time - Event.getDateTime(0)).TotalSeconds);
            // Reached only when send returns, so a refused or unanswered request leaves the old
            // time in place.
            _hostTime = time;
        }

        /// <summary>
        /// Has the HAL set its clock from its NTP server now.
        /// </summary>
        public void DoNTPUpdate()
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", _ntpServer);
            Envelope answer = send(Envelope.Command.set, HostControlMessage.MessageType.NTPUpdate, null);
            // What the HAL reports back goes to Host's handler for unasked messages, so it is
            // applied the same way; the offline answer carries none.
            if (answer.hostControlMessage != null)
                _configMgr.Host.receiveAsyncHostControlMessage(answer.hostControlMessage);
        }

        #endregion

        #region ReceiveMethods

        internal void receiveClockStatus(TimeStatus.State state)
        {
            // The receive methods raise a change only when the value differs, except
            // receiveHostTime, which raises on every report.
            if (_clockStatus != state)
            {
                _clockStatus = state;
                RaisePropertyChanged("ClockStatus", false);
            }
        }

        internal void receiveHostTime(ulong time)
        {
            // A stamp of 3600 gives 1970-01-01 01:00:00.
            _hostTime = Event.getDateTime(time);
            RaisePropertyChanged("HostTime", false);
        }

        internal void receiveClockStatusTimestamp(ulong timeStamp)
        {
            DateTime timestamp = Event.getDateTime(timeStamp);
            if (_clockStatusTimestamp != timestamp)
            {
                _clockStatusTimestamp = timestamp;
                RaisePropertyChanged("ClockStatusTimestamp", false);
            }
        }

        internal void receiveClockSyncMode(uint mode)
        {
            if (_clockSyncMode != (SyncType)mode)
            {
                _clockSyncMode = (SyncType)mode;
                RaisePropertyChanged("ClockSyncMode", false);
            }
        }

        internal void receiveNTPServer(string ntpServer)
        {
            if (_ntpServer != ntpServer)
            {
                _ntpServer = ntpServer;
                RaisePropertyChanged("NTPServer", false);
            }
        }

        /// <summary>
        /// A zone this machine does not know is kept as Unspecified, and listed with the others.
        /// </summary>
        internal void receiveHostTimeZone(string timeZone)
        {
            HostTimeZone zone = HostTimeZones.FirstOrDefault(z => z.Name == timeZone);
            if (zone == null)
            {
                // Zero offset; adding it to the list lets a later report of the same name find
                // this entry instead of creating another.
                zone = new HostTimeZone(timeZone, TimeSpan.Zero, true);
                HostTimeZones.Add(zone);
            }
            setHostTimeZone(zone);
        }

        #endregion

        private void setHostTimeZone(HostTimeZone zone)
        {
            // Compared by Name, not by instance, so a different object with the same name neither
            // replaces the current one nor raises a change.
            if (_hostTimeZone == null || _hostTimeZone.Name != zone.Name)
            {
                _hostTimeZone = zone;
                RaisePropertyChanged("HostTimeZone", false);
            }
        }

        private void sendTimeConfig(TimeConfig timeConfig)
        {
            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.HostControl;
            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.DeviceSetup;
            env.hostControlMessage.deviceSetup = new DeviceSetup();
            env.hostControlMessage.deviceSetup.timeConfig = timeConfig;
            // Does not wait for an answer; while SuppressMessages is set nothing is sent, and with
            // no HAL connected the envelope is only logged and kept as LastSent.
            _configMgr.adapter.SendMessage(env);
        }

        // Sends and waits for the answer; an answer with an exception is thrown.
        private Envelope send(Envelope.Command command, HostControlMessage.MessageType messageType, Action<HostControlMessage> fill)
        {
            Envelope env = new Envelope();
            env.command = command;
            env.messageType = Envelope.MessageType.HostControl;
            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = messageType;
            if (fill != null)
                fill(env.hostControlMessage);
            // throwOnException is true, so an answer with an exceptionMessage becomes an
            // ElsalixException; no answer within SynchTimeout also throws.
            return _configMgr.adapter.SendSynchMsg(env, true, RemoteAdapter.SynchTimeout);
        }
    }
}
