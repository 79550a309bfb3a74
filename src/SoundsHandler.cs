/*
 * A persistent singleton that plays background music and one-shot effects. The mute setting is
 * stored in StaticVariables.iSoundStatus and applied as the global AudioListener volume.
 * Background tracks are chosen by indexing _BGSounds with the eBGSoundSource value. Each new track
 * fades in from silence to 0.5 over three seconds, and iTween drives the fade by calling
 * updateVolumeItween every frame.
 */
using UnityEngine;

public class SoundsHandler : MonoBehaviour {
    public static SoundsHandler Instance;
    [SerializeField] AudioSource _BGSoundsource;
    [SerializeField] AudioSource _EffectsSoundssource;
    public AudioClip[] _BGSounds;
    public AudioClip _ButtonSound;
    public AudioClip _LFSound;
    public AudioClip _LCSound;
    public AudioClip[] _Punch;
    public AudioClip _Death;
    public AudioClip _OpenLockSt;
    public AudioClip _OpenLockEnd;

    /// <summary>
    /// Starts as NOSound, so the first request for any real track always plays.
    /// </summary>
    private eBGSoundSource mState= eBGSoundSource.NOSound;

    float BGVolume = 0.5f;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);

        // The status is 1 or 0, so listener volume is either full or muted.
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

    public void ChangeSoundState()
    {
        if (StaticVariables.iSoundStatus == 1)
        {
            StaticVariables.iSoundStatus = 0;
        }
        else
        {
            StaticVariables.iSoundStatus = 1;
        }

        AudioListener.volume = StaticVariables.iSoundStatus;
    }

    //=================================BG AND EFFECTS SOUND=====================

    public void OnChangeBGSound(eBGSoundSource mSource)
    {
        // Asking for the current track again returns early and does not restart it.
        if (mState == mSource) return;

        mState = mSource;

        if (mSource == eBGSoundSource.NOSound)
        {
            _BGSoundsource.Stop();
            return;
        }
        // The enum value is the array index, so _BGSounds must follow the enum's order. NOSound
        // has already returned above.
        _BGSoundsource.clip = _BGSounds[(int)mSource];
        _BGSoundsource.Play();
        // Volume is set to 0 right after Play, so the track begins silent and the fade below
        // raises it.
        _BGSoundsource.volume = 0;
        BGVolume = 0.5f;

        FadeVolumeOfBG(false);
    }

    public void FadeVolumeOfBG(bool FadeOut)
    {
        float Volume = 0;
        if (FadeOut)
        {
            Volume = 0;
        }
        else
        {
            Volume = BGVolume;
        }
        // The fade starts from the current volume, so calling it mid-fade continues smoothly. It
        // takes three seconds whatever the distance.
        iTween.ValueTo(gameObject, iTween.Hash("from", _BGSoundsource.volume, "to", Volume, "time" , 3f , "easetype", iTween.EaseType.linear ,
            "onupdate", "updateVolumeItween", "onupdatetarget" , gameObject));
    }

    public void updateVolumeItween(float vl)
    {
        _BGSoundsource.volume = vl;
    }

    public void OnPlayEffect(eEffectSoundSource mEffects)
    {
        // There is no default case, so an unlisted value plays nothing.
        switch (mEffects)
        {
            case eEffectSoundSource.Button:
                PlayButtonSound();
                break;
            case eEffectSoundSource.LevelFail:
                PlayLevelFail();
                break;
            case eEffectSoundSource.LevelComplete:
                PlayLevelComplete();
                break;
            case eEffectSoundSource.Punch:
                PlayPunchSound();
                break;
            case eEffectSoundSource.Death:
                PlayDeath();
                break;
            case eEffectSoundSource.OpenLockStart:
                PlayOpenLockStart();
                break;
            case eEffectSoundSource.OpenLockEnd:
                PlayOpenLockEnd();
                break;
            case eEffectSoundSource.ChangeTurn:
                PlayChangeTurn();
                break;
            case eEffectSoundSource.DailyBonus:
                PlayDailyBonus();
                break;
        }
    }

    void PlayButtonSound()
    {
        _EffectsSoundssource.PlayOneShot(_ButtonSound);
    }

    void PlayLevelComplete()
    {
        _EffectsSoundssource.PlayOneShot(_LCSound);
    }

    void PlayLevelFail()
    {
        _EffectsSoundssource.PlayOneShot(_LFSound);
    }

    void PlayPunchSound()
    {
        // The integer Range excludes Length, so any clip can be chosen. _Punch must not be empty.
        int ctr = Random.Range(0, _Punch.Length);
        _EffectsSoundssource.PlayOneShot(_Punch[ctr]);
    }

    void PlayDeath()
    {
        _EffectsSoundssource.PlayOneShot(_Death);
    }

    void PlayOpenLockStart()
    {
        _EffectsSoundssource.PlayOneShot(_OpenLockSt);
    }

    void PlayOpenLockEnd()
    {
        _EffectsSoundssource.PlayOneShot(_OpenLockEnd);
    }

    void PlayChangeTurn()
    {
    }

    void PlayDailyBonus()
    {
    }
}
