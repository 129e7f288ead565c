// Stand-in for the EasyStorage library (the XNA save-device helper), which no registry serves.
// A working replacement: the "device" is a folder on this machine, each container a folder in
// it and each file a real file. The folder is EasyStorageSettings.SaveFolder.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public delegate void FileAction(Stream stream);

    public enum Language
    {
        English
    }

    public enum SaveDeviceEventResponse
    {
        Nothing,
        Prompt,
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public static class EasyStorageSettings
    {
        /// <summary>
        /// Where the save device keeps its containers. Tests point it at a folder of their own.
        /// </summary>
        public static string SaveFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "GRID_XNA_INDIE");

        /// <summary>
        /// EasyStorage uses this to pick the language of its prompts; the folder device shows no
        /// prompts, so there is nothing to translate.
        /// </summary>
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, FileAction loadAction);
        void SaveAsync(string containerName, string fileName, FileAction saveAction);
    }

    /// <summary>
    /// A save device shared by every player. Selection happens in Update, after PromptForDevice,
    /// as with the real device selector.
    /// </summary>
    public class SharedSaveDevice : IGameComponent, IUpdateable, IAsyncSaveDevice
    {
        bool promptPending;
        string folder;

        public event EventHandler DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<EventArgs> EnabledChanged;
        public event EventHandler<EventArgs> UpdateOrderChanged;

        public bool Enabled { get { return true; } }
        public int UpdateOrder { get { return 0; } }

        public bool IsReady
        {
            get { return folder != null && Directory.Exists(folder); }
        }

        public void Initialize()
        {
        }

        public void PromptForDevice()
        {
            promptPending = true;
        }

        public void Update(GameTime gameTime)
        {
            if (folder != null && !Directory.Exists(folder))
            {
                folder = null;
                promptPending = Respond(DeviceDisconnected);
            }

            if (!promptPending)
                return;
            promptPending = false;

            try
            {
                folder = Directory.CreateDirectory(EasyStorageSettings.SaveFolder).FullName;
            }
            catch (Exception)
            {
                promptPending = Respond(DeviceSelectorCanceled);
                return;
            }

            if (DeviceSelected != null)
                DeviceSelected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises a cancel or disconnect event; true when the handler asks to prompt again.
        /// </summary>
        bool Respond(EventHandler<SaveDeviceEventArgs> handler)
        {
            var args = new SaveDeviceEventArgs { Response = SaveDeviceEventResponse.Prompt };
            if (handler != null)
                handler(this, args);
            return args.Response != SaveDeviceEventResponse.Nothing;
        }

        string PathOf(string containerName, string fileName)
        {
            if (!IsReady)
                throw new InvalidOperationException("No save device is selected.");
            return Path.Combine(folder, containerName, fileName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
                loadAction(stream);
        }

        /// <summary>
        /// Writes at once; the call returns when the file is on disk.
        /// </summary>
        public void SaveAsync(string containerName, string fileName, FileAction saveAction)
        {
            string path = PathOf(containerName, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                saveAction(stream);
        }
    }
}
