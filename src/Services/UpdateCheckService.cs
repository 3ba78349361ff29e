using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using Eveditor.Model;
using GalaSoft.MvvmLight.Messaging;

namespace Eveditor.Services
{
    /// <summary>
    /// Downloads the update document at the UpdateUrl setting and sends what it says, or null when
    /// it cannot be had, as a NotificationMessage on the token it was created with.
    /// </summary>
    public class UpdateCheckService : IUpdateCheckService
    {
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(UpdateInfo));

        readonly string token;
        readonly Messenger messenger;

        public UpdateCheckService(string token, Messenger messenger)
        {
            this.token = token;
            this.messenger = messenger;
        }

        public void Run()
        {
            messenger.Send(new NotificationMessage<UpdateInfo>(GetUpdateInfo(), token), token);
        }

        static UpdateInfo GetUpdateInfo()
        {
            try
            {
                using (var client = new WebClient())
                using (var reader = new StringReader(client.DownloadString(Properties.Settings.Default.UpdateUrl)))
                {
                    return (UpdateInfo)Serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
