/*
 * Runs a scripted intro: three tall rooms with a step up and a step down, a sky of twinkle stars,
 * and the player dropped in knocked down and unable to get up. Update drives a short exchange with
 * the small character. A question bubble shows on first inspection, a love bubble after 2 seconds
 * of inspecting, then a happy bubble that frees the player once they jump or 4 seconds pass.
 * Walking past x = 50 moves on to the Intro scene.
 */
using UnityEngine;

public class IntroDropLevel : MonoBehaviour
{
	private SallySmallBehaviour sally;
	private LevelGenHelper gen;
	private Player player;
	private PlayerControls pc;

	bool gotKiss;
	bool asked;
	bool inspected;
	float inspectTime;
	float talkDelay = 2f;

	void Start ()
	{
		sally = FindObjectOfType<SallySmallBehaviour> ();
		gen = GetComponent<LevelGenHelper> ();

		int height = 30;

		gen.CHUNK.Room (10, height, false);


		gen.CHUNK.Step (0, 2);
		gen.CHUNK.Room (8, height, false);


		gen.CHUNK.Step (0, -2);
		gen.CHUNK.Room (12, height, false);

		gen.CHUNK.GenerateLevel (0.7f, 1);

		for (int c = 0; c < 100; c++)
			gen.SpawnInAir (gen.DRESS.twinklestar, 666, false);

		gen.LoadMusic (23);

		player = FindObjectOfType<Player> ();
		// x = 10, y = 12, which is 0.4 of the room height of 30.
		player.transform.position = new Vector3 (10, height * 0.4f);
		player.GetWrecked (0, true);
		pc = player.GetComponent<PlayerControls> ();
		pc.canGetUp = false;
	}

	void Update ()
	{
		if (sally.INSPECTING) {
			if (!inspected) {
				WhatIsThat ();
			}
			if (!asked) {
				AskForLove ();
			}
			if (!gotKiss) {
				Kiss ();
			}

			// Counts only while INSPECTING, so the delays measure inspection time, not level time.
			inspectTime += Time.deltaTime;
		}

		float dist = (player.transform.position - sally.transform.position).magnitude;
		// A jump within 4 units counts as the kiss even without inspection.
		if (player.plat.jumping && dist < 4f) {
			Kiss ();
		}

		if (player.POSITION.x > 50) {
			pc.canGetUp = true;
			// The scene changes only once the player is no longer wrecked.
			if (!player.WRECKED)
				SceneTransition.To ("Intro");
		}
	}

	void WhatIsThat ()
	{
		ParticleBank.SPAWN.SpeechBubble (sally.scon, SpeechSubjectBubble.SpeechBubbleType.question);
		inspected = true;
	}

	void AskForLove ()
	{
		if (inspectTime > talkDelay) {
			
			ParticleBank.SPAWN.SpeechBubble (sally.scon, SpeechSubjectBubble.SpeechBubbleType.maybelove);
			asked = true;
		}

	}

	void Kiss ()
	{
		if (gotKiss == false) {
			if (player.plat.jumping || inspectTime > talkDelay * 2) {
				
				ParticleBank.SPAWN.SpeechBubble (sally.scon, SpeechSubjectBubble.SpeechBubbleType.happy);
				pc.canGetUp = true;
				// Marks asked so the love bubble is skipped after an early kiss.
				asked = true;
				gotKiss = true;
			}
		}
	}
}
