/*
 * Tracks when the video controller UI was last used and reports whether it has been idle long
 * enough to hide. Callers reach the shared instance through VideoControllerUIStateWrapper.
 */
using System;
using VRPlayer.Scenes;

namespace VRPlayer.MedaiPlayer
{
    public static class VideoControllerUIStateWrapper
    {
        public static VideoControllerUIInteractiveState Instance
        {
            get
            {
                return Singleton<VideoControllerUIInteractiveState>.Instance;
            }
        }
    }

    public class VideoControllerUIInteractiveState : Singleton<VideoControllerUIInteractiveState>
    {
        const float DEACTIVATE_CONTROLLER_UI_SECONDS = 5f;
        System.DateTime m_LastInteractiveTime = System.DateTime.Now;

        public void ActivateUIInteractive()
        {
            m_LastInteractiveTime = System.DateTime.Now;
        }

        public bool ShouldDeactivateControllerUI()
        {
            // With the last interaction at time t, the check is false before t + 5 s and true from
            // t + 5 s on, because the comparison is inclusive.
            if ((System.DateTime.Now - m_LastInteractiveTime).TotalSeconds >= DEACTIVATE_CONTROLLER_UI_SECONDS)
            {
                return true;
            }
            return false;
        }
    }
}
