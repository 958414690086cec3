namespace LLTHART
{
    public sealed partial class Observe
    {
        /// <summary>
        /// The tank settings a row of the observe list is given. The level transmitter observes
        /// no tank, so the structure holds nothing.
        /// </summary>
        internal struct ObserveTankStruct
        {
        }
    }
}
