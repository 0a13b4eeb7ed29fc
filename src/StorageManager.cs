using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using SelbeNor.Interace;

/// <summary>
/// Speichert die Settings auf dem Storage Device und liest sie beim Start wieder ein. Das Device
/// kommt aus dem Device Selector des Guide.
/// </summary>
public class StorageManager : IStorageManager
{
    /// <summary>
    /// Name des Containers auf dem Device und der Datei darin.
    /// </summary>
    const string strContainer = "SelbeNor";
    const string strSettingsFile = "Settings.xml";

    IGlobalVariable iGlobalVariable;
    StorageDevice storageDevice;

    /// <summary>
    /// Registriert sich als IStorageManager; IGlobalVariable muss schon registriert sein, weil die
    /// gespeicherten Settings sofort angewendet werden.
    /// </summary>
    public StorageManager(Game game)
    {
        game.Services.AddService(typeof(IStorageManager), this);
        iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));

        Guide.BeginShowStorageDeviceSelector(new AsyncCallback(DeviceSelected), null);
    }

    void DeviceSelected(IAsyncResult result)
    {
        storageDevice = Guide.EndShowStorageDeviceSelector(result);
        LoadSetting();
    }

    /// <summary>
    /// Gespeicherte Settings einlesen und anwenden; ohne Device oder Datei bleiben die Vorgaben.
    /// </summary>
    void LoadSetting()
    {
        if (storageDevice == null || !storageDevice.IsConnected)
            return;

        using (StorageContainer container = storageDevice.OpenContainer(strContainer))
        {
            string strPath = Path.Combine(container.Path, strSettingsFile);
            if (!File.Exists(strPath))
                return;

            XmlSerializer s = new XmlSerializer(typeof(Settings));
            using (StreamReader r = new StreamReader(strPath))
            {
                iGlobalVariable.setSettings((Settings)s.Deserialize(r));
            }
        }
    }

    #region IStorageManager Members

    public void DoSaveSetting(Settings sg)
    {
        if (storageDevice == null || !storageDevice.IsConnected)
            return;

        using (StorageContainer container = storageDevice.OpenContainer(strContainer))
        {
            XmlSerializer s = new XmlSerializer(typeof(Settings));
            using (StreamWriter w = new StreamWriter(Path.Combine(container.Path, strSettingsFile)))
            {
                s.Serialize(w, sg);
            }
        }
    }

    /// <summary>
    /// iPlayer ist der PlayerIndex (0 == One); ist dort niemand angemeldet, kommt die Anmeldung.
    /// </summary>
    public void ForceUserToLogIn(int iPlayer)
    {
        if (Gamer.SignedInGamers[(PlayerIndex)iPlayer] == null && !Guide.IsVisible)
            Guide.ShowSignIn(1, false);
    }

    /// <summary>
    /// Der zweite Spieler verliert seinen Controller; Secondary liest wieder den Master Controller.
    /// </summary>
    public void KillPlayer2()
    {
        iGlobalVariable.GetGlobalVariable().SETSECONDARYCONTROLLE = false;
        iGlobalVariable.GetGlobalVariable().SECONDARYPLAYER = iGlobalVariable.GetGlobalVariable().MASTERPLAYER;
    }

    #endregion
}
