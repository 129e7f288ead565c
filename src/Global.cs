using EasyStorage;
using GRID_XNA_INDIE;
namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Shared names for the options save file and its container.
    /// </summary>
    public class Global
    {
        public static string fileName_options = "Pixel.sav";

        // the container for our saved data
        public static string containerName = "PixelSavedData";

        // The IAsyncSaveDevice instance that will be used to access the device we save
        // to.
        public static IAsyncSaveDevice SaveDevice;
    }
}
