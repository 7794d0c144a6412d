/*
 * Nests the status enum stored in LinkInfo.Status.
 */
namespace Megaget
{
    public class Protocol{
        public enum LinkStatus
        {
            /// <summary>
            /// LinkInfo's constructor starts every new link at this value.
            /// </summary>
            NOTCHECKED,
            AVAILABLE,
            NOTAVAILABLE,
            NOTCHECKABLE,
            ADDED
        }                
    }
}
