/*
 * Event data that says whether to prompt for a storage device.
 */
using System;

public class StorageDevicePromptEventArgs : System.EventArgs
{
    public bool PromptForDevice { get; set; }
}
