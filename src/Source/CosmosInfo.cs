namespace Game
{
    // Summary of one saved cosmos (.cms file) for the list of cosmoses in the menu
    public readonly struct CosmosInfo
    {
        public string PrettyName { get; }
        public string Version { get; }
        public string PrettyDate { get; }
        public long UnixTimestamp { get; }
        public bool Doggos { get; }

        public CosmosInfo(string prettyName, string version, string prettyDate, long unixTimestamp, bool doggos)
        {
            PrettyName = prettyName;
            Version = version;
            PrettyDate = prettyDate;
            UnixTimestamp = unixTimestamp;
            Doggos = doggos;
        }
    }
}
