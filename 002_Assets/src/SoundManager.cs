/*
 * Plays background music, sound effects and voice clips from one persistent object, finding clips
 * by name in three sets built from inspector lists. The Instance getter finds the object and, when
 * instance is unset, fills the sets and attaches one looping music source, one intro source and
 * sixteen sources each for effects and voice. The play and stop methods use those sources
 * directly, so Instance must be reached before calling them. Volume and mute live in the shared
 * volume field, which Update copies into the music, effect and voice sources every frame. For that
 * reason the fades change that field rather than the sources, and the isFadeout flag lets a later
 * music call end a music fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class SoundManager : MonoBehaviour
{

    public static class SoundFileName
    {
        public const string BGM_MAINTHEME = "";        //メインメニューのBGM
    }


        /// <summary>
        /// Integer codes for the three channels; AddAudioClip takes these, and the fade coroutines
        /// switch on the same values 1, 2 and 3.
        /// </summary>
        public static class SoundSource
        {
            public const int BGM = 1;
            public const int SE = 2;
            public const int VOICE = 3;
        }

    protected static SoundManager instance;

    /// <summary>
    /// Finds the scene's SoundManager and builds its clip sets and audio sources only when instance
    /// is unset; later calls return the cached object, and null comes back when the scene has none.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
                if (instance == null)
                {
                    return null;
                }


                // Each set is built only if it is not already assigned; copying into a HashSet
                // drops a clip listed twice in the same list.
                if (instance.BGM == null)
                {
                    instance.BGM = new HashSet<AudioClip>();
                    foreach (var e in instance.LocalBGM)
                    {
                        instance.BGM.Add(e);
                    }
                }
                if (instance.SE == null)
                {
                    instance.SE = new HashSet<AudioClip>();
                    foreach (var e in instance.LocalSE)
                    {
                        instance.SE.Add(e);
                    }
                }
                if (instance.Voice == null)
                {
                    instance.Voice = new HashSet<AudioClip>();
                    foreach (var e in instance.LocalVoice)
                    {
                        instance.Voice.Add(e);
                    }
                }

                // The music source loops while the intro source plays once, which lets
                // PlayBGMWithIntroAndLoop run an intro followed by a looping body.
                instance.BGMsource = instance.gameObject.AddComponent<AudioSource>();
                instance.BGMsource.playOnAwake = false;
                instance.BGMsource.loop = true;

                instance.introSource = instance.gameObject.AddComponent<AudioSource>();
                instance.introSource.playOnAwake = false;
                instance.introSource.loop = false;

                // Fills every slot of the fixed 16-element arrays, so at most 16 effects and 16
                // voices can sound at once.
                for (int i = 0; i < instance.SEsources.Length; i++)
                {
                    instance.SEsources[i] = instance.gameObject.AddComponent<AudioSource>();
                    instance.SEsources[i].playOnAwake = false;
                }

                for (int i = 0; i < instance.VoiceSources.Length; i++)
                {
                    instance.VoiceSources[i] = instance.gameObject.AddComponent<AudioSource>();
                    instance.VoiceSources[i].playOnAwake = false;
                }
            }
            return instance;
        }

    }

    /// <summary>
    /// Shared volume and mute settings; Update pushes them into the sources, and the fade
    /// coroutines animate them.
    /// </summary>
    public SoundVolume volume = new SoundVolume();


    //BGM-------------------------------------------------------------------------
    /// <summary>BGM音源</summary>
    private AudioSource BGMsource;

    /// <summary>BGM音源</summary>
    private AudioSource introSource;

    /// <summary>BGMリスト</summary>
    public HashSet<AudioClip> BGM;

    /// <summary>BGM手動入力用</summary>
    public List<AudioClip> LocalBGM;

    /// <summary>BGM初期音量</summary>
    private float currentBGMVolume = 0.3f;

    //SE--------------------------------------------------------------------------

    /// <summary>SE音源</summary>
    private AudioSource[] SEsources = new AudioSource[16];

    /// <summary>SEリスト</summary>
    public HashSet<AudioClip> SE;
    
    /// <summary>SE手動入力用</summary>
    public List<AudioClip> LocalSE;

    //ボイス---------------------------------------------------------------------
    /// <summary>Voice音源</summary>
    private AudioSource[] VoiceSources = new AudioSource[16];

    /// <summary>Voiceリスト</summary>
    public HashSet<AudioClip> Voice;

    /// <summary>Voice手動入力用</summary>
    public List<AudioClip> LocalVoice;


    /// <summary>フェードアウトをやめるためのフラッグ</summary>
    private bool isFadeout = false;

    /// <summary> 次のSE </summary>
    private string nextSEName = "";

    /// <summary>
    /// Keeps one manager across scene loads by counting every object tagged SoundManager. When a
    /// persisted manager already exists, the newly loaded one destroys itself; otherwise this
    /// object is marked to survive loading.
    /// </summary>
    public void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Start()
    {
    }

    /// <summary>
    /// Copies the shared settings into the sources every frame, overwriting any volume set on them
    /// directly; introSource is not touched here, so it keeps whatever volume and mute it was given
    /// when its clip started.
    /// </summary>
    public void Update()
    {
        if (BGMsource != null)
        {
            BGMsource.mute = volume.Mute;
            BGMsource.volume = volume.BGM;

        }

            foreach (var se in SEsources)
            {
                if (se == null) continue;
                se.mute = volume.Mute;
            }
            foreach (var v in VoiceSources)
            {
                if (v == null) continue;
                v.mute = volume.Mute;

            }

        

        foreach (var se in SEsources)
        {
            if (se == null) continue;
            se.volume = volume.SE;
        }
        foreach (var v in VoiceSources)
        {
            if (v == null) continue;
            v.volume = volume.Voice;
        }
    }

    /// <summary>
    /// 音楽の追加
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="source"></param>
    public void AddAudioClip(AudioClip audio,int source)
    {
        // Only the effect and voice codes are handled; any other code, BGM included, leaves the
        // sets unchanged.
        switch (source)
        {
            case SoundSource.SE:
                SE.Add(audio);
                break;
            case SoundSource.VOICE:
                Voice.Add(audio);
                break;
        }
    }


    /// <summary>
    /// BGMを最初から指定するのみ
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    /// <param name="Error">エラー時の処理</param>
    public void PlayBGM(string fileName, System.Action Error = null)
    {
        // Clips are matched by asset name; if several share a name, whichever the set yields first
        // is used.
        AudioClip audio = BGM.FirstOrDefault(x => x.name == fileName);
        if (audio == null)
        {
            if (Error != null)
                Error();
            Debug.Log("audio file not found  " + fileName);
            return;
        }

        //同じか判定
        if (BGMsource.clip != null &&
            BGMsource.clip.name == fileName)
        {
            // The check looks at the assigned clip, not at whether it is playing, so asking for
            // the current track again does nothing; this early return also leaves isFadeout as it
            // was, so a running fade keeps going.
            return;
        }

        introSource.Stop();
        BGMsource.Stop();
        
        BGMsource.clip = audio;
        BGMsource.Play();

        // Clearing the flag makes any running music fade-out stop at its next step without calling
        // its finish callback.
        isFadeout = false;
    }

    /// <summary>
    /// BGMをフェードインで流す
    /// </summary>
    /// <param name="fileName">ファイル名</param>
       /// <param name="duration">演出時間</param>
       /// <param name="OnFinish">終了後の処理</param>
    /// <param name="Error">エラー時の処理</param>
    public void PlayBGMFadein(string fileName, float duration = 1.0f, System.Action OnFinish = null, System.Action Error = null)
    {
        // Cleared first so that a running fade-out quits instead of fighting this fade-in over the
        // same volume field.
        isFadeout = false;
        AudioClip audio = BGM.FirstOrDefault(x => x.name == fileName);
        if (audio == null)
        {
            if (Error != null)
                Error();
            Debug.Log("audio file not found  " + fileName);
            return;
        }

        introSource.Stop();
        BGMsource.Stop();

        // The current setting becomes the fade-in target and the field drops to zero, which Update
        // applies to the source before playback begins.
        float lastVol = volume.BGM;
        volume.BGM = 0.0f;
        BGMsource.clip = audio;//clipを指定
        // Playback is deferred by 0.1 s through Invoke while the fade coroutine starts at once;
        // with duration 1 and a target of 0.6, the field is already near 0.06 when the clip
        // starts.
        Invoke("PlayBgmSource", 0.1f);
        StartCoroutine(Fadein(1, duration, lastVol, (float vol) =>
           {
               if (OnFinish != null)
                   OnFinish();
           }));
    }

    /// <summary>
    /// Invoke target for the delayed start in PlayBGMFadein.
    /// </summary>
    void PlayBgmSource()
    {
        BGMsource.Play();
    }

    /// <summary> BGMを停止 </summary>
    public void StopBGM()
    {
        // Clears both clips as well as stopping them, so the same-track checks in PlayBGM and
        // PlayBGMWithIntroAndLoop let the next request through.
        introSource.Stop();
        introSource.clip = null;
        BGMsource.Stop();
        BGMsource.clip = null;
        isFadeout = false;

    }

    /// <summary>
    /// ループ付BGMを流す
    /// 先にイントロを流す
    /// </summary>
    /// <param name="introFileName">イントロファイル</param>
    /// <param name="loopFileName">ループファイル</param>
    /// <param name="Error">エラー時の処理</param>
    public void PlayBGMWithIntroAndLoop(string introFileName, string loopFileName, float adjust = -1.0f, System.Action Error = null)
    {
        // Both names must be present before anything is stopped, so a missing file leaves the
        // current music playing.
        if (
            !BGM.Any(x => x.name == introFileName) ||
            !BGM.Any(x => x.name == loopFileName)
            )
        {
            if (Error != null)
                Error();
            Debug.Log("audio file not found  " + introFileName + "  or  " + loopFileName);
            return;
        }

        //同じか判定
        if (
            (BGMsource.clip != null && BGMsource.clip.name == introFileName) ||
            (BGMsource.clip != null && BGMsource.clip.name == loopFileName)
            )
        {
            // Only the loop source's clip is compared, so calling again with the same pair, even
            // during the intro, is ignored.
            return;
        }

        BGMsource.Stop();
        introSource.Stop();

        // The intro source gets mute and volume only here because Update never refreshes it.
        introSource.mute = volume.Mute;
        introSource.clip = BGM.First(x => x.name == introFileName);
        introSource.volume = volume.BGM;
        introSource.Play();
        // Zeroing the shared music volume makes Update hold the loop source silent, while the
        // intro keeps the volume copied just above.
        currentBGMVolume = volume.BGM;
        volume.BGM = 0;
        BGMsource.volume = 0;
        BGMsource.clip = BGM.First(x => x.name == loopFileName);


        //イントロを流して終わったら次に移行する
        float delay = introSource.clip.length + adjust;
        // The loop is scheduled by time rather than by an end event: with a 10 s intro and the
        // default adjust of -1, it starts 9 s from now.
        BGMsource.PlayDelayed(delay);



        // The volume comes back 1 s before the loop is due, so in the same example
        // ResetBGMVolumeToMax runs at 8 s.
        float resetVol = introSource.clip.length + adjust - 1.0f;
        Invoke("ResetBGMVolumeToMax", resetVol);


        isFadeout = false;

    }


    /// <summary>
    /// ループBGMの音量をイントロの音量に戻す
    /// </summary>
    void ResetBGMVolumeToMax()
    {
        // Copies back the volume the intro was started with, which Update then keeps applying to
        // the loop source.
        volume.BGM = introSource.volume;
        BGMsource.volume = introSource.volume;

    }

    /// <summary>
    /// BGMをフェードアウトさせて停止する
    /// </summary>
    /// <param name="duration">演出時間</param>
    /// <param name="OnFinish">終了時の処理</param>
    public void StopBGMFadeout(float duration = 1.0f, System.Action OnFinish = null)
    {
        // Marks the fade as cancellable; a later play call or StopBGM clears the flag and the
        // coroutine quits early.
        isFadeout = true;
        StartCoroutine(Fadeout(1, duration, (vol) =>
        {
            introSource.Stop();
            introSource.clip = null;
            BGMsource.Stop();
            BGMsource.clip = null;
            // The callback receives the volume from before the fade, so the setting is restored
            // after both sources stop and the next track plays at the former level.
            volume.BGM = vol;
            if (OnFinish != null)
                OnFinish();
        }));

    }

    /// <summary>
    /// SEを流す
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    /// <param name="Error">エラー時の処理</param>
    public void PlaySE(string fileName, System.Action Error = null)
    {
        // The name is checked before any source is touched; a missing clip logs a message and runs
        // Error.
        if (!SE.Any(x => x.name == fileName))
        {
            if (Error != null)
                Error();
            Debug.Log("audio file not found  " + fileName);
            return;
        }



        //空っぽのところを探して流す
        foreach (var se in SEsources)
        {
            // Takes the first idle slot; when all 16 are playing, the request is dropped without
            // calling Error.
            if (se != null && se.isPlaying == false)
            {
                se.clip = SE.First(x => x.name == fileName);
                se.Play();
                return;
            }
        }

        return;
    }


    /// <summary>
    /// 予約しておいたSEを流す
    /// </summary>
    public void PlaySE()
    {
        // Plays the name stored through NextSEName, then clears it so a second call does nothing
        // until a new name is set.
        if (!string.IsNullOrEmpty(nextSEName))
        {
            PlaySE(nextSEName);
            nextSEName = "";
        }
    }

    /// <summary>
    /// SEを停止
    /// </summary>
    /// <param name="isCancel">予約してあるSEを停止させるか</param>
    public void StopSE(bool isCancel = false)
    {
        // CancelInvoke drops any pending Invoke of PlaySE on this object, such as a delayed play
        // of the reserved effect.
        if (isCancel)
            CancelInvoke("PlaySE");

        foreach (var se in SEsources)
        {
            se.Stop();
            se.clip = null;
        }
    }

    /// <summary>
    /// SEをフェードアウトさせて停止
    /// </summary>
    /// <param name="duration">演出時間</param>
    public void StopSEFadeout(float duration = 1.0f)
    {
        // The SE fade runs to the end regardless of isFadeout, which only cancels BGM fades.
        StartCoroutine(Fadeout(2, duration, (vol) =>
        {
            foreach (var se in SEsources)
            {
                se.Stop();
                se.clip = null;
            }
            // Restores the pre-fade effect volume once every effect source has stopped.
            volume.SE = vol;
        }));
    }
    

    /// <summary>
    /// Voiceを流す
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    /// <param name="Error">エラー時の処理</param>
    public void PlayVoice(string fileName, System.Action Error)
    {
        if (!Voice.Any(x => x.name == fileName))
        {
            Error();
            return;
        }

        //空っぽのところを探して流す
        foreach (var v in VoiceSources)
        {
            // Voice uses the same first-idle-slot rule as effects, dropping the request when all
            // 16 sources are busy.
            if (v.isPlaying == false)
            {
                v.clip = Voice.First(x => x.name == fileName);
                v.Play();
                return;
            }
        }

        return;
    }



    /// <summary>
    /// Voiceを止める
    /// </summary>
    public void StopVoice()
    {
        // Stops every voice source and clears its clip at once, with no fade.
        foreach (var v in VoiceSources)
        {
            v.Stop();
            v.clip = null;
        }
    }


    /// <summary>
    /// Voiceを止める in Fadeout
    /// </summary>
    /// <param name="duration">演出時間</param>
    public void StopVoiceFadeout(float duration = 1.0f)
    {
        // The coroutine checks the flag only for music, so this voice fade runs to completion and
        // then restores the pre-fade voice volume.
        isFadeout = true;
        StartCoroutine(Fadeout(3, duration, (vol) =>
        {
            foreach (var v in VoiceSources)
            {
                v.Stop();
                v.clip = null;
            }
            volume.Voice = vol;
        }));
    }


    //-------------------------------------------------------------------
    //サウンドのフェードアウト用
    IEnumerator Fadeout(int source, float duration, System.Action<float> onFinish)
    {
        // The starting level is read from the channel picked by the code; an unknown code starts
        // at zero.
        float firstVol = 0.0f;

        switch (source)
        {
            case 1:
                firstVol = volume.BGM;
                break;
            case 2:
                firstVol = volume.SE;
                break;
            case 3:
                firstVol = volume.Voice;
                break;
        }


        float currentTime = 0.0f;
        float waitTime = 0.02f;

        // Steps every 0.02 s, so a 1 s fade takes about 50 steps; a zero or negative duration
        // skips the loop and calls onFinish at once.
        while (duration > currentTime)
        {
            // Any BGM play or stop call that clears isFadeout ends a BGM fade without calling
            // onFinish, leaving the volume wherever the fade had reached.
            if (!isFadeout && source == 1)
                yield break;

            // Linear ramp down from the starting level: with firstVol 0.8 and duration 1, the step
            // at 0.5 s writes 0.4.
            float vol = Mathf.Lerp(firstVol, 0, currentTime / duration);
            // Values under 0.001 snap to zero.
            vol = vol < 0.001f ? 0.0f : vol;
            switch (source)
            {
                case 1:
                    volume.BGM = vol;
                    break;
                case 2:
                    volume.SE = vol;
                    break;
                case 3:
                    volume.Voice = vol;
                    break;
            }
            Debug.Log("Step:" + vol);
            yield return new WaitForSeconds(waitTime);
            currentTime += waitTime;
        }

        // Passes the original level, not the final one, so callers can reset the setting after
        // stopping their sources.
        onFinish(firstVol);

    }


    //-------------------------------------------------------------------
    //サウンドのフェードイン用
    IEnumerator Fadein(int source, float duration, float lastVol, System.Action<float> onFinish)
    {
        float currentTime = 0.0f;
        float waitTime = 0.02f;

        while (duration > currentTime)
        {
            // Mirrors Fadeout: at 0.5 s of a 1 s fade toward 0.6 the field is 0.3, and values
            // within 0.001 of the target snap to it.
            float vol = Mathf.Lerp(0.0f, lastVol, currentTime / duration);
            vol = vol > lastVol - 0.001f ? lastVol : vol;
            switch (source)
            {
                case 1:
                    volume.BGM = vol;
                    break;
                case 2:
                    volume.SE = vol;
                    break;
                case 3:
                    volume.Voice = vol;
                    break;
            }
            Debug.Log("Step:" + vol);
            yield return new WaitForSeconds(waitTime);
            currentTime += waitTime;
        }

        // Hands back the target level; the callback in PlayBGMFadein ignores it and only runs
        // OnFinish.
        onFinish(lastVol);

    }



    //プロパティでギリPrivate的なのを表現する
    public string NextSEName
    {
        // Name read and then cleared by the parameterless PlaySE overload.
        get { return nextSEName; }
        set { nextSEName = value; }
    }
}

/// <summary>
/// Serializable so the settings show in the inspector through the manager's volume field; every
/// level defaults to 1, and Init returns the levels and mute to those defaults.
/// </summary>
[Serializable]
public class SoundVolume
{
    public bool Mute = false;

    public float BGM = 1.0f;
    public float Voice = 1.0f;
    public float SE = 1.0f;

    public void Init()
    {
        BGM = 1.0f;
        Voice = 1.0f;
        SE = 1.0f;
        Mute = false;
    }
}
