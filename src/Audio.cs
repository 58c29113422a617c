/*
 * Plays the game's sound effects and music through the AudioSource on the same GameObject. Callers
 * pass a Sounds value to Play, which asks GetClip for the matching clip and per-clip volume, then
 * plays it as a one-shot. GetClip both returns a clip and sets the shared clipVolume field, so the
 * volume read after a GetClip call belongs to that clip. Start applies the saved master volume to
 * the AudioSource once.
 */
using UnityEngine;
public class Audio : MonoBehaviour {

	/// <summary>
	/// Each member is mapped to one clip field in GetClip, except RobotAtBat, which picks one of
	/// three clips at random.
	/// </summary>
	public enum Sounds
	{
		PlayerBuy,
		PlayerSell,
		ButtonPress,
		Whoosh,
		Shuffle,
		CardFlip,
		CardDrop,
		PlayBall,
		YerOut,
		HitSingle,
		HitDouble,
		HitTriple,
		HitHomeRun,
		ZoomInOut,
		ComputerWin,
		RobotAtBat,
		ButtonPress2,
		HumanWinBoston,
		HumanWinLA,
		HumanWinNewYork,
		HumanWinSanFrancisco,
		RunScore,
		HitPlace,
		ExtraInningStart,
		Walk,
		StolenBase,
		ComputerWin3,
		ComputerWin4,
		CreditsMusic,
		IntroMusic,
		StartMeUp,
		Clone,
		Gamble,
		Replace,
		WildPitch
	};

	/// <summary>
	/// Per-clip volume scale set by GetClip and read by Play, so its value is only meaningful right
	/// after a GetClip call.
	/// </summary>
	public float clipVolume = 1.0f;

	public AudioClip playerBuy;
	public AudioClip playerSell;
	public AudioClip buttonPressed;
	public AudioClip whoosh;
	public AudioClip shuffle;
	public AudioClip cardFlip;
	public AudioClip cardDrop;
	public AudioClip playBall;
	public AudioClip yerOut;
	public AudioClip hitSingle;
	public AudioClip hitDouble;
	public AudioClip hitTriple;
	public AudioClip hitHomeRun;
	public AudioClip zoomInOut;
	public AudioClip computerWin;
	public AudioClip computerWin3;
	public AudioClip computerWin4;
	public AudioClip humanWinBoston;
	public AudioClip humanWinLA;
	public AudioClip humanWinNewYork;
	public AudioClip humanWinSanFrancisco;
	public AudioClip robot1;
	public AudioClip robot2;
	public AudioClip robot3;
	public AudioClip buttonPressed2;
	public AudioClip runScore;
	public AudioClip hitPlace;
	public AudioClip extraInningStart;
	public AudioClip walk;
	public AudioClip stolenBase;
	public AudioClip creditsMusic;
	public AudioClip introMusic;
	public AudioClip startMeUp;
	public AudioClip clone;
	public AudioClip gamble;
	public AudioClip replace;
	public AudioClip wildPitch;
	
	/// <summary>
	/// Returns the clip field for the requested sound and sets clipVolume as a side effect. It
	/// returns null if the matching field was never assigned in the Inspector, or if the value is
	/// outside the enum.
	/// </summary>
	public AudioClip GetClip(Sounds soundToPlay)
	{
		AudioClip clipToPlay = null;
		// Resets the volume to full on every call, so a quieter setting from an earlier call does
		// not carry over to the next sound.
		clipVolume = 1.0f;
		switch (soundToPlay)
		{
			case Sounds.PlayerBuy:
				clipToPlay = playerBuy;
				break;
			case Sounds.PlayerSell:
				clipToPlay = playerSell;
				break;
			case Sounds.ButtonPress:
				clipToPlay = buttonPressed;
				break;
			case Sounds.ButtonPress2:
				clipToPlay = buttonPressed2;
				break;
			case Sounds.Whoosh:
				clipToPlay = whoosh;
				// The whoosh clip plays at 60% of the source volume.
				clipVolume = 0.6f;
				break;
			case Sounds.Shuffle:
				clipToPlay = shuffle;
				break;
			case Sounds.CardFlip:
				clipToPlay = cardFlip;
                break;
			case Sounds.CardDrop:
				clipToPlay = cardDrop;
				break;
			case Sounds.PlayBall:
				clipToPlay = playBall;
				break;
			case Sounds.YerOut:
				clipToPlay = yerOut;
				break;
			case Sounds.HitSingle:
				clipToPlay = hitSingle;
				break;
			case Sounds.HitDouble:
				clipToPlay = hitDouble;
				break;
			case Sounds.HitTriple:
				clipToPlay = hitTriple;
				break;
			case Sounds.HitHomeRun:
				clipToPlay = hitHomeRun;
				break;
			case Sounds.ZoomInOut:
				clipToPlay = zoomInOut;
				break;
			case Sounds.ComputerWin:
				clipToPlay = computerWin;
				break;
			case Sounds.HumanWinBoston:
				clipToPlay = humanWinBoston;
				break;
			case Sounds.HumanWinLA:
				clipToPlay = humanWinLA;
				break;
			case Sounds.HumanWinNewYork:
				clipToPlay = humanWinNewYork;
				break;
			case Sounds.HumanWinSanFrancisco:
				clipToPlay = humanWinSanFrancisco;
				break;
			case Sounds.RobotAtBat:
				// The integer overload of Random.Range excludes its upper bound, so this yields 1,
				// 2 or 3 and each robot clip is picked with equal chance.
				int robotSound = Random.Range(1,4);
				switch (robotSound)
				{
					case 1:
						clipToPlay = robot1;
                        break;
					case 2:
						clipToPlay = robot2;
						// Only the second robot clip is played quieter.
						clipVolume = 0.6f;
						break;
					case 3:
						clipToPlay = robot3;
						break;
				}
				break;
			case Sounds.RunScore:
				clipToPlay = runScore;
				break;
			case Sounds.HitPlace:
				clipToPlay = hitPlace;
				break;
			case Sounds.ExtraInningStart:
				clipToPlay = extraInningStart;
				break;
			case Sounds.Walk:
				clipToPlay = walk;
				break;
			case Sounds.StolenBase:
				clipToPlay = stolenBase;
				break;
			case Sounds.ComputerWin3:
				clipToPlay = computerWin3;
				break;
			case Sounds.ComputerWin4:
				clipToPlay = computerWin4;
				break;
			case Sounds.CreditsMusic:
				clipToPlay = creditsMusic;
				break;
			case Sounds.IntroMusic:
				clipToPlay = introMusic;
				break;
			case Sounds.StartMeUp:
				clipToPlay = startMeUp;
				break;
			case Sounds.Clone:
				clipToPlay = clone;
				break;
			case Sounds.Gamble:
				clipToPlay = gamble;
				break;
			case Sounds.Replace:
				clipToPlay = replace;
				break;
			case Sounds.WildPitch:
				clipToPlay = wildPitch;
				break;
		}
		return clipToPlay;
	}

	public void Play(Sounds soundToPlay)
	{
		// C# evaluates arguments left to right, so GetClip runs and sets clipVolume before
		// clipVolume is read. Swapping the two arguments would apply the previous call's volume.
		// PlayOneShot scales this value by the AudioSource's own volume.
		GetComponent<AudioSource>().PlayOneShot(GetClip(soundToPlay), clipVolume);
	}

	// Use this for initialization
	void Start () {
		// Falls back to full volume (1) when no "audioVolume" preference has been saved yet.
		float volume = PlayerPrefs.GetFloat("audioVolume", 1);
		print ("audioVolume = " + volume);
		GetComponent<AudioSource>().volume = volume;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
