/*
 * PlayCtrl is a thin layer over MediaPlayerCtrl: most methods pass straight through, and
 * GetCurrentState translates the underlying state into its own PLAYER_STATE. Its four public
 * callback fields are copied onto the wrapped controller in Start and again every frame in Update,
 * so a handler assigned to PlayCtrl after startup reaches the player by the next frame. Start
 * throws when mediaPlayCtrl is unassigned, and every pass-through call assumes it is set. The file
 * also holds two small data holders: one for a device location string, and one that keeps the last
 * charset reported by an NChardet detector.
 */
using System;
using UnityEngine;
using VRPlayer.DataModels;
using NChardet;

namespace VRPlayer.MedaiPlayer
{
    public class PlayCtrl : MonoBehaviour
    {
        /// <summary>
        /// GetCurrentState never returns INIT_FAIL, INITIALIZING, SEEK_FRAME or BUFFERING, because
        /// none of those values has a branch there.
        /// </summary>
        public enum PLAYER_STATE
        {
            NOT_READY = 0,
            READY = 1,
            END = 2,
            PLAYING = 3,
            PAUSED = 4,
            STOPPED = 5,
            ERROR = 6,
            INIT_FAIL = 7,
            INITIALIZING = 8,
            SEEK_FRAME = 9,
            BUFFERING = 10
        }

        public MediaPlayerCtrl mediaPlayCtrl;
        /// <summary>
        /// Handlers placed in these fields are pushed to mediaPlayCtrl in Start and in every
        /// Update.
        /// </summary>
        public MediaPlayerCtrl.VideoReady OnReady;
        public MediaPlayerCtrl.VideoEnd OnEnd;
        public MediaPlayerCtrl.VideoError OnVideoError;
        public MediaPlayerCtrl.VideoFirstFrameReady OnVideoFirstFrameReady;

        void Start()
        {
            if (mediaPlayCtrl == null)
            {
                throw new MissingComponentException("MediaPlayerCtrl not attached!");
            }
            mediaPlayCtrl.OnReady = OnReady;
            mediaPlayCtrl.OnEnd = OnEnd;
            mediaPlayCtrl.OnVideoError = OnVideoError;
            mediaPlayCtrl.OnVideoFirstFrameReady = OnVideoFirstFrameReady;
        }

        public void SetVolume(float fVolume)
        {
            mediaPlayCtrl.SetVolume(fVolume);
        }

        public int GetSeekPosition()
        {
            return mediaPlayCtrl.GetSeekPosition();
        }

        public int GetDuration()
        {
            return mediaPlayCtrl.GetDuration();
        }

        public Texture2D GetVideoTexture()
        {
            return mediaPlayCtrl.GetVideoTexture();
        }

        public int GetVideoWidth()
        {
            return mediaPlayCtrl.GetVideoWidth();
        }

        public int GetVideoHeight()
        {
            return mediaPlayCtrl.GetVideoHeight();
        }

        public PLAYER_STATE GetCurrentState()
        {
            // Seven underlying states map by name. Any state not matched below falls back to
            // NOT_READY, so callers cannot tell it apart from a player that is simply not ready.
            MediaPlayerCtrl.MEDIAPLAYER_STATE state = mediaPlayCtrl.GetCurrentState();

            if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY)
            {
                return PLAYER_STATE.NOT_READY;
            }
            if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)
            {
                return PLAYER_STATE.READY;
            }
            else if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.END)
            {
                return PLAYER_STATE.END;
            }
            else if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
            {
                return PLAYER_STATE.PLAYING;
            }
            else if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
            {
                return PLAYER_STATE.PAUSED;
            }
            else if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED)
            {
                return PLAYER_STATE.STOPPED;
            }
            else if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR)
            {
                return PLAYER_STATE.ERROR;
            }

            return PLAYER_STATE.NOT_READY;
        }

        public int GetVideoInfo()
        {
            return mediaPlayCtrl.GetVideoInfo();
        }

        void Update()
        {
            // Reassigning every frame overwrites any handler set directly on mediaPlayCtrl, so
            // PlayCtrl's fields are the ones that take effect.
            mediaPlayCtrl.OnReady = OnReady;
            mediaPlayCtrl.OnEnd = OnEnd;
            mediaPlayCtrl.OnVideoError = OnVideoError;
            mediaPlayCtrl.OnVideoFirstFrameReady = OnVideoFirstFrameReady;
        }

        public void Load(string path)
        {
            mediaPlayCtrl.Load(path);
        }

        public void Play()
        {
            mediaPlayCtrl.Play();
        }

        public void SeekTo(int time)
        {
            mediaPlayCtrl.SeekTo(time);
        }

        public void Pause()
        {
            mediaPlayCtrl.Pause();
        }

        public void Stop()
        {
            mediaPlayCtrl.Stop();
        }

        public void UnLoad()
        {
            mediaPlayCtrl.UnLoad();
        }

        public TrackItem[] getAudioTrackInfo()
        {
            return mediaPlayCtrl.getAudioTrackInfo();
        }

        public int getAudioSelectedTrack()
        {
            return mediaPlayCtrl.getAudioSelectedTrack();
        }

        public int GetCurrentPosition()
        {
            return mediaPlayCtrl.GetCurrentPosition();
        }

        public void selectTrack(int stream)
        {
            mediaPlayCtrl.selectTrack(stream);
        }

        internal void Resume()
        {
            // Resuming uses the same Play call that starts playback.
            this.mediaPlayCtrl.Play();
        }
    }

    /// <summary>
    /// Holds only a Location string, and the constructor sets nothing.
    /// </summary>
    public class SsdpDevice
    {
        public string Location { get; set; }

        public SsdpDevice()
        {
        }
    }

    /// <summary>
    /// Charset stays null until Notify is called, and after that holds the most recent value the
    /// detector reported.
    /// </summary>
    public class CharsetDetectionObserver : ICharsetDetectionObserver
    {
        public string Charset;

        public CharsetDetectionObserver()
        {
        }

        public void Notify(String charset)
        {
            this.Charset = charset;
        }
    }

}
