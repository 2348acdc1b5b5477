// Stand-in for WinRT Windows.Devices.Bluetooth.GenericAttributeProfile: the stand-in phone's GATT
// service (Phone.cs) with its read characteristic (returns read.json) and write characteristic
// (appends each write as a line to written.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus
    {
        Success = 0
    }

    [Flags]
    public enum GattCharacteristicProperties
    {
        Read = 2,
        Write = 8
    }

    public enum GattWriteOption
    {
        WriteWithResponse = 0
    }

    public class GattDeviceServicesResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IReadOnlyList<GattDeviceService> Services { get; internal set; }
    }

    public class GattCharacteristicsResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; }
    }

    public class GattReadResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public Windows.Storage.Streams.Buffer Value { get; internal set; }
    }

    public class GattWriteResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public byte? ProtocolError { get; internal set; }
    }

    public class GattDeviceService : IDisposable
    {
        public Task<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid)
        {
            var characteristics = new List<GattCharacteristic>();

            if (characteristicUuid == StandInPhone.ReadUuid)
            {
                characteristics.Add(new GattCharacteristic { CharacteristicProperties = GattCharacteristicProperties.Read });
            }
            else if (characteristicUuid == StandInPhone.WriteUuid)
            {
                characteristics.Add(new GattCharacteristic { CharacteristicProperties = GattCharacteristicProperties.Write });
            }

            return Task.FromResult(new GattCharacteristicsResult { Status = GattCommunicationStatus.Success, Characteristics = characteristics });
        }

        public void Dispose()
        {
        }
    }

    public class GattCharacteristic
    {
        public GattCharacteristicProperties CharacteristicProperties { get; internal set; }

        /// <summary>
        /// cacheMode is ignored and CharacteristicProperties is never checked, so even a write-only
        /// characteristic returns the file's bytes. In WinRT, Uncached reads from the device and a
        /// characteristic without Read fails.
        /// </summary>
        public Task<GattReadResult> ReadValueAsync(BluetoothCacheMode cacheMode)
        {
            var value = new Windows.Storage.Streams.Buffer(File.ReadAllBytes(StandInPhone.ReadFile));
            return Task.FromResult(new GattReadResult { Status = GattCommunicationStatus.Success, Value = value });
        }

        /// <summary>
        /// writeOption is ignored and any characteristic accepts the write, read-only ones
        /// included, always reporting Success with no ProtocolError.
        /// </summary>
        public Task<GattWriteResult> WriteValueWithResultAsync(Windows.Storage.Streams.Buffer value, GattWriteOption writeOption)
        {
            File.AppendAllLines(StandInPhone.WrittenFile, new[] { Encoding.UTF8.GetString(value.Bytes) });
            return Task.FromResult(new GattWriteResult { Status = GattCommunicationStatus.Success });
        }
    }
}
