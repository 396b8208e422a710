// Stand-in for NChardet, the charset detector library: the observer that Detector tells.
namespace NChardet
{
    public interface ICharsetDetectionObserver
    {
        void Notify(string charset);
    }
}
