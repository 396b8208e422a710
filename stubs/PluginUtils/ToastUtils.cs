// Stand-in for the native Android bridge (PluginUtils): toasts, written to the console.
using System;

namespace PluginUtils
{
    public class ToastUtils
    {
        public static readonly ToastUtils Instance = new ToastUtils();

        /// <summary>
        /// The text of the last toast shown, null before any; tests read it and may clear it.
        /// </summary>
        public string LastToast { get; set; }

        public void ShowToast(string text)
        {
            LastToast = text;
            Console.WriteLine("Toast: " + text);
        }
    }
}
