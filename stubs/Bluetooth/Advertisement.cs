// Stand-in for WinRT Windows.Devices.Bluetooth.Advertisement: the watcher starts and stops; while
// it runs, the stand-in phone of Phone.cs (when near) advertises once a second, and each
// advertisement that passes the service UUID filter raises Received on a worker thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Windows.Devices.Bluetooth;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode
    {
        Active = 1
    }

    public class BluetoothLEAdvertisement
    {
        public IList<Guid> ServiceUuids { get; } = new List<Guid>();
    }

    public class BluetoothLEAdvertisementFilter
    {
        public BluetoothLEAdvertisement Advertisement { get; } = new BluetoothLEAdvertisement();
    }

    public class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; internal set; }
    }

    public class BluetoothLEAdvertisementWatcherStoppedEventArgs
    {
    }

    public class BluetoothLEAdvertisementWatcher
    {
        private Timer _timer;

        public BluetoothLEScanningMode ScanningMode { get; set; }
        public BluetoothLEAdvertisementFilter AdvertisementFilter { get; } = new BluetoothLEAdvertisementFilter();
        public BluetoothSignalStrengthFilter SignalStrengthFilter { get; } = new BluetoothSignalStrengthFilter();

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> Stopped;

        public void Start()
        {
            // Proximity and the UUID filter are checked only once, here. Unlike WinRT,
            // ScanningMode and SignalStrengthFilter are never read, so OutOfRangeTimeout never
            // stops reports.
            if (StandInPhone.IsNear && AdvertisementFilter.Advertisement.ServiceUuids.All(uuid => uuid == StandInPhone.ServiceUuid))
            {
                _timer = new Timer(state => Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs { BluetoothAddress = StandInPhone.Address }), null, 0, 1000);
            }
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
            Stopped?.Invoke(this, new BluetoothLEAdvertisementWatcherStoppedEventArgs());
        }
    }
}
