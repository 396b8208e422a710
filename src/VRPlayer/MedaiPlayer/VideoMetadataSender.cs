/*
 * Queues play records of local videos and uploads them one at a time to a metadata server.
 * SendMetadata starts the polling coroutine on its first call and appends a job for each video
 * with a hash. PollAndSendMetadata walks the queue, waits for each upload, removes the job and
 * waits one second between passes. Each upload serializes the fields and the device ID to JSON,
 * signs them with a hex SHA-256 and encrypts them with Rijndael in CBC mode under a fresh IV. It
 * then posts data, IV and signature as a form, with at most two attempts.
 */
using System;
using System.Linq;

namespace VRPlayer.MedaiPlayer
{
	// Upload Video Metadata
    using System;
	using System.Collections;
	using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Text;
	using DataModels;
	using UnityEngine;
	using Utils;
    using Newtonsoft.Json;

    /// <summary>
    /// Static shortcut to the singleton's Instance.
    /// </summary>
    public static class VideoMetadataWrapper
    {
        public static VideoMetadataSender Instance
        {
            get { return Singleton<VideoMetadataSender>.Instance; }
        }
    }

	public class VideoMetadataSender : Singleton<VideoMetadataSender>
	{
        private static readonly string MetadataUploadUrl = Constants.ServerConfig.MetadataUploadServer + "/api/v1/upload-metadata/";

		/// <summary>
		/// First-in, first-out queue: SendMetadata appends and the coroutine removes, both on
		/// Unity's main thread.
		/// </summary>
		private LinkedList<SendJob> jobs = new LinkedList<SendJob>();
		private bool isCoroutineRunning = false;
		private bool isDestroyed = false;

		/// <summary>
		/// StartCoroutine runs the coroutine up to its first yield at once, so the flag is set
		/// before this call returns and later calls start no second loop. The loop starts even when
		/// the job is then rejected. Played seconds are cut toward zero, e.g. 12.9 becomes 12.
		/// </summary>
		public void SendMetadata(LocalVideoMedia video, double playedSeconds)
		{
            if (!this.isCoroutineRunning)
            {
                StartCoroutine(PollAndSendMetadata());
            }

            if (video == null || String.IsNullOrEmpty(video.HashValue))
            {
                return;
            }

            SendJob job = new SendJob();
            job.video = video;
            job.playedSeconds = (int)playedSeconds;

            jobs.AddLast(job);
		}

		private IEnumerator PollAndSendMetadata()
		{
			if (isCoroutineRunning)
			    yield break;
            
            isCoroutineRunning = true;
            yield return null;

			while (!isDestroyed)
			{
				var current = jobs.First;
				while (current != null)
				{
					// Next is saved before the yield because the node is removed after it. A job
					// appended while the last node uploads has no saved link and waits for the
					// next pass.
					var next = current.Next;
					yield return SendMetadataToServer(current.Value.video.HashValue,
						current.Value.video.FileSize,
						current.Value.video.Name,
						current.Value.video.RenderType,
						current.Value.video.Path,
						current.Value.playedSeconds);
						
						// Removed whether or not the upload succeeded; a failure is only logged.
						jobs.Remove(current);

                    current = next;
				}

				// wait more time after finish a request
				yield return new WaitForSeconds(1.0f);
			}
		}

	    private byte[] Pad(byte[] bytes)
	    {
            int pad = 16 - (bytes.Length % 16);
            var padded = new byte[bytes.Length + pad];

            for (int i = 0; i < bytes.Length; i++)
            {
                padded[i] = bytes[i];
            }
            for (int i = 0; i < pad; i++)
            {
                padded[bytes.Length + i] = (byte) pad;
            }
	        return padded;
	    }

