using UnityEngine;

/// <summary>
/// The game's audio sources. AllSound[0] is the background music and every other entry is a sound, so the
/// volume settings give index 0 the music volume and the rest the sound volume.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    // 0 music, 1 click, 2 chip, 3 win, 4 no more bets, 5 place your bets, 6 last call, 7 ball, 8 winning number.
    public AudioSource[] AllSound;
    // The winning number's call: index = the number (0 to 36), index 37 for "00".
    public AudioClip[] WinNumberClips;

    void Awake()
    {
        Instance = this;
    }

    public void PlayBackGroundMusic()
    {
        if (!AllSound[0].isPlaying)
        {
            AllSound[0].loop = true;
            AllSound[0].Play();
        }
    }

    public void StopBackGroundMusic()
    {
        AllSound[0].Stop();
    }

    public void StopPlayBackGroundMusic()
    {
        AllSound[0].Stop();
    }

    public void PlayClickSound()
    {
        AllSound[1].Play();
    }

    public void PlayChipSound()
    {
        AllSound[2].Play();
    }

    public void PlayWinSound()
    {
        AllSound[3].Play();
    }

    public void PlayNoMoreBetSound()
    {
        AllSound[4].Play();
    }

    public void PlayPlace_Your_Bet_Sound()
    {
        AllSound[5].Play();
    }

    public void Play_last_Call_Bet_Sound()
    {
        AllSound[6].Play();
    }

    public void StopBallSound()
    {
        AllSound[7].Stop();
    }

    public void WinNumberDeclear_Sound(string number)
    {
        // Read as InGameUiManager.Show_WinNumber reads it: "00" has its own clip, other text gives 0.
        int index;
        int.TryParse(number, out index);
        if (number == "00")
        {
            index = 37;
        }
        AllSound[8].clip = WinNumberClips[index];
        AllSound[8].Play();
    }

    public void Stop_AllSoundWhenLoading()
    {
        for (int i = 0; i < AllSound.Length; i++)
        {
            AllSound[i].Stop();
        }
    }
}
