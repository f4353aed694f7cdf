namespace Vuforia
{
    /// <summary>
    /// The handler that the AR scene's cards carry: found, lost and markerfindFlag as the Alredex
    /// marker handler does them, plus the card's page number.
    /// </summary>
    public class DefaultTrackableEventHandler : Alredex_Marker_DefaultTrackableEventHandler
    {
        /// <summary>
        /// Set per card in the Inspector; the content scripts with the same number show for it.
        /// </summary>
        public int pageID;
    }
}
