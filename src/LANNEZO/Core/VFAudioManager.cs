/*
 * Plays background music and sound effects from one permanent GameObject that holds an
 * AudioListener and a looping AudioSource for BGM. Each clip is loaded in a coroutine, either
 * downloaded through WWW or taken from Resources, and then handed to a callback. SetBGM records
 * the clip's path and assigns it to the BGM source, while CreateSEObject builds a child object
 * that plays it once. Each frame the BGM is played or paused to match
 * VFSettingManager.Config.CanBgmPlay, and it is paused while the application is paused. Errors
 * raised in Unity callbacks go to the configured error handler.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace LANNEZO.Core
{
    public class VFAudioManager : AbstractVFPermanent
    {
        public VFAudioManager()
        {
        }

        /// <summary>
        /// Holds the path set by the last completed SetBGM, or null after Stop. Play compares
        /// against it to skip a repeated request.
        /// </summary>
        private string _BgmPath;
        private AudioSource _BGM;
        private IDictionary<string, AudioClip> _SEDic = new Dictionary<string, AudioClip>();
        /// <summary>
        /// Holds the last play state applied by PlayOrPauseBgm; OnUpdate compares it with the
        /// config to detect a change.
        /// </summary>
        private bool _IsPlaying;

        private static string BgmPath
        {
            get { return GetInstance<VFAudioManager>()._BgmPath; }
            set { GetInstance<VFAudioManager>()._BgmPath = value; }
        }

        private static AudioSource BGM
        {
            get { return GetInstance<VFAudioManager>()._BGM; }
        }

        private static IDictionary<string, AudioClip> SEDic
        {
            get { return GetInstance<VFAudioManager>()._SEDic; }
        }

        private static bool IsPlaying
        {
            get { return GetInstance<VFAudioManager>()._IsPlaying; }
            set { GetInstance<VFAudioManager>()._IsPlaying = value; }
        }

        private static GameObject Manager
        {
            get { return GetInstance<VFAudioManager>().gameObject; }
        }

        /// <summary>
        /// 強制的にAudioManagerを作成する
        /// </summary>
        public static void Create()
        {
            // GetInstance creates the GameObject if needed, but the BGM source is only added once
            // Unity calls Start on it.
            GetInstance<VFAudioManager>();
        }

        public static void Play(IVFResourceBGM bgm)
        {
            // A request for the path already recorded as current is ignored, so the same BGM keeps
            // playing instead of restarting.
            if (bgm == null || bgm.Path == BgmPath) return;

            GetInstance<VFAudioManager>().StartCoroutine(LoadAudioClip<IVFResourceBGM>(bgm, SetBGM));
        }

        public static void Stop()
        {
            BgmPath = null;
            BGM.Stop();
            BGM.clip = null;
        }

        public static void Play(IVFResourceSE se)
        {
            // SE requests are dropped while the config disallows SE playback; nothing is kept for
            // later.
            if (!VFSettingManager.Config.CanSePlay) return;
            if (se == null) return;
            GetInstance<VFAudioManager>().StartCoroutine(LoadAudioClip<IVFResourceSE>(se, CreateSEObject));
        }

        private delegate void AudioCallback<T>(T audio, AudioClip audioClip) where T : IVFResourceAudio;

        private static IEnumerator LoadAudioClip<T>(T audio, AudioCallback<T> callback) where T : IVFResourceAudio
        {
            AudioClip audioClip = null;
            if (audio.IsDownload)
            {
                using (WWW www = new WWW(audio.WWWPath))
                {
                    // Yielding null waits one frame per check, so the download is spread over
                    // frames.
                    while (!www.isDone)
                    {
                        yield return null;
                    }

                    audioClip = www.GetAudioClip(false);
                    if (audioClip != null)
                    {
                        // The clip is handed to the callback only after its data has finished
                        // loading.
                        while (audioClip.loadState != AudioDataLoadState.Loaded)
                        {
                            yield return null;
                        }
                    }
                }
            }
            else
            {
                // Resources.Load gives null when nothing is at the path, and the as cast gives
                // null for an asset that is not an AudioClip.
                audioClip = Resources.Load(audio.Path) as AudioClip;
            }
            callback(audio, audioClip);
        }

        private static void SetBGM(IVFResourceBGM bgm, AudioClip audioClip)
        {
            // The path and clip are set even when the clip is null.
            BgmPath = bgm.Path;
            BGM.clip = audioClip;
            PlayOrPauseBgm();
        }

        private static void CreateSEObject(IVFResourceSE se, AudioClip audioClip)
        {
            // A missing clip is logged by file name and no object is created.
            if (audioClip == null)
            {
                Debug.Log("Not Found : " + se.FileName);
                return;
            }
            new VFSEObjectBuilder() { Name = se.Path, SE = audioClip }.Create(Manager);
        }

        private class VFSEObjectBuilder : VFGameObjectBuilder
        {
            public AudioClip SE { get; set; }

            private AudioSource audioSource;

            public VFSEObjectBuilder()
            {
                // This runs on the GameObject the builder creates: it adds a non-looping
                // AudioSource with the clip and starts it.
                BuilderSetting += (GameObject gameObject) =>
                {
                    if (SE != null)
                    {
                        audioSource = gameObject.AddComponent<AudioSource>();
                        audioSource.loop = false;
                        audioSource.clip = SE;
                        audioSource.Play();
                    }
                };
                // Reports the object as ready for destruction once its source has stopped playing.
                IsDestroy += () =>
                {
                    return !audioSource.isPlaying;
                };
            }
        }

        void Start()
        {
            try {
                OnStart();
            } catch (System.Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        void Update()
        {
            try {
                OnUpdate();
            } catch (System.Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        void OnStart()
        {
            // The listener and the BGM source are added here, so BGM is null until Start has run.
            gameObject.AddComponent<AudioListener>();
            _BGM = gameObject.AddComponent<AudioSource>();
            _BGM.loop = true;
        }

        void OnUpdate()
        {
            // Play or pause runs only when the config differs from the last applied state, not
            // every frame.
            if (VFSettingManager.Config.CanBgmPlay != IsPlaying)
            {
                PlayOrPauseBgm();
            }
        }

        void OnApplicationPause(bool status)
        {
            try {
                ApplicationPause(status);
            } catch (System.Exception ex) {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        private void ApplicationPause(bool status)
        {
            // Nothing happens when no BGM has been set or when the source or clip is missing.
            if ((BgmPath == null) ||
                _BGM == null ||
                _BGM.clip == null)
            {
                return;
            }
            // Pausing leaves IsPlaying unchanged, so OnUpdate does not undo the pause. On resume,
            // PlayOrPauseBgm applies the config again.
            if (status)
            {
                _BGM.Pause();
            }
            else {
                PlayOrPauseBgm();
            }
        }

        /// <summary>
        /// Plays or pauses the BGM source according to the config flag and records the applied
        /// state in IsPlaying.
        /// </summary>
        private static void PlayOrPauseBgm()
        {
            if (VFSettingManager.Config.CanBgmPlay)
            {
                BGM.Play();
                IsPlaying = true;
            }
            else
            {
                BGM.Pause();
                IsPlaying = false;
            }
        }
    }
}
