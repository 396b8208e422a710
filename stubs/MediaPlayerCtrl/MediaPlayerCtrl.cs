// Stand-in for the video plugin MediaPlayerCtrl (a decoder and renderer, not rebuilt): a state
// machine NOT_READY -> READY (OnReady) -> PLAYING (OnVideoFirstFrameReady) -> END (OnEnd), whose
// clock advances with Time.deltaTime while playing. It decodes nothing. duration, size, tracks and
// the info code are public fields that the example or a test sets. It is compiled into the game's
// assembly, as the plugin's script is in Unity, because it hands out the game's TrackItem.
using System.Collections.Generic;
using UnityEngine;
using VRPlayer.DataModels;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY = 0,
        READY = 1,
        END = 2,
        PLAYING = 3,
        PAUSED = 4,
        STOPPED = 5,
        ERROR = 6
    }

    public delegate void VideoReady();
    public delegate void VideoEnd();
    public delegate void VideoError(int errorCode, int errorCodeExtra);
    public delegate void VideoFirstFrameReady();

    public VideoReady OnReady;
    public VideoEnd OnEnd;
    public VideoError OnVideoError;
    public VideoFirstFrameReady OnVideoFirstFrameReady;

    /// <summary>Length of the loaded video in milliseconds.</summary>
    public int duration = 60000;
    public int videoWidth = 1920;
    public int videoHeight = 1080;
    public List<TrackItem> tracks = new List<TrackItem>();
    /// <summary>The player's info code: 701 a rebuffer starts, 702 it ends; 0 none.</summary>
    public int videoInfo;

    /// <summary>What the game asked for, for the example and the tests.</summary>
    public string loadedPath;
    public float volume = 1;

    private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    private float position;
    private int framesInState;
    private bool playRequested;
    private int selectedTrack;
    private readonly Texture2D texture = new Texture2D(2, 2);

    void Update()
    {
        framesInState++;
        if (state == MEDIAPLAYER_STATE.NOT_READY && loadedPath != null && framesInState > 1)
        {
            SetState(MEDIAPLAYER_STATE.READY);
            if (OnReady != null)
            {
                OnReady();
            }
        }
        else if (state == MEDIAPLAYER_STATE.READY && playRequested && framesInState > 1)
        {
            SetState(MEDIAPLAYER_STATE.PLAYING);
            if (OnVideoFirstFrameReady != null)
            {
                OnVideoFirstFrameReady();
            }
        }
        else if (state == MEDIAPLAYER_STATE.PLAYING)
        {
            position += Time.deltaTime * 1000;
            if (position >= duration)
            {
                position = duration;
                SetState(MEDIAPLAYER_STATE.END);
                if (OnEnd != null)
                {
                    OnEnd();
                }
            }
        }
    }

    private void SetState(MEDIAPLAYER_STATE newState)
    {
        state = newState;
        framesInState = 0;
    }

    public void Load(string path)
    {
        loadedPath = path;
        position = 0;
        playRequested = true;
        SetState(MEDIAPLAYER_STATE.NOT_READY);
    }

    public void Play()
    {
        playRequested = true;
        if (state == MEDIAPLAYER_STATE.PAUSED || state == MEDIAPLAYER_STATE.END || state == MEDIAPLAYER_STATE.STOPPED)
        {
            if (state == MEDIAPLAYER_STATE.END)
            {
                position = 0;
            }
            SetState(MEDIAPLAYER_STATE.PLAYING);
        }
    }

    public void Pause()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING)
        {
            SetState(MEDIAPLAYER_STATE.PAUSED);
        }
    }

    public void Stop()
    {
        if (state != MEDIAPLAYER_STATE.NOT_READY)
        {
            SetState(MEDIAPLAYER_STATE.STOPPED);
        }
        position = 0;
    }

    public void UnLoad()
    {
        loadedPath = null;
        position = 0;
        playRequested = false;
        SetState(MEDIAPLAYER_STATE.NOT_READY);
    }

    public void SeekTo(int iSeek)
    {
        if (state != MEDIAPLAYER_STATE.NOT_READY)
        {
            position = Mathf.Clamp(iSeek, 0, duration);
        }
    }

    public void SetVolume(float fVolume)
    {
        volume = fVolume;
    }

    public int GetSeekPosition()
    {
        return (int)position;
    }

    public int GetCurrentPosition()
    {
        return (int)position;
    }

    public int GetDuration()
    {
        return state == MEDIAPLAYER_STATE.NOT_READY ? 0 : duration;
    }

    public int GetVideoWidth()
    {
        return videoWidth;
    }

    public int GetVideoHeight()
    {
        return videoHeight;
    }

    public int GetVideoInfo()
    {
        return videoInfo;
    }

    public Texture2D GetVideoTexture()
    {
        return texture;
    }

    public MEDIAPLAYER_STATE GetCurrentState()
    {
        return state;
    }

    public TrackItem[] getAudioTrackInfo()
    {
        return tracks.ToArray();
    }

    public int getAudioSelectedTrack()
    {
        return selectedTrack;
    }

    public void selectTrack(int stream)
    {
        selectedTrack = stream;
    }
}
