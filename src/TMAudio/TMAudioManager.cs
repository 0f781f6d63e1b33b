/*
 * Records sound requests without playing anything. The state lives in the one shared instance: the
 * playing-name list, the last request, and the background, ambience and NPC voice names. Muting is
 * held in TMAudioMixer, and PlaySound checks it before recording anything. Each Play/Stop pair
 * sets or clears its own field, and no pair touches another pair's state.
 */
using System.Collections.Generic;

namespace TMAudio
{
    /// <summary>
    /// 音效管理. No sound is played here: each request is kept (what plays now, the background
    /// music, the ambience, the NPC voice) so the game's state of sound can be read back.
    /// </summary>
    public class TMAudioManager
    {
        /// <summary>
        /// Created on the first read of Instance and never replaced, so every caller sees the same
        /// recorded state.
        /// </summary>
        private static TMAudioManager m_Instance = null;

        private TMAudioMixer m_AudioMixer = new TMAudioMixer();
        /// <summary>
        /// Holds each name at most once, because PlaySound checks Contains before adding.
        /// </summary>
        private List<string> m_PlayingSounds = new List<string>();

        public string LastSound = string.Empty;
        public float LastVolume = 1f;
        public string BackgroundSound = string.Empty;
        public string GlobalAMB = string.Empty;
        public string NPCTalkSound = string.Empty;

        /// <summary>
        /// The instance is created lazily with no locking, so this is meant to be used from one
        /// thread.
        /// </summary>
        public static TMAudioManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new TMAudioManager();
                }
                return m_Instance;
            }
        }

        public TMAudioMixer AudioMixer
        {
            get { return m_AudioMixer; }
        }

        /// <summary>
        /// 正在播放的音效
        /// </summary>
        public List<string> PlayingSounds
        {
            get { return m_PlayingSounds; }
        }

        public void PlaySound(string name, float volume = 1f, float delay = 0f, bool loop = false)
        {
            // While muted, a request is discarded entirely: LastSound and LastVolume keep their
            // earlier values.
            if (string.IsNullOrEmpty(name) || m_AudioMixer.IsMuted)
            {
                return;
            }
            LastSound = name;
            LastVolume = volume;
            // Playing a name that is already listed only updates LastSound and LastVolume.
            if (!m_PlayingSounds.Contains(name))
            {
                m_PlayingSounds.Add(name);
            }
        }

        public void StopSound(string name)
        {
            // A single Remove is enough because names are unique in the list. A name that is not
            // listed is ignored.
            m_PlayingSounds.Remove(name);
        }

        public void StopPlaySound()
        {
            m_PlayingSounds.Clear();
        }

        public void PlayBackgroundSound(string name)
        {
            BackgroundSound = name;
            // BackgroundSound and the mixer's Background are set together, and StopBackGroundSound
            // clears them together, so the two stay equal when only these methods change them.
            m_AudioMixer.Background = name;
        }

        public void StopBackGroundSound()
        {
            BackgroundSound = string.Empty;
            m_AudioMixer.StopBackground();
        }

        public void PlayGlobalAMB(string name)
        {
            GlobalAMB = name;
        }

        public void StopAllAmbSound(bool includeGlobal = true)
        {
            // Only GlobalAMB is kept, so passing false leaves every field unchanged.
            if (includeGlobal)
            {
                GlobalAMB = string.Empty;
            }
        }

        public void PlayNPCTalkSound(string name)
        {
            NPCTalkSound = name;
        }

        public void StopNPCTalkSound()
        {
            NPCTalkSound = string.Empty;
        }
    }

    /// <summary>
    /// 混音: mute state and the background track.
    /// </summary>
    public class TMAudioMixer
    {
        public bool IsMuted = false;
        public string Background = string.Empty;

        /// <summary>
        /// Only PlaySound reads IsMuted here. Sounds already in PlayingSounds stay listed while
        /// muted.
        /// </summary>
        public void muteAll()
        {
            IsMuted = true;
        }

        public void UnmuteAll()
        {
            IsMuted = false;
        }

        public void StopBackground()
        {
            Background = string.Empty;
        }
    }
}
