/*
 * Event data that carries the response of a storage-device selector event.
 */
using System;

public class StorageDeviceEventArgs : System.EventArgs
{
    public StorageDeviceSelectorEventResponse EventResponse { get; set; }
}
