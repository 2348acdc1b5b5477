// Stand-in for WinRT Windows.Devices.Bluetooth (a Bluetooth LE device this machine lacks): an
// adapter is always present; the only device is the stand-in phone of Phone.cs, when it is near.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothConnectionStatus
    {
        Connected = 1
    }

    public enum BluetoothCacheMode
    {
        Uncached = 1
    }

    public class BluetoothAdapter
    {
        public static Task<BluetoothAdapter> GetDefaultAsync()
        {
            return Task.FromResult(new BluetoothAdapter());
        }
    }

    public class BluetoothSignalStrengthFilter
    {
        public TimeSpan? OutOfRangeTimeout { get; set; }
    }

    public class BluetoothLEDevice : IDisposable
    {
        public ulong BluetoothAddress => StandInPhone.Address;
        public string DeviceId => $"BluetoothLE#BluetoothLE{StandInPhone.Address:x12}";
        /// <summary>
        /// Always Connected here, whereas WinRT reports Disconnected when the link is down.
        /// </summary>
        public BluetoothConnectionStatus ConnectionStatus => BluetoothConnectionStatus.Connected;

        public static Task<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            return Task.FromResult(StandInPhone.IsNear && bluetoothAddress == StandInPhone.Address ? new BluetoothLEDevice() : null);
        }

        public Task<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid)
        {
            var services = new List<GattDeviceService>();

            if (serviceUuid == StandInPhone.ServiceUuid)
            {
                services.Add(new GattDeviceService());
            }

            return Task.FromResult(new GattDeviceServicesResult { Status = GattCommunicationStatus.Success, Services = services });
        }

        /// <summary>
        /// Releases nothing, while the WinRT device closes its connection on Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
