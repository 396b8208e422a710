// Stand-in for NChardet, the charset detector library: hands on to the UTF.Unknown package.
using System.IO;
using System.Text;
using UtfUnknown;

namespace NChardet
{
    /// <summary>
    /// Keeps the bytes fed by DoIt; DataEnd detects their charset and notifies the observer with
    /// a name that Encoding.GetEncoding accepts ("gb18030", "big5", "shift_jis", "utf-8"...).
    /// Nothing is notified when nothing was fed or nothing was detected.
    /// </summary>
    public class Detector
    {
        private ICharsetDetectionObserver observer;
        private readonly MemoryStream data = new MemoryStream();

        static Detector()
        {
            // Legacy code pages for Encoding.GetEncoding, as under Mono; repeating it is harmless.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public void Init(ICharsetDetectionObserver observer)
        {
            this.observer = observer;
        }

        /// <summary>
        /// True when the first len bytes are all 7-bit.
        /// </summary>
        public bool isAscii(byte[] buf, int len)
        {
            for (int i = 0; i < len; i++)
            {
                if (buf[i] >= 0x80)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the bytes for DataEnd. Returns whether detection is done, which it never is
        /// before DataEnd; dontFeedMe is ignored.
        /// </summary>
        public bool DoIt(byte[] buf, int len, bool dontFeedMe)
        {
            data.Write(buf, 0, len);
            return false;
        }

        public void DataEnd()
        {
            if (data.Length == 0 || observer == null)
                return;
            var detected = CharsetDetector.DetectFromBytes(data.GetBuffer(), 0, (int)data.Length).Detected;
            if (detected == null)
                return;
            observer.Notify(detected.Encoding != null ? detected.Encoding.WebName : detected.EncodingName);
        }
    }
}
