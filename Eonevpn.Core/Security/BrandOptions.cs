namespace Eonevpn.Core.Security
{
    /// <summary>
    /// Brand values the app hands in at start; the core library keeps no brand of its own.
    /// </summary>
    public class BrandOptions
    {
        public string AppName { get; set; }
        public string Entropy { get; set; }
        public string HomeURL { get; set; }
        public string ApiURL { get; set; }
        public string PipeName { get; set; }
        public string ConnectCommand { get; set; }
        public string DisConnectCommand { get; set; }
    }
}
