namespace VALSANO.GridMain
{
    /// <summary>A control the host's Edit menu can act on.</summary>
    public interface ISupportsEdit
    {
        bool CanCopy { get; }
        void Copy();
    }

    public delegate void UpdateEditMenuEventHandler(ISupportsEdit sender);
}
