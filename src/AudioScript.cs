/*
 * Loads the player's voice and impact clips once from Resources and plays one when asked with a
 * string tag. PlaySound picks a random clip from the tag's group, puts it on one of two
 * AudioSources and plays it. Voice lines go through the source on this object, and impact hits go
 * through the source on the playerSPRITE child. Every tag except "win" and "lose" is ignored
 * unless GameManager.inGame is true, and an unknown tag does nothing. Start must run before
 * PlaySound, or the sources and clip fields are still null.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {

        /// <summary>
        /// Carries every voice line: the really, attack, moveup, goback, win and lose tags.
        /// </summary>
        private AudioSource playerAudio;
        /// <summary>
        /// Carries only the punch impact clips, so a hit can sound while a voice line is still
        /// playing on playerAudio.
        /// </summary>
        private AudioSource playerAudio2;

        private AudioClip ahhReally;

	private AudioClip punch1;
	private AudioClip punch2;
	private AudioClip punch3;
	private AudioClip punch4;
	private AudioClip punch5;
	private AudioClip punch6;

	private AudioClip hit1;
	private AudioClip hit2;
	private AudioClip hit3;
	private AudioClip hit4;
	private AudioClip hit5;

	private AudioClip win0;
	private AudioClip win1;
	private AudioClip win2;
	private AudioClip win3;
	private AudioClip win4;
	private AudioClip win5;

	private AudioClip lose1;
	private AudioClip lose2;
	private AudioClip lose3;
	private AudioClip lose4;
	private AudioClip lose5;

	private AudioClip yeah1;
	private AudioClip yeah2;

	private AudioClip fedup1;
	private AudioClip fedup2;
	private AudioClip fedup3;
	private AudioClip fedup4;
	private AudioClip fedup5;

        void Start()
        {
                playerAudio = GetComponent<AudioSource>();
                // Needs a child named playerSPRITE that has its own AudioSource.
                playerAudio2 = transform.FindChild("playerSPRITE").GetComponent<AudioSource>();

                // Resources.Load paths are relative to a Resources folder and leave out the file
                // extension.
                ahhReally = (AudioClip)Resources.Load("Audio/SOUNDs/ahhreally");
//               punch
			punch1 = (AudioClip)Resources.Load("Audio/SOUNDs/attak1"); //ahh
			punch2 = (AudioClip)Resources.Load("Audio/SOUNDs/attak2"); //ahh
			punch3 = (AudioClip)Resources.Load("Audio/SOUNDs/attak3"); //ahh
			punch4 = (AudioClip)Resources.Load("Audio/SOUNDs/attak4"); //iyaah
			punch5 = (AudioClip)Resources.Load("Audio/SOUNDs/attak5"); //iyaah
			punch6 = (AudioClip)Resources.Load("Audio/SOUNDs/attak6"); //woah
			
//                hand hit e
			hit1 = (AudioClip)Resources.Load("Audio/GOODTRAX/punch1");
			hit2 = (AudioClip)Resources.Load("Audio/GOODTRAX/punch2");
			hit3 = (AudioClip)Resources.Load("Audio/GOODTRAX/punch3");
			hit4 = (AudioClip)Resources.Load("Audio/GOODTRAX/punch4");
			hit5 = (AudioClip)Resources.Load("Audio/GOODTRAX/punch5");

//                win e
			win0 = (AudioClip)Resources.Load("Audio/SOUNDs/heyimawinner");
			win1 = (AudioClip)Resources.Load("Audio/SOUNDs/iguessmyboss");
			win2 = (AudioClip)Resources.Load("Audio/SOUNDs/imawinner");
			win3 = (AudioClip)Resources.Load("Audio/SOUNDs/mybosswaswrong");
			win4 = (AudioClip)Resources.Load("Audio/SOUNDs/mybosswaswrong2");
			win5 = (AudioClip)Resources.Load("Audio/SOUNDs/mybosswaswrong3");

//                lose e
			lose1 = (AudioClip)Resources.Load("Audio/SOUNDs/imaloser");
			lose2 = (AudioClip)Resources.Load("Audio/SOUNDs/imaloser2");
			lose3 = (AudioClip)Resources.Load("Audio/SOUNDs/goesselfesteem");
			lose4 = (AudioClip)Resources.Load("Audio/SOUNDs/goesselfesteem2");
			lose5 = (AudioClip)Resources.Load("Audio/SOUNDs/goesselfesteem3");

//                move1
			yeah1 = (AudioClip)Resources.Load("Audio/SOUNDs/yeah1");
			yeah2 = (AudioClip)Resources.Load("Audio/SOUNDs/yeah2");

//                move2
			fedup1 = (AudioClip)Resources.Load("Audio/SOUNDs/fedup1");
			fedup2 = (AudioClip)Resources.Load("Audio/SOUNDs/fedup2");
			fedup3 = (AudioClip)Resources.Load("Audio/SOUNDs/fedup3");
			fedup4 = (AudioClip)Resources.Load("Audio/SOUNDs/fedup4");
			fedup5 = (AudioClip)Resources.Load("Audio/SOUNDs/fedup5");
                }

        void Update()
        {

        }
	

	//called from other scripts (like playercontroller) and plays sounds based on sound name tags (e.g "really")
	public void PlaySound(string soundfx) {
		
		//autosplay whole file 
		if (soundfx == "really" && GameManager.inGame) {
			// Stop before Play restarts the source from the beginning even if it is already
			// playing, so a repeated tag cuts off the previous line instead of being dropped.
			playerAudio.clip = ahhReally;
			playerAudio.Stop ();
			playerAudio.Play ();

		//punch
		} else if (soundfx == "attack" && GameManager.inGame) {
			// Integer Random.Range leaves out its maximum, so (0,6) gives 0 to 5 and picks each of
			// the six punch clips equally. Every other Range here is sized to its group's clip
			// count in the same way.
			int attack = Random.Range(0,6);
			if (attack == 0) {
				playerAudio.clip = punch1;
			} else if (attack == 1) {
				playerAudio.clip = punch2;
			} else if (attack == 2) {
				playerAudio.clip = punch3;
			} else if (attack == 3) {
				playerAudio.clip = punch4;
			} else if (attack == 4) {
				playerAudio.clip = punch5;
			} else if (attack == 5) {
				playerAudio.clip = punch6;
			}

			// Unlike the other branches, this one does not restart a playing source. Play is
			// called only when the source is idle, so fast attacks do not stack voice lines.
			if (!playerAudio.isPlaying) {
				playerAudio.Play ();
			}
		
		} 
		else if (soundfx == "punch" && GameManager.inGame) {
			int punch = Random.Range(0,5);
			if (punch == 0) {
				playerAudio2.clip = hit1;
			} else if (punch == 1) {
				playerAudio2.clip = hit2;
			} else if (punch == 2) {
				playerAudio2.clip = hit3;
			} else if (punch == 3) {
				playerAudio2.clip = hit4;
			} else if (punch == 4) {
				playerAudio2.clip = hit5;
			}

			// Each hit always restarts on its own source, so back-to-back punches each get a fresh
			// impact sound.
			playerAudio2.Stop ();
			playerAudio2.Play ();
		//move audio up
		} else if (soundfx == "moveup" && GameManager.inGame) {
			// Two clips, so Range(0,2) gives 0 or 1.
			int move = Random.Range(0,2);
			if (move == 0) {
				playerAudio.clip = yeah1;
			} else if (move == 1) {
				playerAudio.clip = yeah2;
			}
			playerAudio.Stop ();
			playerAudio.Play ();
		//move audio down
		} else if (soundfx == "goback" && GameManager.inGame) {
			// Five fedup clips, so Range(0,5) gives 0 to 4 and each is chosen.
			int move2 = Random.Range(0,5);
			if (move2 == 0) {
				playerAudio.clip = fedup1;
			} else if (move2 == 1) {
				playerAudio.clip = fedup2;
			} else if (move2 == 2) {
				playerAudio.clip = fedup3;
			} else if (move2 == 3) {
				playerAudio.clip = fedup4;
			} else if (move2 == 4) {
				playerAudio.clip = fedup5;
			}
			playerAudio.Stop ();
			playerAudio.Play ();
		} 
		//win sound
		else if (soundfx == "win") {
			// Six win clips numbered from win0, so Range(0,6) maps 0 to win0 and 5 to win5.
			int winRand = Random.Range(0,6);
			if (winRand == 0) {
				playerAudio.clip = win0;
			} else if (winRand == 1) {
				playerAudio.clip = win1;
			} else if (winRand == 2) {
				playerAudio.clip = win2;
			} else if (winRand == 3) {
				playerAudio.clip = win3;
			} else if (winRand == 4) {
				playerAudio.clip = win4;
			} else if (winRand == 5) {
				playerAudio.clip = win5;
			}
			playerAudio.Stop ();
			playerAudio.Play ();
		} else if (soundfx == "lose") {
			// Five lose clips numbered from lose1, so Range(0,5) gives 0 to 4, and 0 maps to
			// lose1.
			int loseRand = Random.Range(0,5);
			if (loseRand == 0) {
				playerAudio.clip = lose1;
			} else if (loseRand == 1) {
				playerAudio.clip = lose2;
			} else if (loseRand == 2) {
				playerAudio.clip = lose3;
			} else if (loseRand == 3) {
				playerAudio.clip = lose4;
			} else if (loseRand == 4) {
				playerAudio.clip = lose5;
			}
			playerAudio.Stop ();
			playerAudio.Play ();
		}
	}
}
