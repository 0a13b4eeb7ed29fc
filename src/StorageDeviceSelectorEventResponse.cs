/*
 * Three choices, None, Prompt and Force, with implicit values 0, 1 and 2.
 */
using Microsoft.Xna.Framework.GamerServices;

public enum StorageDeviceSelectorEventResponse
{
    None,

    Prompt,

    Force
}
