/*
 * Keeps a running display of the connected host clock's date and time, and lets the user change
 * its time zone, sync mode, NTP server and manual time, writing each change back to the injected
 * HostClock. The displayed time is extrapolated locally: one timer adds a second every second,
 * another re-reads the clock every five minutes, and a one-shot timer re-reads it 15 s after any
 * change that alters the clock. These timers exist only while the Event Manager window or the
 * Adjust Date/Time window is reported open through the two Set…WindowOpen methods. A
 * PropertyObserver carries model changes to the time zone and NTP server back into the bound
 * properties.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Threading;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class AdjustHALDateTimeProperty_VM : BaseProperty_VM
    {
        /// <summary>
        /// setupTimeZones must run before the time zone properties are used, because it builds the
        /// list that CurrentTimeZoneIndex indexes into. The flags are still false here, so
        /// setupHALClockTimers creates no timers until a window is reported open.
        /// </summary>
        public AdjustHALDateTimeProperty_VM(HostClock hostClock) : base(WINDOW_OWNER.HARDWARE, WINDOW_FAMILY.DEFAULT)
        {
            _hostClock = hostClock;

            setupTimeZones();
            setManualDateTime_FromModel();
            updateCurrentHostTimeZone(_hostClock.HostTimeZone);

            // Both setters compare with the model before writing, so loading the model's own
            // values here does not write them back.
            SyncModeIndex = convertSyncMode_ModelToUI(_hostClock.ClockSyncMode);
            NTPServer = _hostClock.NTPServer;

            _observerHostClock = new PropertyObserver<HostClock>(_hostClock)
                .RegisterHandler(n => n.HostTimeZone, n => updateCurrentHostTimeZone(n.HostTimeZone))
                .RegisterHandler(n => n.NTPServer, n => NTPServer = n.NTPServer);

            setupHALClockTimers();

            HelpTopicID = 1509;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, so the UI-bound properties are
        /// updated through the dispatcher rather than directly.
        /// </summary>
        private void Timer_UpdateDisplayTime(object sender, ElapsedEventArgs e)
        {
            // Advances the local copy by one tick instead of querying the clock each second; drift
            // is corrected by the five-minute and one-shot re-reads.
            _HALTime += TimeSpan.FromSeconds(INTERVAL_IN_SECONDS);

            setDisplayDateAndTime_Async(_HALTime);
        }

        /// <summary>
        /// One-shot re-read: it stops itself after firing, so it fires once each time a change
        /// starts it.
        /// </summary>
        private void Timer_SetHALTime(object sender, ElapsedEventArgs e)
        {
            _HALTime = _hostClock.GetTime();

            _timerSetHALTime.Stop();
        }

        private void Timer_UpdateHALTime(object sender, ElapsedEventArgs e)
        {
            _HALTime = _hostClock.GetTime();
        }
        public DateTime CurrentHALDateTime
        {
            get { return _currentHALDateTime; }
            set { _currentHALDateTime = value; RaisePropertyChanged("CurrentHALDateTime"); }
        }
        public String CurrentDate
        {
            get { return _currentDate; }
            set { _currentDate = value; RaisePropertyChanged("CurrentDate"); }
        }
        public String CurrentTime
        {
            get { return _currentTime; }
            set { _currentTime = value; RaisePropertyChanged("CurrentTime"); }
        }
        public String CurrentTimeZone
        {
            get { return _currentTimeZone; }
            set { _currentTimeZone = value; RaisePropertyChanged("CurrentTimeZone"); }
        }        
        public int CurrentTimeZoneIndex
        {
            get { return _currentTimeZoneIndex; }
            set
            {
                _currentTimeZoneIndex = value;
                RaisePropertyChanged("CurrentTimeZoneIndex");

                // Names are compared so that setting the index to the zone the model already has
                // (as setupTimeZones and a bound UI refresh do) causes no write to the clock.
                if (_hostClock.HostTimeZone.Name != _sortedHostTimeZones[_currentTimeZoneIndex].Name)
                {
                    // TZ has changed, update HostClock and M3020, and restart Set timer to resync after M3020 has changed
                    _hostClock.HostTimeZone = _sortedHostTimeZones[_currentTimeZoneIndex];
                    // The clock's time changes once the new zone is applied, so _HALTime is
                    // re-read 15 s later.
                    _timerSetHALTime.Start();
                }
            }
        }
        public ObservableCollection<String> TimeZones { get; set; }
        public int SyncModeIndex
        {
            get { return _syncModeIndex; }
            set
            {
                _syncModeIndex = value;
                RaisePropertyChanged("SyncModeIndex");

                // The model is written only when the UI index maps to a different SyncType than
                // the current one.
                if (_syncModeIndex != convertSyncMode_ModelToUI(_hostClock.ClockSyncMode))
                {
                    // Sync Mode has changed, update HostClock
                    _hostClock.ClockSyncMode = convertSyncMode_UIToModel(_syncModeIndex);
                }
            }
        }
        public DateTime ManualDateTime
        {
            get { return _manualDateTime; }
            set
            {
                // Raises PropertyChanged only on a real change; setManualDateTime_FromModel
                // bypasses this setter to force a refresh.
                if (_manualDateTime != value)
                {
                    _manualDateTime = value;
                    RaisePropertyChanged("ManualDateTime");
                }
            }
        }
        public String NTPServer
        {
            get { return _ntpServer; }
            // The observer also assigns this property when the model's server changes; the
            // comparison then finds them equal, so the value is not written back to the model.
            set
            {
                _ntpServer = value;

                if (String.Compare(_ntpServer, _hostClock.NTPServer) != 0)
                {
                    _hostClock.NTPServer = _ntpServer;
                }

                RaisePropertyChanged("NTPServer");
            }
        }
        #region Logic
        /// <summary>
        /// Callers report window state here; timers run while at least one of the two windows is
        /// open.
        /// </summary>
        public void SetEventManagerWindowOpen(bool isEventManagerWindowOpen)
        {
            _isEventManagerWindowOpen = isEventManagerWindowOpen;
            setupHALClockTimers();
        }
        public void SetAdjustDateTimeWindowOpen(bool isAdjustDateTimeWindowOpen)
        {
            _isAdjustDateTimeWindowOpen = isAdjustDateTimeWindowOpen;
            // Opening the adjust window reloads the manual time from the clock so the editor
            // starts at the current time.
            if (isAdjustDateTimeWindowOpen)
            {
                setManualDateTime_FromModel();
            }
            setupHALClockTimers();
        }
        public ICommand SetTime
        {
            get { return _setTimeCommand ?? (_setTimeCommand = new RelayCommand(doSetTime)); }
        }
        /// <summary>
        /// _HALTime is set straight away so the display jumps to the new time without waiting for
        /// the clock to be re-read.
        /// </summary>
        private void doSetTime()
        {
            try
            {
                _hostClock.SetTime(_manualDateTime);
                _HALTime = _manualDateTime;
                _timerSetHALTime.Start();   // re-sync when time zone changes
            }
            catch (Exception e)
            {
                // We know that Set Time can throw if M3020 can't connect, but that is a failure at this time
                GH.Oops("Model", "HostClock", "SetTime", "", e, OOPS.Return);
            }
        }
        public ICommand UpdateTimeFromServer
        {
            get { return _updateTimeFromServerCommand ?? (_updateTimeFromServerCommand = new RelayCommand(doUpdateTimeFromServer, canUpdateTimeFromServer)); }
        }
        private void doUpdateTimeFromServer()
        {
            try
            {
                _hostClock.DoNTPUpdate();
                _timerSetHALTime.Start();   // re-sync when time zone changes
            }
            catch (Exception e)
            {
                // We expect an exception here if M3020 can't connect to the internet, but that is a failure at this point
                GH.Oops("Model", "HostClock", "DoNTPUpdate", "", e, OOPS.Return);
            }
        }
        /// <summary>
        /// The command is disabled while no NTP server is entered, whether null or empty.
        /// </summary>
        private bool canUpdateTimeFromServer()
        {
            return !String.IsNullOrEmpty(_ntpServer);
        }
        public ICommand ShowNetworkSettings
        {
            get { return _showNetworkSettingsCommand ?? (_showNetworkSettingsCommand = new RelayCommand(doShowNetworkSettings)); }
        }
        /// <summary>
        /// Opens the device property window for the configured host by sending the payload with the
        /// "Device Window" token.
        /// </summary>
        private void doShowNetworkSettings()
        {
            // The network settings of the connected HAL, as the main window's menu opens them.
            MessagingPayload payload = new MessagingPayload { DataContext = new HALProperty_VM(VMLocator.ConfigurationStatic.ConfigManager.Host) };
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, (object)"Device Window");
        }
        #endregion
        #region Helpers
        /// <summary>
        /// TimeZones is built in the same order as _sortedHostTimeZones, so one index addresses
        /// both lists. Example: sorted [A, B, U] with U unspecified gives index 2, Move(2, 0)
        /// yields [U, A, B]. If there is no unspecified zone, or it already sorts first, index
        /// stays 0 and nothing moves.
        /// </summary>
        private void setupTimeZones()
        {
            // Sort the list of time zones to the current order (local PC list order differs)
            _sortedHostTimeZones = new ObservableCollection<HostTimeZone>(_hostClock.HostTimeZones.OrderBy(timeZone => timeZone.Name));

            // Unspecified time zone has special value and always appears first in M3020
            int index = 0;
            foreach (HostTimeZone timeZone in _sortedHostTimeZones)
            {
                if (timeZone.Unspecified == true)
                {
                    index = _sortedHostTimeZones.IndexOf(timeZone);
                    break;
                }
            }
            if (index != 0)
            {
                _sortedHostTimeZones.Move(index, 0);
            }

            TimeZones = new ObservableCollection<String>();
            foreach (HostTimeZone timeZone in _sortedHostTimeZones)
            {
                // The plain name is used (no unspecified formatting), so the lookup at the end of
                // this method matches these entries.
                TimeZones.Add(convertHostTimeZoneToDisplayName(timeZone, false));
            }
            if (_hostClock.HostTimeZone != null)
            {
                CurrentTimeZoneIndex = TimeZones.IndexOf(convertHostTimeZoneToDisplayName(_hostClock.HostTimeZone, false));
            }
        }
        private void setManualDateTime_FromModel()
        {
            // Assigns the field directly so PropertyChanged is raised even when the value has not
            // changed.
            _manualDateTime = _hostClock.GetTime();
            _HALTime = _manualDateTime; // use this as a little optimization to keep synced to UI when Event Manager need data

            RaisePropertyChanged("ManualDateTime");
        }
        /// <summary>
        /// Acts only when the wanted running state differs from the last applied one, so repeated
        /// calls with the same window state create no extra timers.
        /// </summary>
        private void setupHALClockTimers()
        {
            bool isHostClockTimerRunning = _isEventManagerWindowOpen || _isAdjustDateTimeWindowOpen;

            if (_isHostClockTimerRunning != isHostClockTimerRunning)
            {
                _isHostClockTimerRunning = isHostClockTimerRunning;

                if ( _isHostClockTimerRunning == true)
                {
                    // Initial conditions
                    _HALTime = _hostClock.GetTime();
                    // Called directly rather than through the dispatcher, since this runs on the
                    // caller's thread.
                    setDisplayDateAndTime(_HALTime);

                    // Exact display time
                    double displayInterval = INTERVAL_IN_SECONDS * 1000;    // ms
                    _timerDisplayTime = new System.Timers.Timer(displayInterval);
                    _timerDisplayTime.Elapsed += Timer_UpdateDisplayTime;
                    _timerDisplayTime.Start();

                    // Periodic re-sync
                    double syncIntervalFive = PERIODIC_SYNC_TIME_IN_SECONDS * 1000;    // ms
                    _timerHALTime = new System.Timers.Timer(syncIntervalFive);
                    _timerHALTime.Elapsed += Timer_UpdateHALTime;
                    _timerHALTime.Start();

                    // Very periodic check if time zone has changed
                    // The prior calling function should be setting this timer to re-sync when the M3020 update is effective
                    // This serves as a catch-all motif
                    double syncIntervalFifteen = displayInterval * 15;    // ms
                    _timerSetHALTime = new System.Timers.Timer(syncIntervalFifteen);
                    _timerSetHALTime.Elapsed += Timer_SetHALTime;
                }
                else
                {
                    // Only the display and five-minute timers are stopped and released; the
                    // one-shot timer is left as it is.
                    if (_timerDisplayTime != null)
                    {
                        _timerDisplayTime.Stop();
                        _timerDisplayTime = null;
                    }
                    if (_timerHALTime != null)
                    {
                        _timerHALTime.Stop();
                        _timerHALTime = null;
                    }
                }
            }
        }
        private void setDisplayDateAndTime(DateTime dateTime)
        {
            CurrentHALDateTime = dateTime;
            CurrentDate = DTUtil.GetDate_Full(dateTime);
            CurrentTime = DTUtil.GetTime_ToSeconds(dateTime);
        }
        /// <summary>
        /// Queues the update on the application's UI dispatcher at Normal priority and returns
        /// without waiting.
        /// </summary>
        private void setDisplayDateAndTime_Async(DateTime dateTime)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => { setDisplayDateAndTime(dateTime); }), DispatcherPriority.Normal);
        }
        /// <summary>
        /// Returns "" for a null zone. With checkForUnspecifiedValue true, an unspecified zone's
        /// name is wrapped in a localized format string for display; with false, the bare name is
        /// returned.
        /// </summary>
        private String convertHostTimeZoneToDisplayName(HostTimeZone hostTimeZone, bool checkForUnspecifiedValue)
        {
            String zoneName = "";
            if (hostTimeZone != null)
            {
                if (checkForUnspecifiedValue == true && hostTimeZone.Unspecified == true)
                {
                    zoneName = SH.Format(SH.Get("String.ProcPropWin.Event.AdjustHALDateTime.TimeZone.Unspecified"), hostTimeZone.Name);
                }
                else
                {
                    zoneName = hostTimeZone.Name;
                }
            }
            return zoneName;
        }
        private void updateCurrentHostTimeZone(HostTimeZone hostTimeZone)
        {
            CurrentTimeZone = convertHostTimeZoneToDisplayName(hostTimeZone, true);
        }
        /// <summary>
        /// Index 0 = Manual, 1 = Daily, 2 = StartUpDaily; any other SyncType maps to 0.
        /// </summary>
        private int convertSyncMode_ModelToUI(SyncType modelSyncType)
        {
            int index = 0;
            switch (modelSyncType)
            {
                case SyncType.Manual:
                    index = 0;
                    break;
                case SyncType.Daily:
                    index = 1;
                    break;
                case SyncType.StartUpDaily:
                    index = 2;
                    break;
            }
            return index;
        }
        /// <summary>
        /// Inverse of convertSyncMode_ModelToUI; an index outside 0–2 falls back to Manual.
        /// </summary>
        private SyncType convertSyncMode_UIToModel(int uiIndex)
        {
            SyncType modelSyncType = SyncType.Manual;
            switch (uiIndex)
            {
                case 0:
                    modelSyncType = SyncType.Manual;
                    break;
                case 1:
                    modelSyncType = SyncType.Daily;
                    break;
                case 2:
                    modelSyncType = SyncType.StartUpDaily;
                    break;
            }
            return modelSyncType;
        }
        #endregion
        #region Support
        /// <summary>
        /// Display tick length and the amount added to _HALTime on each tick.
        /// </summary>
        private const double INTERVAL_IN_SECONDS = 1;
        private const double PERIODIC_SYNC_TIME_IN_SECONDS = 300;
        private HostClock _hostClock;
        private readonly PropertyObserver<HostClock> _observerHostClock;
        private ObservableCollection<HostTimeZone> _sortedHostTimeZones;
        private Boolean _isEventManagerWindowOpen;
        private Boolean _isAdjustDateTimeWindowOpen;
        private Boolean _isHostClockTimerRunning;
        private Timer _timerDisplayTime;
        private Timer _timerSetHALTime;
        private Timer _timerHALTime;
        /// <summary>
        /// Locally extrapolated clock time, written by timer callbacks on pool threads and by
        /// UI-thread code.
        /// </summary>
        private DateTime _HALTime;
        private DateTime _currentHALDateTime;
        private String _currentDate;
        private String _currentTime;
        private String _currentTimeZone;
        private int _currentTimeZoneIndex;
        private int _syncModeIndex;
        private DateTime _manualDateTime;
        private String _ntpServer;
        private RelayCommand _setTimeCommand;
        private RelayCommand _updateTimeFromServerCommand;
        private RelayCommand _showNetworkSettingsCommand;
        #endregion
    }
}
