namespace Game
{
    internal static class WorldUtil
    {
        // Character frames (portraits) of the story's messengers, as passed to TransmissionUtil.Send:
        // the doggo frames start at 27, the catto frames at 0 (CrewUtil.GetRandomFrame/GetSpecies).
        public const byte CASPAR = 27;
        /// <summary>
        /// Zero is a real frame here, not an unset value.
        /// </summary>
        public const byte KIMIKO = 0;
    }
}
