/*
 * Records the time of the last interaction and reports idleness after six seconds, through a
 * shared instance that VideoExtendUIStateWrapper exposes.
 */
using System;
using VRPlayer.Scenes;

namespace VRPlayer.MedaiPlayer
{
    public static class VideoExtendUIStateWrapper
    {
        public static VideoExtendUIInteractiveState Instance
        {
            get
            {
                return Singleton<VideoExtendUIInteractiveState>.Instance;
            }
        }
    }

    public class VideoExtendUIInteractiveState : Singleton<VideoExtendUIInteractiveState>
    {
        const float DEACTIVATE_CONTROLLER_UI_SECONDS = 6f;
        /// <summary>
        /// The value starts at construction time, so a fresh instance reports false for its first
        /// six seconds.
        /// </summary>
        System.DateTime m_LastInteractiveTime = System.DateTime.Now;

        public void ActivateUIInteractive()
        {
            m_LastInteractiveTime = System.DateTime.Now;
        }

        public bool ShouldDeactivateControllerUI()
        {
            // For example, the check returns false 5.9 s after the last interaction and true at
            // exactly 6 s.
            if ((System.DateTime.Now - m_LastInteractiveTime).TotalSeconds >= DEACTIVATE_CONTROLLER_UI_SECONDS)
            {
                return true;
            }
            return false;
        }
    }
}
