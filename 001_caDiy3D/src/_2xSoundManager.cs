/*
 * Plays short sound effects for editor events, using one SoundPlayer for each SoundType handled.
 * The constructor builds all eleven players from the ResourceSound resources up front. Play then
 * maps a SoundType to its player and starts it unless the manager is muted. Note that
 * SoundTypeJump plays the view_sound resource.
 */
using caDiy3D.Properties;
using System.Media;

namespace caDiy3D
{
    class _2xSoundManager
    {
        private SoundPlayer m_PlayerDrop;
        private SoundPlayer m_PlayerWind;
        private SoundPlayer m_PlayerCopy;
        private SoundPlayer m_PlayerSnap;
        private SoundPlayer m_PlayerDim;
        private SoundPlayer m_PlayerJump;
        private SoundPlayer m_PlayerCamera;
        private SoundPlayer m_PlayerDelete;
        private SoundPlayer m_PlayerSave;
        private SoundPlayer m_PlayerGrouping;
        private SoundPlayer m_PlayerGoodby;

        /// <summary>
        /// The mute flag is checked only when Play starts a sound, so setting it does not stop a
        /// sound that is already playing.
        /// </summary>
        private bool m_IsMute;
        public bool IsMute
        {
            get { return m_IsMute; }
            set { m_IsMute = value; }
        }

        public _2xSoundManager()
        {
            m_IsMute = false;

            // Each player wraps its resource here, and the sound data is loaded on that player's
            // first Play.
            m_PlayerDrop = new System.Media.SoundPlayer(ResourceSound.drop_sound);
            m_PlayerWind = new System.Media.SoundPlayer(ResourceSound.wind_sound);
            m_PlayerCopy = new System.Media.SoundPlayer(ResourceSound.copy_sound);
            m_PlayerSnap = new System.Media.SoundPlayer(ResourceSound.snap_sound);
            m_PlayerDim = new System.Media.SoundPlayer(ResourceSound.dim_sound);
            m_PlayerJump = new System.Media.SoundPlayer(ResourceSound.view_sound);
            m_PlayerCamera = new System.Media.SoundPlayer(ResourceSound.camera_sound);
            m_PlayerDelete = new System.Media.SoundPlayer(ResourceSound.delete_sound);
            m_PlayerSave = new System.Media.SoundPlayer(ResourceSound.save_sound);
            m_PlayerGrouping = new System.Media.SoundPlayer(ResourceSound.group_sound);
            m_PlayerGoodby = new System.Media.SoundPlayer(ResourceSound.goodby_sound);

        }

        /// <summary>
        /// SoundPlayer.Play loads the sound if needed and plays it on a separate thread, so this
        /// method returns without waiting for the sound to finish.
        /// </summary>
        public void Play(SoundType type)
        {
            if (m_IsMute) return;
            
            switch (type)
            {
                case SoundType.SoundTypeDrop:
                    m_PlayerDrop.Play();
                    break;
                case SoundType.SoundTypeWind:
                    m_PlayerWind.Play();
                     break;
                case SoundType.SoundTypeCopy:
                    m_PlayerCopy.Play();
                     break;
                case SoundType.SoundTypeSnap:
                    m_PlayerSnap.Play();
                    break;
                case SoundType.SoundTypeDim:
                    m_PlayerDim.Play();
                    break;
                case SoundType.SoundTypeJump:
                    m_PlayerJump.Play();
                    break;
                case SoundType.SoundTypeCamera:
                    m_PlayerCamera.Play();
                    break;
                case SoundType.SoundTypeDelete:
                    m_PlayerDelete.Play();
                    break;
                case SoundType.SoundTypeSave:
                    m_PlayerSave.Play();
                    break;
                case SoundType.SoundTypeGrouping:
                    m_PlayerGrouping.Play();
                    break;
                case SoundType.SoundTypeGoodby:
                    m_PlayerGoodby.Play();
                    break;
                // Any other SoundType value plays nothing.
                default:
                    break;
                     
            }
        }
    }
}
