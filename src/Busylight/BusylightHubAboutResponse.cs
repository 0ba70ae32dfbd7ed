/*
 * Plain property holder for a program name, a version, a list of data sources and two support
 * flags.
 */
namespace Busylight
{
    class BusylightHubAboutResponse
    {
        /// <summary>
        /// Both support flags start false unless something sets them.
        /// </summary>
        public bool WebSocketSupported { get; set; } = false;
        public bool PrioritiesSupported { get; set; } = false;
        public string programname { get; set; }
        public string version { get; set; }

        public string[] datasources { get; set; }
    }
}