	    /// <summary>
	    /// Two characters per byte, high nibble first, read as digits or lowercase a to f; an odd
	    /// last character is ignored. E.g. "1f": '1' gives 1, shifted to 0x10, and 'f' adds 15,
	    /// giving 0x1F.
	    /// </summary>
	    private byte[] HexToBytes(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                char high = hex[i*2];
                char low = hex[i*2 + 1];
              
                bytes[i] = (byte) (high <= '9' ? high - '0' : high - 'a' + 10);
                bytes[i] <<= 4;
                bytes[i] |= (byte) (low <= '9' ? low - '0' : low - 'a' + 10);
            }
            return bytes;
        }
    
        /// <summary>
        /// Lowercase, e.g. 0xA3 becomes "a3".
        /// </summary>
        private string BytesToHex(byte[] bytes)
        {
            char[] chars = new char[bytes.Length * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                int high = bytes[i] >> 4;
                int low = bytes[i] & 0xf;
                chars[i*2] = (char)(high <= 9 ? '0' + high : 'a' + high - 10);
                chars[i*2+1] =(char)( low <= 9 ? '0' + low : 'a' + low - 10);
            }
            return new string(chars);
        }

        private IEnumerator SendMetadataToServer(string hashV1, long size, string filename, string renderType, string path, int playedSeconds)
        {
            // Whole seconds since the Unix epoch in UTC.
            var t = (int) (DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            var json = new {
                size = size, 
                hash_v1 = hashV1, 
                render_type = renderType, 
                filename = filename, 
                path = path, 
                t = t,
                played_seconds = playedSeconds,
                device_id = SystemInfo.deviceUniqueIdentifier
            };
            string str = JsonConvert.SerializeObject(json);
            var bytes = Encoding.UTF8.GetBytes(str);
            // The signature covers the plaintext JSON bytes, not the ciphertext.
            var sha256 = new SHA256Managed();
            var hash = sha256.ComputeHash(bytes);
            var sign = BytesToHex(hash);

            var key = HexToBytes("REPLACE_ME_WITH_32_HEX_KEY_CHARS");
            var rm = new RijndaelManaged();
            byte[] encrypted;
            string iv;
            try
            {
                // The key size is set before IV is read; RijndaelManaged makes a random IV on
                // first access, and the form sends it as hex.
                rm.KeySize = 128;
                rm.Mode = CipherMode.CBC;
                rm.Padding = PaddingMode.PKCS7;
                iv = BytesToHex(rm.IV);

                ICryptoTransform encryptor = rm.CreateEncryptor(key, rm.IV);
                using (var msEncrypt = new System.IO.MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(bytes, 0, bytes.Length);
                    }
                    msEncrypt.Flush();
                    encrypted = msEncrypt.ToArray();
                }
            }
            finally
            {
                if (rm != null)
                    rm.Clear();
            }

            string data = Convert.ToBase64String(encrypted);
            var form = new WWWForm();
            form.AddField("data", data);
            form.AddField("iv", iv);
            form.AddField("sign", sign);

            bool hasNoError = false;
            WWW w = null;
            // Up to two posts; each WWW is disposed before it is replaced, and an empty error
            // means success.
            for (int i = 0; i < 2; i++)
            {
                if (w != null)
                    w.Dispose();
                w = new WWW(MetadataUploadUrl, form);
                yield return w;

                if (String.IsNullOrEmpty(w.error))
                {
                    hasNoError = true;
                    break;
                }
            };

            // Logs after both attempts fail, and reports to Crashlytics only while the local time
            // is before a fixed date in the code.
            if (!hasNoError)
            {
                DebugUtil.LogError("UploadMetadataError: " + (w == null ? "w is null" : w.error));
                if (System.DateTime.Now < new DateTime(2016, 8, 15))
                {
                    Fabric.Crashlytics.Crashlytics.RecordCustomException("UploadMetadataError", w == null ? "w is null" : w.error, String.Empty);
                }
            }
            if (w != null)
                w.Dispose();
        }

        /// <summary>
        /// Holds the video object itself, so its fields are read when the upload starts, not when
        /// the job is queued.
        /// </summary>
        private class SendJob
        {
            public LocalVideoMedia video;
            public int playedSeconds;
        }
	}
}
