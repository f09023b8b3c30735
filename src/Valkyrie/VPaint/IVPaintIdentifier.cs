namespace Valkyrie.VPaint
{

    /// <summary>
    /// Any class can implement this class to allow Erase option based on Identity.
    /// </summary>
    public interface IVPaintIdentifier
    {
        /// <summary>
        /// The erase tool will remove vertex that match the identifier. 
        /// </summary>
        bool IsEqualTo(IVPaintIdentifier obj);
    }
}
